#region Using Directives
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
#endregion

namespace LordeNo.Logic
{
  /// <summary>
  /// Per-channel wrapper around a single result offset value; unlike the group facades, it holds
  /// one proxy instead of a collection.
  /// </summary>
  public class ResultOffsetFacade : TransmitterItemContainerBase, ILogicAnalyticsCorrectionValue
  {
    // Data
    private readonly TransmitterValueFacade m_OffsetValue;

    /// <summary>
    /// Ctor
    /// </summary>
    public ResultOffsetFacade(ITransmitterItemContainer container,
      LocalizationInfo nameLocalizationInfo,
      ResultOffsetProxy proxy) :
      base(container, nameLocalizationInfo, true)
    {
      // Store data (using synonyms) ...
      ChannelId = proxy.ChannelId;

      // facades
      m_OffsetValue = new TransmitterValueFacade(this, proxy.Value);

      // Add children
      AddItem(m_OffsetValue);
    }

    /// <summary>
    /// Channel Id
    /// </summary>
    public string ChannelId { get; private set; }

    /// <summary>
    /// The offset
    /// </summary>
    public ITransmitterValue Value
    {
      // Exposed as ITransmitterValue so callers treat it the same way as the other correction
      // values.
      get { return m_OffsetValue; }
    }
  } // ResultOffsetFacade
} // Namespace
