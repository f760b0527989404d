#region Using Directives
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
#endregion

namespace LordeNo.Logic
{
  /// <summary>
  /// Per-channel sound speed offset; it wraps one proxy value and takes its ChannelId from the
  /// proxy once, at construction.
  /// </summary>
  public class SoundspeedOffsetFacade : TransmitterItemContainerBase, ILogicAnalyticsCorrectionValue
  {
    // Data
    private readonly TransmitterValueFacade m_OffsetValue;

    /// <summary>
    /// Ctor
    /// </summary>
    public SoundspeedOffsetFacade(ITransmitterItemContainer container,
      LocalizationInfo nameLocalizationInfo,
      SoundspeedOffsetProxy proxy) :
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
      // Exposed through the same interface as the other correction values, so they can be handled
      // uniformly.
      get { return m_OffsetValue; }
    }
  } // SoundspeedOffsetFacade
} // Namespace
