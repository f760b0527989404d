/*
 * Groups the usage and factor of a set of window stretch proxies, and makes the factor relevant
 * only while usage is relevant and on. Both facades read one observable proxy collection owned
 * here, which AddProxy and RemoveProxy change in place.
 */
namespace LordeNo.Logic
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using LordeNo.Contracts.DataSource;
  using LordeNo.Contracts.Logic;
  using LordeNo.Logic.Contracts;

  public class WindowStretchFacade : TransmitterItemContainerBase, ILogicWindowStretch, IFurtherSettingsUsageFactorValue
  {
    private readonly TransmitterValueCollectionFacade<WindowStretchProxy, EUsage> m_Usage;

    private readonly TransmitterValueCollectionFacade<WindowStretchProxy> m_Factor;

    private readonly ObservableCollection<WindowStretchProxy> m_Proxies;

    public WindowStretchFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<WindowStretchProxy> proxies)
      : base(container, nameLocalizationInfo, true)
    {
      // Copying into an owned collection lets proxies be added or removed later without touching
      // the caller's sequence.
      m_Proxies = new ObservableCollection<WindowStretchProxy>(proxies);
      m_Usage = new TransmitterValueCollectionFacade<WindowStretchProxy, EUsage>(this, m_Proxies, p => p.Usage);
      m_Factor = new TransmitterValueCollectionFacade<WindowStretchProxy>(this, m_Proxies, p => p.Factor);
      AddItem(m_Usage);
      AddItem(m_Factor);
    }

    public ITransmitterValue<EUsage> Usage { get { return m_Usage; } }

    public ITransmitterValue Factor { get { return m_Factor; } }

    public override void AddRules()
    {
      // The usage rule is registered before the base class adds its rules.
      AddAllRules();
      base.AddRules();
    }

    public override void DestroyItems()
    {
      // Proxies are cleared before the base destroys the two facades built over them.
      Helpers.ClearProxyCollection(m_Proxies);
      base.DestroyItems();
    }

    internal void AddProxy(WindowStretchProxy proxy)
    {
      m_Proxies.Add(proxy);
    }

    internal void RemoveProxy(WindowStretchProxy proxy)
    {
      m_Proxies.Remove(proxy);
    }

    private void AddAllRules()
    {
      Rule.IfRelevantAndEquals(Usage, EUsage.On)
          .SetRelevant(Factor);
    }
  }
}
