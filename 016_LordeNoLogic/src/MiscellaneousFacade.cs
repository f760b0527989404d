/*
 * Groups four child settings facades (special measurement, thresholds, window stretch and LWT
 * dispersion) under one container fed by a set of MiscellaneousProxy objects. The constructor
 * copies the proxies into its own list, then Initialize gives each child the matching sub-proxy of
 * every proxy and registers the child with AddItem. AddProxy and RemoveProxy keep this list and
 * all four children in step. AreMiscellaneousSettingsDifferentFromDefault reads usage values from
 * the children. SetMiscellaneousSettingsReadOnly first checks a usage value on the parent
 * further-settings facade.
 */
#region Using Directives

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;

#endregion

namespace LordeNo.Logic
{
  public class MiscellaneousFacade
    : TransmitterItemContainerBase, ILogicMiscellaneous, IEditState
  {
    #region Public Construction

    public MiscellaneousFacade(FurtherSettingsFacade container, LocalizationInfo nameLocalizationInfo, IEnumerable<MiscellaneousProxy> proxies)
      : base(container, nameLocalizationInfo, true)
    {
      m_FurtherSettings = container;

      // Holds its own copy of the proxies so that AddProxy, RemoveProxy and DestroyItems can
      // change it; the children get their sequences from Initialize instead.
      m_Proxies = new ObservableCollection<MiscellaneousProxy>(proxies);

      // Passes the constructor argument, not m_Proxies, so the children's projections are built
      // over the caller's sequence.
      Initialize(proxies);
    }

    #endregion

    #region ILogicMiscellaneous Members

    public ILogicSpecialMeasurement SpecialMeasurementSettings
    {
      get { return m_SpecialMeasurementSettings; }
    }

    public ILogicThresholds Thresholds
    {
      get { return m_Thresholds; }
    }

    public ILogicWindowStretch WindowStretch
    {
      get { return m_WindowStretch; }
    }

    public ILogicLwtDispersion LwtDispersion
    {
      get { return m_LwtDispersion; }
    }

    public bool AreMiscellaneousSettingsDifferentFromDefault
    {
      get
      {
        // Any listed value that is On or InMeasurementAutomatic makes the result true, and every
        // other usage value counts as default. For example, if all are at another value except
        // Thresholds.Usage being InMeasurementAutomatic, the result is true.
        if ((LordeNo.Contracts.DataSource.EUsage.On == m_LwtDispersion.Usage.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.InMeasurementAutomatic == m_LwtDispersion.Usage.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.On == m_WindowStretch.Usage.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.InMeasurementAutomatic == m_WindowStretch.Usage.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.On == m_Thresholds.Usage.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.InMeasurementAutomatic == m_Thresholds.Usage.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.On == m_SpecialMeasurementSettings.GainDamping.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.InMeasurementAutomatic == m_SpecialMeasurementSettings.GainDamping.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.On == m_SpecialMeasurementSettings.SiCnr.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.InMeasurementAutomatic == m_SpecialMeasurementSettings.SiCnr.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.On == m_SpecialMeasurementSettings.SoundspeedToTemperature.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.InMeasurementAutomatic == m_SpecialMeasurementSettings.SoundspeedToTemperature.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.On == m_SpecialMeasurementSettings.TlMaxMean.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.InMeasurementAutomatic == m_SpecialMeasurementSettings.TlMaxMean.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.On == m_SpecialMeasurementSettings.TransmitterEnergyFixedHi.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.InMeasurementAutomatic == m_SpecialMeasurementSettings.TransmitterEnergyFixedHi.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.On == m_SpecialMeasurementSettings.WindowAdjustment.Value) ||
            (LordeNo.Contracts.DataSource.EUsage.InMeasurementAutomatic == m_SpecialMeasurementSettings.WindowAdjustment.Value))
        {
          return true;
        }
        
        return false;
      }
    }

    public void SetMiscellaneousSettingsReadOnly(bool isReadOnly)
    {
      // When the parent's pipe signal detection usage is read-only, the call returns without
      // touching this facade, so its read-only state stays as it was.
      if (m_FurtherSettings.Performance.PipeSignalDetection.Usage.IsReadOnly)
        return;

      SetIsReadOnly(isReadOnly);
    }

    #endregion

    #region IEditState Members

    public override void DestroyItems()
    {
      // Clears this facade's own proxy list before the base class tears down the registered child
      // items.
      Helpers.ClearProxyCollection(m_Proxies);

      base.DestroyItems();
    }

    #endregion

    #region Internal Implementation

    internal void AddProxy(MiscellaneousProxy proxy)
    {
      // Adds the proxy to this list first, then gives each child the sub-proxy that belongs to it.
      m_Proxies.Add(proxy);

      m_SpecialMeasurementSettings.AddProxy(proxy.SpecialMeasurementSettings);
      m_Thresholds.AddProxy(proxy.Thresholds);
      m_WindowStretch.AddProxy(proxy.WindowStretch);
      m_LwtDispersion.AddProxy(proxy.LwtDispersion);
    }

    internal void RemoveProxy(MiscellaneousProxy proxy)
    {
      // Works in the reverse order of AddProxy: each child drops its sub-proxy first, then this
      // list drops the whole proxy.
      m_SpecialMeasurementSettings.RemoveProxy(proxy.SpecialMeasurementSettings);
      m_Thresholds.RemoveProxy(proxy.Thresholds);
      m_WindowStretch.RemoveProxy(proxy.WindowStretch);
      m_LwtDispersion.RemoveProxy(proxy.LwtDispersion);
      m_Proxies.Remove(proxy);
    }

    #endregion

    #region Private Implementation

    private void Initialize(IEnumerable<MiscellaneousProxy> proxies)
    {
      // These are lazy LINQ projections, so each child reads p.X from the proxies only when it
      // enumerates the sequence.
      var specialMeasurementProxies = proxies.Select(p => p.SpecialMeasurementSettings);
      var thresholdsProxies = proxies.Select(p => p.Thresholds);
      var windowStretchProxies = proxies.Select(p => p.WindowStretch);
      var lwtDispersionProxies = proxies.Select(p => p.LwtDispersion);

      // Each LocalizationInfo stores a lambda rather than a string, so the text is read from the
      // resources when the lambda is called.
      var specialMeasurementSetupInfo = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewSpecialMeasurementSetupsHeader);
      var thresholdsUsageInfo = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ThresholdsUsage);
      var windowStretchUsageInfo = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.WindowStretchUsage);
      var lwtDispersionUsageInfo = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.LwtDispersionUsage);

      // Every child gets this facade as its container.
      m_SpecialMeasurementSettings = new SpecialMeasurementFacade(this, specialMeasurementSetupInfo, specialMeasurementProxies);
      m_Thresholds = new SignalThresholdsFacade(this, thresholdsUsageInfo, thresholdsProxies);
      m_WindowStretch = new WindowStretchFacade(this, windowStretchUsageInfo, windowStretchProxies);
      m_LwtDispersion = new LwtDispersionFacade(this, lwtDispersionUsageInfo, lwtDispersionProxies);

      // Only children registered here take part in the base container's handling of items, such as
      // DestroyItems.
      AddItem(m_SpecialMeasurementSettings);
      AddItem(m_Thresholds);
      AddItem(m_WindowStretch);
      AddItem(m_LwtDispersion);
    }

    #endregion

    #region Private Variables

    private readonly ObservableCollection<MiscellaneousProxy> m_Proxies;
    private readonly FurtherSettingsFacade m_FurtherSettings;
    /// <summary>
    /// Not readonly because Initialize assigns these fields after the constructor body has started.
    /// </summary>
    private SpecialMeasurementFacade m_SpecialMeasurementSettings;
    private SignalThresholdsFacade m_Thresholds;
    private WindowStretchFacade m_WindowStretch;
    private LwtDispersionFacade m_LwtDispersion;

    #endregion
  }
}
