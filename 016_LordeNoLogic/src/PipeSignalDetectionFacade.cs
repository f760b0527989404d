/*
 * Presents the pipe signal detection settings of several proxies as three editable transmitter
 * values: a usage selector plus an absolute and a relative threshold. The constructor copies the
 * proxies into one ObservableCollection, builds each value facade over it with a selector lambda
 * and adds the facades as children. AddRules makes both thresholds depend on the usage value.
 * AddProxy and RemoveProxy edit the shared collection, and DestroyItems clears it before the base
 * teardown.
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
  public class PipeSignalDetectionFacade : TransmitterItemContainerBase, ILogicPipeSignalDetection
  {
    // Private data
    #region Data

    private readonly ObservableCollection<PipeSignalDetectionProxy> m_Proxies;
    /// <summary>
    /// Only the usage facade carries a type argument; the two threshold facades are untyped and
    /// exposed as plain ITransmitterValue.
    /// </summary>
    private readonly TransmitterValueCollectionFacade<PipeSignalDetectionProxy, EUsage>  m_Usage;
    private readonly TransmitterValueCollectionFacade<PipeSignalDetectionProxy>  m_ThresholdAbsolute;
    private readonly TransmitterValueCollectionFacade<PipeSignalDetectionProxy>  m_ThresholdRelative;

    #endregion

    // Constructor
    #region Construction

    /// <summary>
    /// Constructor
    /// </summary>
    public PipeSignalDetectionFacade(ITransmitterItemContainer container,
                                     LocalizationInfo nameLocalizationInfo,
                                     IEnumerable<PipeSignalDetectionProxy> proxies)
      : base (container, nameLocalizationInfo, true)
    {
      // Store proxies
      m_Proxies = new ObservableCollection<PipeSignalDetectionProxy>(proxies);

      // Create editable collections
      m_Usage = new TransmitterValueCollectionFacade<PipeSignalDetectionProxy, EUsage>
        (this, m_Proxies, p => p.Usage);

      // Created over m_Proxies, not the proxies argument, so it shares the collection that
      // AddProxy and RemoveProxy modify.
      m_ThresholdAbsolute = new TransmitterValueCollectionFacade<PipeSignalDetectionProxy>
        (this, m_Proxies, p => p.ThresholdAbsolute);

      m_ThresholdRelative = new TransmitterValueCollectionFacade<PipeSignalDetectionProxy>
        (this, m_Proxies, p => p.ThresholdRelative);

      // Add children
      AddItem(m_Usage);
      // The thresholds have no rule between each other; both are governed only by the one rule on
      // Usage.
      AddItem(m_ThresholdAbsolute);
      AddItem(m_ThresholdRelative);
    } // ctor

    #endregion

    // ILogicPipeSignalDetection members
    #region ILogicPipeSignalDetection members

    /// <summary>
    /// Usage
    /// </summary>
    public ITransmitterValue<EUsage> Usage
    {
      get { return m_Usage; }
    } // Usage

    /// <summary>
    /// ThresholdAbsolute
    /// </summary>
    public ITransmitterValue ThresholdAbsolute
    {
      get { return m_ThresholdAbsolute; }
    } // ThresholdAbsolute

    /// <summary>
    /// ThresholdRelative
    /// </summary>
    public ITransmitterValue ThresholdRelative
    {
      get { return m_ThresholdRelative; }
    } // ThresholdRelative

    #endregion

    // Overrides
    #region Overrides

    /// <summary>
    /// Add rule entries
    /// </summary>
    public override void AddRules()
    {
      // The facade's own rule is added first, then the base rules. Example: Usage relevant and set
      // to InMeasurementAutomatic makes ThresholdAbsolute and ThresholdRelative relevant; any
      // other usage leaves the condition unmet.
      AddAllRules();
      base.AddRules();
    } // AddRules

    /// <summary>
    /// DestroyItems
    /// </summary>
    public override void DestroyItems()
    {
      // Proxies are cleared before the base class destroys the child items.
      Helpers.ClearProxyCollection(m_Proxies);
      base.DestroyItems();
    } // DestroyItems

    #endregion

    // Internals
    #region Internals

    internal void AddProxy(PipeSignalDetectionProxy proxy)
    {
      // The same proxy is accepted twice, and each addition raises CollectionChanged on the shared
      // collection.
      m_Proxies.Add(proxy);
    } // AddProxy

    internal void RemoveProxy(PipeSignalDetectionProxy proxy)
    {
      // Only the first matching entry is removed; an absent proxy is ignored because the returned
      // bool is discarded.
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
        .SetRelevant(ThresholdAbsolute, ThresholdRelative);
    } // AddAllRules

    #endregion
  } // PipeSignalDetectionFacade
} // Namespace
