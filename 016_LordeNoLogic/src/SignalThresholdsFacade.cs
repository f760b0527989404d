/*
 * Presents the front and back upper and lower signal thresholds of several proxies as editable
 * transmitter values, gated by a usage value. The constructor copies the proxies into one
 * ObservableCollection, builds one collection facade per setting over it with a selector lambda
 * and registers each as a child. AddRules sets all four thresholds relevant when Usage is relevant
 * and equals InMeasurementAutomatic. AddProxy and RemoveProxy edit the shared collection, and
 * DestroyItems clears it before the base teardown.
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
  public class SignalThresholdsFacade : TransmitterItemContainerBase, ILogicThresholds
  {
    // Private data
    #region Data

    private readonly ObservableCollection<SignalThresholdsProxy> m_Proxies;
    /// <summary>
    /// Usage is the only facade typed with EUsage; the four thresholds are plain values.
    /// </summary>
    private readonly TransmitterValueCollectionFacade<SignalThresholdsProxy, EUsage>  m_Usage;
    private readonly TransmitterValueCollectionFacade<SignalThresholdsProxy>  m_FrontUpper;
    private readonly TransmitterValueCollectionFacade<SignalThresholdsProxy>  m_FrontLower;
    private readonly TransmitterValueCollectionFacade<SignalThresholdsProxy>  m_BackUpper;
    private readonly TransmitterValueCollectionFacade<SignalThresholdsProxy>  m_BackLower;

    #endregion

    // Constructor
    #region Construction

    /// <summary>
    /// Constructor
    /// </summary>
    public SignalThresholdsFacade(ITransmitterItemContainer container,
                                  LocalizationInfo nameLocalizationInfo,
                                  IEnumerable<SignalThresholdsProxy> proxies)
      : base (container, nameLocalizationInfo, true)
    {
      // Store proxies
      m_Proxies = new ObservableCollection<SignalThresholdsProxy>(proxies);

      // Create editable collections
      m_Usage = new TransmitterValueCollectionFacade<SignalThresholdsProxy, EUsage>
        (this, m_Proxies, p => p.Usage);

      // The facades are built in the order back lower, back upper, front lower, front upper, which
      // differs from the field declaration order. Each facade still reads only the property its
      // lambda selects.
      m_BackLower = new TransmitterValueCollectionFacade<SignalThresholdsProxy>
        (this, m_Proxies, p => p.BackLower);

      m_BackUpper = new TransmitterValueCollectionFacade<SignalThresholdsProxy>
        (this, m_Proxies, p => p.BackUpper);

      m_FrontLower = new TransmitterValueCollectionFacade<SignalThresholdsProxy>
        (this, m_Proxies, p => p.FrontLower);

      m_FrontUpper = new TransmitterValueCollectionFacade<SignalThresholdsProxy>
        (this, m_Proxies, p => p.FrontUpper);

      // Add children
      AddItem(m_Usage);
      // Children are added in the same back-then-front order as they were created.
      AddItem(m_BackLower);
      AddItem(m_BackUpper);
      AddItem(m_FrontLower);
      AddItem(m_FrontUpper);
    } // ctor

    #endregion

    // ILogicThresholds members
    #region ILogicThresholds members

    /// <summary>
    /// Usage
    /// </summary>
    public ITransmitterValue<EUsage> Usage
    {
      get { return m_Usage; }
    } // Usage

    /// <summary>
    /// BackLower
    /// </summary>
    public ITransmitterValue BackLower
    {
      get { return m_BackLower; }
    }

    /// <summary>
    /// BackUpper
    /// </summary>
    public ITransmitterValue BackUpper
    {
      get { return m_BackUpper; }
    }

    /// <summary>
    /// FrontLower
    /// </summary>
    public ITransmitterValue FrontLower
    {
      get { return m_FrontLower; }
    }

    /// <summary>
    /// FrontUpper
    /// </summary>
    public ITransmitterValue FrontUpper
    {
      get { return m_FrontUpper; }
    }

    #endregion

    // Overrides
    #region Overrides

    /// <summary>
    /// Add rule entries
    /// </summary>
    public override void AddRules()
    {
      // Own rule first, then the base rules. Example: Usage at InMeasurementAutomatic marks
      // FrontLower, FrontUpper, BackUpper and BackLower relevant together; the thresholds cannot
      // be made relevant separately by this rule.
      AddAllRules();
      base.AddRules();
    } // AddRules

    /// <summary>
    /// DestroyItems
    /// </summary>
    public override void DestroyItems()
    {
      // Proxies are cleared through the helper before the base class destroys the child items.
      Helpers.ClearProxyCollection(m_Proxies);
      base.DestroyItems();
    } // DestroyItems

    #endregion

    // Internals
    #region Internals

    internal void AddProxy(SignalThresholdsProxy proxy)
    {
      // No duplicate check is made; adding raises CollectionChanged on the collection every facade
      // was built over.
      m_Proxies.Add(proxy);
    } // AddProxy

    internal void RemoveProxy(SignalThresholdsProxy proxy)
    {
      // Removes the first matching entry only; the result is discarded, so a missing proxy is
      // silently ignored.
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
        .SetRelevant(FrontLower, FrontUpper, BackUpper, BackLower);
    } // AddAllRules

    #endregion
  } // SignalThresholdsFacade
} // NameSpace
