/*
 * Wraps the factor of one weighting factor proxy as a single value item, and keeps the proxy's
 * channel id, which VelocityCalibrationsFacade uses to find this facade on removal.
 */
namespace LordeNo.Logic
{
  using LordeNo.Contracts.Logic;
  using LordeNo.Logic.Contracts;

  public class WeightingFactorFacade : TransmitterItemContainerBase, ILogicWeightingFactor
  {
    private readonly TransmitterValueFacade m_Factor;

    public WeightingFactorFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, WeightingFactorProxy proxy)
      : base(container, nameLocalizationInfo, true)
    {
      ChannelId = proxy.ChannelId;
      m_Factor = new TransmitterValueFacade(this, proxy.Factor);
      AddItem(m_Factor);
    }

    public string ChannelId { get; private set; }

    public ITransmitterValue Factor { get { return m_Factor; } }
  }
}
