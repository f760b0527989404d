/*
 * Presents the thermal low-cut settings of several proxies as two editable transmitter values: a
 * usage selector and a temperature difference. The constructor copies the proxies into one
 * ObservableCollection, builds both facades over it with selector lambdas and adds them as
 * children. AddRules makes the temperature difference depend on the usage value. AddProxy and
 * RemoveProxy edit the shared collection, and DestroyItems clears it before the base teardown.
 */
#region Using Directives

using LordeNo.Contracts.DataSource;

using System.Collections.Generic;
using System.Collections.ObjectModel;

using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

#endregion

namespace LordeNo.Logic
{
  public class ThermalLowCutFacade :  TransmitterItemContainerBase, ILogicThermalLowCut
  {
    // Private data
    #region Data

    private readonly ObservableCollection<ThermalLowCutProxy> m_Proxies;
    /// <summary>
    /// The usage facade is typed with EUsage, while the temperature difference facade is untyped
    /// and exposed as plain ITransmitterValue.
    /// </summary>
    private readonly TransmitterValueCollectionFacade<ThermalLowCutProxy, EUsage>  m_Usage;
    private readonly TransmitterValueCollectionFacade<ThermalLowCutProxy>  m_TempDiff;

    #endregion

    // Constructor
    #region Construction

    /// <summary>
    /// Constructor
    /// </summary>
    public ThermalLowCutFacade(ITransmitterItemContainer container, 
                               LocalizationInfo nameLocalizationInfo, 
                               IEnumerable<ThermalLowCutProxy> proxies)
      : base (container, nameLocalizationInfo, true)
    {
      // Store proxies
      m_Proxies = new ObservableCollection<ThermalLowCutProxy>(proxies);

      // Create editable collections
      m_Usage = new TransmitterValueCollectionFacade<ThermalLowCutProxy, EUsage>
        (this, m_Proxies, p => p.Usage);

      // The field name differs from the proxy property it selects, TemperatureDifference; the
      // public property of the same name returns this facade.
      m_TempDiff = new TransmitterValueCollectionFacade<ThermalLowCutProxy>
        (this, m_Proxies, p => p.TemperatureDifference);

      // Add children
      AddItem(m_Usage);
      // Both facades are registered as children after construction, usage first.
      AddItem(m_TempDiff);
    } // ctor

    #endregion

    // ILogicThermalLowcut members
    #region ILogicThermalLowCut members

    /// <summary>
    /// Usage
    /// </summary>
    public ITransmitterValue<EUsage> Usage
    {
      get { return m_Usage; }
    } // Usage

    /// <summary>
    /// TemperatureDifference
    /// </summary>
    public ITransmitterValue TemperatureDifference
    {
      get { return m_TempDiff; }
    } // TemperatureDifference

    #endregion

    // Overrides
    #region Overrides

    /// <summary>
    /// Add rule entries
    /// </summary>
    public override void AddRules()
    {
      // Own rule first, then the base rules. Example: Usage relevant and at InMeasurementAutomatic
      // sets TemperatureDifference relevant; any other usage leaves the condition unmet.
      AddAllRules();
      base.AddRules();
    } // AddRules

    /// <summary>
    /// DestroyItems
    /// </summary>
    public override void DestroyItems()
    {
      // Proxies are cleared before the base class destroys the two child items.
      Helpers.ClearProxyCollection(m_Proxies);
      base.DestroyItems();
    } // DestroyItems

    #endregion

    // Internals
    #region Internals

    internal void AddProxy(ThermalLowCutProxy proxy)
    {
      // No duplicate check is made, and the addition raises CollectionChanged.
      m_Proxies.Add(proxy);
    } // AddProxy

    internal void RemoveProxy(ThermalLowCutProxy proxy)
    {
      // The first matching entry is removed; when the proxy is absent, the returned false is
      // ignored.
      m_Proxies.Remove(proxy);
    } // RemoveProxy

    #endregion

    // Helpers
    #region AddAllRules

    /// <summary>
    /// AddAllRules
    /// </summary>
    private void AddAllRules()
    {
      // All items depend on usage
      this.Rule.IfRelevantAndEquals(Usage, EUsage.InMeasurementAutomatic)
        .SetRelevant(TemperatureDifference);
    } // AddAllRules

    #endregion

  } // ThermalLowCutFacade
} // NameSpace
