/*
 * Exposes three mode values (start measure mode, an "only this mode" flag and turbulence mode),
 * each read through every proxy in one shared observable collection. The constructor builds the
 * three value facades over that collection and registers them with AddItem. AddProxy and
 * RemoveProxy change that collection, which all three value facades hold. AddRules links start
 * measure mode to a fast-food flag and to a NoiseTrek facade, both given by the caller.
 */
#region Using Directives

using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;

#endregion

namespace LordeNo.Logic
{
  public class ModesFacade
    : TransmitterItemContainerBase, ILogicModes, IEditState
  {
    #region Public Construction

    public ModesFacade(MeasurementPerformanceFacade container, LocalizationInfo nameLocalizationInfo, IEnumerable<ModesProxy> proxies, ITransmitterValue<bool> isFastFoodModeEnabled, NoiseTrekFacade noiseTrek)
      : base(container, nameLocalizationInfo, true)
    {
      // The three value facades below all receive this same collection instance, so adding or
      // removing a proxy affects all of them.
      m_Proxies = new ObservableCollection<ModesProxy>(proxies);
      m_IsFastFoodModeEnabled = isFastFoodModeEnabled;
      m_NoiseTrek = noiseTrek;

      // Each selector picks the single property that the facade reads from every proxy.
      m_StartMeasureMode = new TransmitterValueCollectionFacade<ModesProxy, LordeNo.Contracts.DataSource.EStartMeasureMode>(this, m_Proxies, p => p.StartMeasureMode);
      m_IsOnlyThisStartMeasureMode = new TransmitterValueCollectionFacade<ModesProxy, bool>(this, m_Proxies, p => p.IsOnlyThisStartMeasureMode);
      m_TurbolenceMode = new TransmitterValueCollectionFacade<ModesProxy, LordeNo.Contracts.DataSource.EUsage>(this, m_Proxies, p => p.TurbolenceMode);

      AddItem(m_StartMeasureMode);
      AddItem(m_IsOnlyThisStartMeasureMode);
      AddItem(m_TurbolenceMode);
    }

    #endregion

    #region ILogicModes Members

    public ITransmitterValue<LordeNo.Contracts.DataSource.EStartMeasureMode> StartMeasureMode
    {
      get { return m_StartMeasureMode; }
    }

    public ITransmitterValue<bool> IsOnlyThisStartMeasureMode
    {
      get { return m_IsOnlyThisStartMeasureMode; }
    }

    public ITransmitterValue<LordeNo.Contracts.DataSource.EUsage> TurbolenceMode
    {
      get { return m_TurbolenceMode; }
    }

    #endregion

    #region IEditState Members

    public override void AddRules()
    {
      // Adds this facade's own rules before the base class adds its rules.
      AddAllRules();

      base.AddRules();
    }

    public override void DestroyItems()
    {
      Helpers.ClearProxyCollection(m_Proxies);

      base.DestroyItems();
    }

    #endregion

    #region Internal Implementation

    internal void AddProxy(ModesProxy proxy)
    {
      m_Proxies.Add(proxy);
    }

    internal void RemoveProxy(ModesProxy proxy)
    {
      m_Proxies.Remove(proxy);
    }

    #endregion

    #region Private Implementation

    private void AddAllRules()
    {
      // Picking FastFood gives one of two errors: a "not equipped" error when the fast-food flag
      // is not relevant, or a mode error when the flag is relevant but false. Both the flag and
      // StartMeasureMode are named in the error.
      Rule.IfNotRelevant(m_IsFastFoodModeEnabled).
           And.IfRelevantAndEquals(StartMeasureMode, LordeNo.Contracts.DataSource.EStartMeasureMode.FastFood).
           SetError(() => LordeNo.Localization.UI.UI.SetupViewToolTipErrorFastFoodNotEquippedRule, m_IsFastFoodModeEnabled, StartMeasureMode);

      Rule.IfRelevantAndFalse(m_IsFastFoodModeEnabled).
           And.IfRelevantAndEquals(StartMeasureMode, LordeNo.Contracts.DataSource.EStartMeasureMode.FastFood).
           SetError(() => LordeNo.Localization.UI.UI.SetupViewToolTipErrorFastFoodModeRule, m_IsFastFoodModeEnabled, StartMeasureMode);

      // Choosing NoiseTrek as start mode forces NoiseTrek usage to On, and the next rule also
      // makes that usage read-only.
      Rule.IfRelevantAndEquals(StartMeasureMode, LordeNo.Contracts.DataSource.EStartMeasureMode.NoiseTrek).
           SetValue(m_NoiseTrek.Usage, LordeNo.Contracts.DataSource.EUsage.On);

      Rule.IfRelevantAndEquals(StartMeasureMode, LordeNo.Contracts.DataSource.EStartMeasureMode.NoiseTrek).
           SetReadOnly(m_NoiseTrek.Usage);

      // When NoiseTrek is the start mode and "only this mode" is true, the NoiseTrek mode is set
      // to Manual and, by the next rule, marked irrelevant.
      Rule.IfRelevantAndEquals(StartMeasureMode, LordeNo.Contracts.DataSource.EStartMeasureMode.NoiseTrek).
           And.IfRelevantAndTrue(IsOnlyThisStartMeasureMode).
           SetValue(m_NoiseTrek.NoiseTrekMode, LordeNo.Contracts.DataSource.ENoiseTrekMode.Manual);

      Rule.IfRelevantAndEquals(StartMeasureMode, LordeNo.Contracts.DataSource.EStartMeasureMode.NoiseTrek).
           And.IfRelevantAndTrue(IsOnlyThisStartMeasureMode).

           SetIrrelevant(m_NoiseTrek.NoiseTrekMode);
    }

    #endregion

    #region Private Variables

    private readonly ObservableCollection<ModesProxy> m_Proxies;
    private readonly NoiseTrekFacade m_NoiseTrek;
    private readonly TransmitterValueCollectionFacade<ModesProxy, LordeNo.Contracts.DataSource.EStartMeasureMode> m_StartMeasureMode;
    private readonly TransmitterValueCollectionFacade<ModesProxy, bool> m_IsOnlyThisStartMeasureMode;
    private readonly TransmitterValueCollectionFacade<ModesProxy, LordeNo.Contracts.DataSource.EUsage> m_TurbolenceMode;
    /// <summary>
    /// Supplied by the caller and used only as a condition in the fast-food rules.
    /// </summary>
    private readonly ITransmitterValue<bool> m_IsFastFoodModeEnabled;

    #endregion
  }
}
