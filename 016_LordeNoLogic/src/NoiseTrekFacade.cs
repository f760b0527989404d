/*
 * Presents NoiseTrek settings held by several proxies as six editable transmitter values and links
 * their relevance. The constructor copies the proxies into one ObservableCollection. It builds one
 * collection facade per setting over that same instance, each reading its proxy property through a
 * selector lambda, and adds every facade as a child item. AddRules installs a two-step relevance
 * chain: Usage governs NoiseTrekMode, and NoiseTrekMode governs the four timing values. AddProxy
 * and RemoveProxy change the shared collection afterwards, and DestroyItems clears it before the
 * base teardown.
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
  /// <summary>
  /// The ILogicNoiseTrek members are read-only properties that hand out the facades built in the
  /// constructor. The constructor takes the concrete container base type, where the sibling facades
  /// take the interface.
  /// </summary>
  public class NoiseTrekFacade : TransmitterItemContainerBase, ILogicNoiseTrek
  {
    // Private data
    #region Data

    private readonly ObservableCollection<NoiseTrekProxy> m_Proxies;
    /// <summary>
    /// Typed with EUsage so that the Usage property can expose it as
    /// ITransmitterValue&lt;EUsage&gt; and the rule can compare it with an EUsage member.
    /// </summary>
    private readonly TransmitterValueCollectionFacade<NoiseTrekProxy, EUsage>          m_Usage;
    private readonly TransmitterValueCollectionFacade<NoiseTrekProxy, ENoiseTrekMode>  m_Mode;
    /// <summary>
    /// This facade and the three below have no type argument and are exposed as plain
    /// ITransmitterValue; they are the targets of the Hybrid rule.
    /// </summary>
    private readonly TransmitterValueCollectionFacade<NoiseTrekProxy>  m_TransitTimeToNoiseTrek;
    private readonly TransmitterValueCollectionFacade<NoiseTrekProxy>  m_NoiseTrekToTransitTime;
    private readonly TransmitterValueCollectionFacade<NoiseTrekProxy>  m_CheckTransitTime;
    private readonly TransmitterValueCollectionFacade<NoiseTrekProxy>  m_KeepCheckingTime;

    #endregion

    // Constructor
    #region Construction

    /// <summary>
    /// Constructor
    /// </summary>
    public NoiseTrekFacade(TransmitterItemContainerBase container, 
                           LocalizationInfo nameLocalizationInfo, 
                           IEnumerable<NoiseTrekProxy> proxies)
      : base (container, nameLocalizationInfo, true)
    {
      // Store proxies
      m_Proxies = new ObservableCollection<NoiseTrekProxy>(proxies);

      // Create editable collections
      m_Usage = new TransmitterValueCollectionFacade<NoiseTrekProxy, EUsage>
        (this, m_Proxies, p => p.Usage);

      // Built over m_Proxies rather than the proxies argument, like every facade here, so later
      // AddProxy and RemoveProxy calls change the collection each facade was given.
      m_Mode = new TransmitterValueCollectionFacade<NoiseTrekProxy, ENoiseTrekMode>
        (this, m_Proxies, p => p.NoiseTrekMode);

      m_TransitTimeToNoiseTrek = new TransmitterValueCollectionFacade<NoiseTrekProxy>
        (this, m_Proxies, p => p.TransitTimeToNoiseTrek);

      m_NoiseTrekToTransitTime = new TransmitterValueCollectionFacade<NoiseTrekProxy>
        (this, m_Proxies, p => p.NoiseTrekToTransitTime);

      m_CheckTransitTime = new TransmitterValueCollectionFacade<NoiseTrekProxy>
        (this, m_Proxies, p => p.CheckTransitTime);

      m_KeepCheckingTime = new TransmitterValueCollectionFacade<NoiseTrekProxy>
        (this, m_Proxies, p => p.KeepCheckingTime);

      // Add children
      AddItem(m_Usage);
      // Children are added in construction order. Usage and mode come first, and they are the two
      // values the rules test.
      AddItem(m_Mode);
      AddItem(m_TransitTimeToNoiseTrek);
      AddItem(m_NoiseTrekToTransitTime);
      AddItem(m_CheckTransitTime);
      AddItem(m_KeepCheckingTime);
    } // ctor

    #endregion

    // ILogicNoiseTrek members
    #region ILogicNoiseTrek members

    /// <summary>
    /// Usage
    /// </summary>
    public ITransmitterValue<EUsage> Usage
    {
      get { return m_Usage; }
    } // Usage

    /// <summary>
    /// Mode
    /// </summary>
    public ITransmitterValue<ENoiseTrekMode> NoiseTrekMode
    {
      get { return m_Mode; }
    } // Mode

    /// <summary>
    /// TransitTimeToNoiseTrek
    /// </summary>
    public ITransmitterValue TransitTimeToNoiseTrek
    {
      get { return m_TransitTimeToNoiseTrek; }
    } // TransitTimeToNoiseTrek

    /// <summary>
    /// NoiseTrekToTransitTime
    /// </summary>
    public ITransmitterValue NoiseTrekToTransitTime
    {
      get { return m_NoiseTrekToTransitTime; }
    } // NoiseTrekToTransitTime

    /// <summary>
    /// CheckTransitTime
    /// </summary>
    public ITransmitterValue CheckTransitTime
    {
      get { return m_CheckTransitTime; }
    } // CheckTransitTime

    /// <summary>
    /// KeepCheckingTime
    /// </summary>
    public ITransmitterValue KeepCheckingTime
    {
      get { return m_KeepCheckingTime; }
    } // KeepCheckingTime

    #endregion

    // Overrides
    #region Overrides

    /// <summary>
    /// Add rule entries
    /// </summary>
    public override void AddRules()
    {
      // The facade's own rules are added before the base rules. Example: with Usage at
      // InMeasurementAutomatic and mode at Hybrid, the mode and all four timing values are set
      // relevant. With any other usage the mode is not set relevant, so the Hybrid rule, which
      // also requires the mode to be relevant, cannot fire.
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

    internal void AddProxy(NoiseTrekProxy proxy)
    {
      // Duplicates are not checked for; the same proxy can be added twice, and each addition
      // raises CollectionChanged.
      m_Proxies.Add(proxy);
    } // AddProxy

    internal void RemoveProxy(NoiseTrekProxy proxy)
    {
      // Removes only the first matching entry; when the proxy is absent, the returned false is
      // discarded and nothing changes.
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
      // Mode depends on usage
      this.Rule.IfRelevantAndEquals(Usage, EUsage.InMeasurementAutomatic)
        .SetRelevant(NoiseTrekMode);

      // Remaining items depend on mode
      this.Rule.IfRelevantAndEquals(NoiseTrekMode, ENoiseTrekMode.Hybrid)
        .SetRelevant(CheckTransitTime, KeepCheckingTime, NoiseTrekToTransitTime, TransitTimeToNoiseTrek);
    } // AddAllRules

    #endregion
  } // NoiseTrekFacade
} // Namespace
