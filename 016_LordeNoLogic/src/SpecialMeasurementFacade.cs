/*
 * Presents special measurement options of several proxies as six editable transmitter values, each
 * typed with EUsage. The constructor copies the proxies into one ObservableCollection, builds one
 * collection facade per option over it with a selector lambda and adds all six as children. Unlike
 * the sibling facades, this class does not override AddRules, so it sets up no relevance links
 * among its own values and only the base rules apply. AddProxy and RemoveProxy edit the shared
 * collection, and DestroyItems clears it before the base teardown.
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
  public class SpecialMeasurementFacade :  TransmitterItemContainerBase, ILogicSpecialMeasurement
  {
    // Private data
    #region Data

    private readonly ObservableCollection<SpecialMeasurementProxy> m_Proxies;
    /// <summary>
    /// Every field here is typed with EUsage, so each option is exposed as
    /// ITransmitterValue&lt;EUsage&gt;; there is no separate untyped value.
    /// </summary>
    private readonly TransmitterValueCollectionFacade<SpecialMeasurementProxy, EUsage>  m_GainDamping;
    private readonly TransmitterValueCollectionFacade<SpecialMeasurementProxy, EUsage>  m_SoundspeedToTemperature;
    private readonly TransmitterValueCollectionFacade<SpecialMeasurementProxy, EUsage>  m_WindowAdjustment;
    private readonly TransmitterValueCollectionFacade<SpecialMeasurementProxy, EUsage>  m_SiCnr;
    private readonly TransmitterValueCollectionFacade<SpecialMeasurementProxy, EUsage>  m_TlMaxMean;
    private readonly TransmitterValueCollectionFacade<SpecialMeasurementProxy, EUsage>  m_TransmitterEnergyFixedHi;

    #endregion

    // Constructor
    #region Construction

    /// <summary>
    /// Constructor
    /// </summary>
    public SpecialMeasurementFacade(ITransmitterItemContainer container,
                                    LocalizationInfo nameLocalizationInfo, 
                                    IEnumerable<SpecialMeasurementProxy> proxies)
      : base(container, nameLocalizationInfo, true)
    {
      // Store proxies
      m_Proxies = new ObservableCollection<SpecialMeasurementProxy>(proxies);

      // Create editable collections
      m_GainDamping = new TransmitterValueCollectionFacade<SpecialMeasurementProxy, EUsage>
        (this, m_Proxies, p => p.GainDamping);

      // Each facade is created over m_Proxies rather than the proxies argument, so they all share
      // the collection that AddProxy and RemoveProxy change.
      m_SoundspeedToTemperature = new TransmitterValueCollectionFacade<SpecialMeasurementProxy, EUsage>
        (this, m_Proxies, p => p.SoundspeedToTemperature);

      m_WindowAdjustment = new TransmitterValueCollectionFacade<SpecialMeasurementProxy, EUsage>
        (this, m_Proxies, p => p.WindowAdjustment);

      m_SiCnr = new TransmitterValueCollectionFacade<SpecialMeasurementProxy, EUsage>
        (this, m_Proxies, p => p.SiCnr);

      m_TlMaxMean = new TransmitterValueCollectionFacade<SpecialMeasurementProxy, EUsage>
        (this, m_Proxies, p => p.TlMaxMean);

      // The last facade follows the same pattern; only the selected property differs.
      m_TransmitterEnergyFixedHi = new TransmitterValueCollectionFacade<SpecialMeasurementProxy, EUsage>
        ( this, m_Proxies, p => p.TransmitterEnergyFixedHi);

      // Add children
      AddItem(m_GainDamping);
      // Children are added in the same order as they are created and as the fields are declared.
      AddItem(m_SoundspeedToTemperature);
      AddItem(m_WindowAdjustment);
      AddItem(m_SiCnr);
      AddItem(m_TlMaxMean);
      AddItem(m_TransmitterEnergyFixedHi);
    } // ctor

    #endregion

    // ILogicSpecialMeasurement members
    #region ILogicSpecialMeasurement members

    /// <summary>
    /// GainDamping
    /// </summary>
    public ITransmitterValue<EUsage> GainDamping
    {
      // Each property returns the stored facade instance, so repeated reads give the same object.
      get { return m_GainDamping; }
    } // GainDamping

    /// <summary>
    /// SoundspeedToTemperature
    /// </summary>
    public ITransmitterValue<EUsage> SoundspeedToTemperature
    {
      get { return m_SoundspeedToTemperature; }
    } // SoundspeedToTemperature

    /// <summary>
    /// WindowAdjustment
    /// </summary>
    public ITransmitterValue<EUsage> WindowAdjustment
    {
      get { return m_WindowAdjustment; }
    } // WindowAdjustment

    /// <summary>
    /// SiCnr
    /// </summary>
    public ITransmitterValue<EUsage> SiCnr
    {
      get { return m_SiCnr; }
    } // SiCnr

    /// <summary>
    /// TlMaxMean
    /// </summary>
    public ITransmitterValue<EUsage> TlMaxMean
    {
      get { return m_TlMaxMean; }
    } // TlMaxMean

    /// <summary>
    /// TransmitterEnergyFixedHi
    /// </summary>
    public ITransmitterValue<EUsage> TransmitterEnergyFixedHi
    {
      get { return m_TransmitterEnergyFixedHi; }
    } // TransmitterEnergyFixedHi

    #endregion

    // Overrides
    #region Overrides
    
    /// <summary>
    /// DestroyItems
    /// </summary>
    public override void DestroyItems()
    {
      // The proxy collection is cleared before the base class destroys the six child items.
      Helpers.ClearProxyCollection(m_Proxies);
      base.DestroyItems();
    } // DestroyItems

    #endregion

    // Internals
    #region Internals

    internal void AddProxy(SpecialMeasurementProxy proxy)
    {
      // Duplicates are accepted, and the addition raises CollectionChanged on the shared
      // collection.
      m_Proxies.Add(proxy);
    } // AddProxy

    internal void RemoveProxy(SpecialMeasurementProxy proxy)
    {
      // Only the first matching entry is removed; the returned bool is discarded, so removing an
      // absent proxy does nothing.
      m_Proxies.Remove(proxy);
    } // RemoveProxy

    #endregion

  } // SpecialMeasurementFacade
} // LordeNo.Logic
