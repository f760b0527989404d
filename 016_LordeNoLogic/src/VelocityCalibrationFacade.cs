/*
 * Groups the usage, slope and offset values of a set of velocity calibration proxies, and makes
 * slope and offset relevant only while usage is relevant and on. All three facades read the same
 * proxy collection, so each of them sees proxies added or removed through AddProxy and
 * RemoveProxy.
 */
namespace LordeNo.Logic
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using LordeNo.Contracts.DataSource;
  using LordeNo.Contracts.Logic;
  using LordeNo.Logic.Contracts;
  using LordeNo.Logic.Common;

  public class VelocityCalibrationFacade : TransmitterItemContainerBase, ILogicVelocityCalibration
  {
    private readonly TransmitterValueCollectionFacade<VelocityCalibrationProxy, EUsage> m_Usage;

    private readonly TransmitterValueCollectionFacade<VelocityCalibrationProxy> m_Slope;

    private readonly TransmitterValueCollectionFacade<VelocityCalibrationProxy> m_Offset;

    private readonly ObservableCollection<VelocityCalibrationProxy> m_Proxies;

    public VelocityCalibrationFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<VelocityCalibrationProxy> proxies)
      : base(container, nameLocalizationInfo, true)
    {
      // The proxies are copied into an observable collection owned by this facade, so the caller's
      // sequence is enumerated once here and later changes go through AddProxy and RemoveProxy.
      m_Proxies = new ObservableCollection<VelocityCalibrationProxy>(proxies);
      m_Usage = new TransmitterValueCollectionFacade<VelocityCalibrationProxy, EUsage>(this, m_Proxies, p => p.Usage);
      // Offset and slope are shown with one more decimal place through the unit decorator.
      m_Offset = new TransmitterValueCollectionFacade<VelocityCalibrationProxy>(this, m_Proxies, p => p.Offset) { UnitDecorator = UnitDecorator.AddOneDecimalPlace };
      m_Slope = new TransmitterValueCollectionFacade<VelocityCalibrationProxy>(this, m_Proxies, p => p.Slope) { UnitDecorator = UnitDecorator.AddOneDecimalPlace };
      AddItem(m_Usage);
      AddItem(m_Offset);
      AddItem(m_Slope);
    }

    public ITransmitterValue<EUsage> Usage { get { return m_Usage; } }

    public ITransmitterValue Slope { get { return m_Slope; } }

    public ITransmitterValue Offset { get { return m_Offset; } }

    public override void AddRules()
    {
      // This facade's rule is registered before the base class adds its own.
      AddAllRules();
      base.AddRules();
    }

    public override void DestroyItems()
    {
      // Proxies are cleared before the base destroys the items built over them.
      Helpers.ClearProxyCollection(m_Proxies);
      base.DestroyItems();
    }

    internal void AddProxy(VelocityCalibrationProxy proxy)
    {
      m_Proxies.Add(proxy);
    }

    internal void RemoveProxy(VelocityCalibrationProxy proxy)
    {
      m_Proxies.Remove(proxy);
    }

    private void AddAllRules()
    {
      Rule.IfRelevantAndEquals(Usage, EUsage.On)
          .SetRelevant(Offset, Slope);
    }
  }
}
