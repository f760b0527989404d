#region Using Directives
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
#endregion

namespace LordeNo.Logic
{
  /// <summary>
  /// Per-channel sound speed slope, built the same way as the offset facades, with one value per
  /// proxy.
  /// </summary>
  public class SoundspeedSlopeFacade : TransmitterItemContainerBase, ILogicAnalyticsCorrectionValue
  {
    // Data
    private readonly TransmitterValueFacade m_SlopeValue;

    /// <summary>
    /// Ctor
    /// </summary>
    public SoundspeedSlopeFacade(ITransmitterItemContainer container,
      LocalizationInfo nameLocalizationInfo,
      SoundspeedSlopeProxy proxy) :
      base(container, nameLocalizationInfo, true)
    {
      // Store data (using synonyms) ...
      ChannelId = proxy.ChannelId;

      // facades
      m_SlopeValue = new TransmitterValueFacade(this, proxy.Value);

      // Add children
      AddItem(m_SlopeValue);
    }

    /// <summary>
    /// Channel Id
    /// </summary>
    public string ChannelId { get; private set; }

    /// <summary>
    /// The temperature slope
    /// </summary>
    public ITransmitterValue Value
    {
      get
      {
        // Returns the single child facade created in the constructor; it is never null once
        // construction has completed.
        return m_SlopeValue;
      }
    }
  } // SoundspeedSlopeFacade
} // Namespace
