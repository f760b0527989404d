/*
 * Exposes a measurement point's fluid settings as collection values, each bound by a selector to
 * the same property on every proxy in ProxyCollection. The constructor takes the point's user
 * fluids, the task's media definitions and primary task type, then Initialize builds and registers
 * the values and wires change handlers. AddAllRules adds declarative rules that switch relevance,
 * read-only state and errors from fluid type, selection mode, primary result and analytics result.
 * Helper predicates resolve the selected fluid by descriptor and hash in the library fluids and
 * user fluids. Handlers keep the fluid name and analytics unit texts in step with the first proxy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.MediaLibraries;
using LordeNo.DataSource.Common;
using LordeNo.Definitions;
using LordeNo.Localization.UI;

namespace LordeNo.Logic
{
    /// <summary>
    ///   Entity class for Fluid.
    /// </summary>
    [SuppressMessage( "ReSharper", "InconsistentNaming" )]
    public class FluidFacade : TransmitterItemFacadeContainerBase< FluidProxy >
    {
		#region Ctor
        /// <summary>
        /// The base receives the proxies and the name localization, and exposes them as
        /// ProxyCollection, which Initialize binds every value to.
        /// </summary>
        public FluidFacade( [NotNull] Contracts.ITransmitterItemContainer container, [NotNull] LocalizationInfo nameLocalizationInfo, [NotNull] IEnumerable< FluidProxy > proxies, [ NotNull ] MeasurementPoint measurementPoint, [NotNull] ITransmitterValue<EPrimaryResultId> primaryMeasureResult ) : base( container, proxies, nameLocalizationInfo )
        {
            // The helpers search this sequence again on each call instead of caching a match, so
            // they see whatever it yields at that moment.
            m_UserFluids = measurementPoint.UserFluids;
            m_MeasurementPoint = measurementPoint;
            m_MediaLibrariesMediaDefinitions = m_MeasurementPoint.GetMeasurementTask.MediaDefinitions;
            m_PrimaryMeasurementTaskType = m_MeasurementPoint.GetMeasurementTask.PrimaryMeasurementTaskType;
            m_PrimaryMeasure = primaryMeasureResult;
            // Initialize must come after the field assignments: it creates every value property,
            // so until it returns those properties are null and neither the rules nor IsHpiFluid
            // can run.
            Initialize();
        }
		#endregion

        #region Properties

        /// <summary>
        /// Each of these is created once in Initialize with a selector that picks the matching
        /// value from a FluidProxy; the private setters keep them fixed after construction.
        /// </summary>
        internal TransmitterValueCollectionFacade< FluidProxy, EFluidType > FluidType { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, String > Application { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, EFluidSelectionMode > FluidSelectionMode { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, String > FluidName { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, UInt16 > FluidDescriptor { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, UInt16 > FluidHash { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, UInt32 > PropertyBits { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, EAnalyticResult > AnalyticsMeasureResult { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, UInt32 > AnalyticsConcentrationUnit { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, UInt32 > AnalyticsFractionMassUnit { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, UInt32 > AnalyticsFractionMolUnit { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, UInt32 > AnalyticsFractionVolumeUnit { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, String > AnalyticsUserUnit { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, String > AnalyticsGlobalUnit { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, Double > Damping { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, Double > Density { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, Double > GasCompressionFactor { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, Double > KinematicViscosity { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, Double > SoundSpeedMax { get; private set; }
        internal TransmitterValueCollectionFacade< FluidProxy, Double > SoundSpeedMin { get; private set; }
        /// <summary>
        /// Unlike its neighbours this uses the single-type-argument facade, so no value type is
        /// fixed here.
        /// </summary>
        internal TransmitterValueCollectionFacade<FluidProxy> SoundSpeed { get; private set; }

        /// <summary>
        /// Read by the thermal-flow rule in AddAllRules, which requires thermal coefficients when
        /// this equals ThermalFlow.
        /// </summary>
        internal ITransmitterValue<EPrimaryResultId> PrimaryMeasure { get { return m_PrimaryMeasure; } }

        #endregion

        /// <summary>
        ///   For HPI fluids needed to determine displaying of outputs or inputs
        /// </summary>
        internal Boolean IsHpiFluid()
        {
	        // An explicit HPI type with a manual selection mode counts as HPI without any lookup.
	        // With AutoDetect, or any other type, the answer depends on the fluid that the
	        // descriptor and hash resolve to.
	        if ( FluidType.Value == EFluidType.Hpi && FluidSelectionMode.Value != EFluidSelectionMode.AutoDetect )
		        return true;
            var descriptor = FluidDescriptor.Value;    
            var hash = FluidHash.Value;
	        // ToList gives a separate list, so AddRange leaves the library collection as it is;
	        // library fluids come first and win when a user fluid has the same descriptor and
	        // hash.
	        var fluids = m_MediaLibrariesMediaDefinitions.Fluids.ToList();
	        fluids.AddRange( m_UserFluids );
	        var fluid = fluids.FirstOrDefault( f => f.DescriptorAndHash.IsEqual( descriptor, hash ) );
	        if ( fluid == null )
		        return false;
	        // Example: type Gas, descriptor and hash matching a user fluid whose IsHpiAllFluids is
	        // true gives true; a pair with no match gives false.
	        var isHpi = fluid.IsHpi || fluid.IsHpiAllFluids;
	        return isHpi;
        }

        #region AddRules

        public override void AddRules()
        {
            // This facade's rules are registered before those of the base class.
            AddAllRules();
            base.AddRules();
        }

		#endregion

		#region Destroy

		/// <summary>
		///   Дасрояж объекта фасада
		/// </summary>
		public override void DestroyItems()
		{
			// Handlers are detached while the value objects still exist, before the base destroys
			// its items.
			Unsubscribe();
			base.DestroyItems();
		}

		#endregion

        #region Event Handlers

        private void OnFluidTypeChanged( Object sender, EventArgs e )
        {
            // Any fluid type change makes the measurement task recompute its HPI state.
            m_MeasurementPoint.GetMeasurementTask.UpdateIsHpiMeasure();
        }

	    private void OnAnalyticsMeasureResultChanged( Object sender, EventArgs e )
		{
            // Both handlers read from the first proxy only; with an empty collection they do
            // nothing.
            var proxy = ProxyCollection.FirstOrDefault();
		    if (proxy == null)
				return;
		    var analyticMeasureResult = AnalyticsMeasureResult.Value;
		    // The analytics result is mapped to a GPP group, which picks which unit text is
		    // refreshed.
		    var gpp = Units.GetAnalyticsGPP( analyticMeasureResult );
            // Concentration results take their unit from the proxy's user unit and leave the
            // global unit untouched.
            if (gpp == GPP.Concentration)
            {
                AnalyticsUserUnit.Value = proxy.GetAnalyticsUserUnit().UnlocalizedName;
                return;
            }
		    // Viscosity, density and total results leave both unit texts unchanged; every other
		    // group falls through to the global unit name.
		    if ( gpp == GPP.ViscosityKIN
		         || gpp == GPP.Density
		         || gpp == GPP.MassTotal
		         || gpp == GPP.VolumeTotal
		         || gpp == GPP.VolumeTotal)
			    return;
	        AnalyticsGlobalUnit.Value = proxy.GetAnalyticsGlobalUnitName( analyticMeasureResult );
		}

	    /// <summary>
	    /// Subscribed to both descriptor and hash changes. When both change, the first event may
	    /// compute a name for a mixed pair, but the second event writes the name for the final
	    /// pair.
	    /// </summary>
	    private void OnFluidChanged( Object sender, EventArgs e )
	    {
		    var proxy = ProxyCollection.FirstOrDefault();
			if ( proxy == null )
				return;
	        // Values are read from the proxy directly, not through the collection facades.
	        var descriptor = proxy.FluidDescriptor.Value;
	        var hash = proxy.FluidHash.Value;

	        // Only user fluids are passed in; library fluid naming is left to
	        // Helpers.GetFluidName.
	        var name = Helpers.GetFluidName( descriptor, hash, m_UserFluids );
	        FluidName.Value = name;
	    }

        #endregion

        #region Initialize
        private readonly MeasurementPoint m_MeasurementPoint;
        private readonly ITransmitterValue<EPrimaryResultId> m_PrimaryMeasure;
        private readonly IEnumerable<ILogicUserFluid> m_UserFluids;
        /// <summary>
        /// Library fluid definitions of the measurement task; searched before the user fluids in
        /// IsHpiFluid and GetFluidOrDefault.
        /// </summary>
        private readonly IMediaDefinitions m_MediaLibrariesMediaDefinitions;
        /// <summary>
        /// Read only by the first rule in AddAllRules, which locks the fluid type for analytics
        /// task types.
        /// </summary>
        private readonly ITransmitterValue<EPrimaryMeasurementTaskType> m_PrimaryMeasurementTaskType;

        private void Initialize()
        {
            // Every value is bound to the same ProxyCollection, so one facade reads or writes one
            // proxy property across all proxies.
            FluidType = new TransmitterValueCollectionFacade<FluidProxy, EFluidType>( this, ProxyCollection, t => t.FluidType );
			         Application = new TransmitterValueCollectionFacade<FluidProxy, String>( this, ProxyCollection, t => t.Application );
            FluidSelectionMode = new TransmitterValueCollectionFacade<FluidProxy, EFluidSelectionMode>( this, ProxyCollection, t => t.FluidSelectionMode );
            FluidDescriptor = new TransmitterValueCollectionFacade<FluidProxy, UInt16>( this, ProxyCollection, t => t.FluidDescriptor );
            FluidHash = new TransmitterValueCollectionFacade<FluidProxy, UInt16>( this, ProxyCollection, t => t.FluidHash );
            FluidName = new TransmitterValueCollectionFacade<FluidProxy, String>( this, ProxyCollection, t => t.FluidName );
            PropertyBits = new TransmitterValueCollectionFacade<FluidProxy, UInt32>( this, ProxyCollection, t => t.PropertyBits );
            Damping = new TransmitterValueCollectionFacade<FluidProxy, Double>( this, ProxyCollection, t => t.Damping );
            Density = new TransmitterValueCollectionFacade<FluidProxy, Double>( this, ProxyCollection, t => t.Density );
            GasCompressionFactor = new TransmitterValueCollectionFacade<FluidProxy, Double>( this, ProxyCollection, t => t.GasCompressionFactor );
            KinematicViscosity = new TransmitterValueCollectionFacade<FluidProxy, Double>( this, ProxyCollection, t => t.KinematicViscosity );
            SoundSpeedMax = new TransmitterValueCollectionFacade<FluidProxy, Double>( this, ProxyCollection, t => t.SoundSpeedMax );
            SoundSpeedMin = new TransmitterValueCollectionFacade<FluidProxy, Double>( this, ProxyCollection, t => t.SoundSpeedMin );
            SoundSpeed = new TransmitterValueCollectionFacade<FluidProxy>( this, ProxyCollection, t => t.SoundSpeed );
            AnalyticsMeasureResult = new TransmitterValueCollectionFacade< FluidProxy, EAnalyticResult >( this, ProxyCollection, t => t.AnalyticMeasureResult );
            AnalyticsConcentrationUnit = new TransmitterValueCollectionFacade<FluidProxy, UInt32>( this, ProxyCollection, t => t.AnalyticsConcentrationUnit );
            AnalyticsFractionMassUnit = new TransmitterValueCollectionFacade<FluidProxy, UInt32>( this, ProxyCollection, t => t.AnalyticsFractionMassUnit );
            AnalyticsFractionMolUnit = new TransmitterValueCollectionFacade<FluidProxy, UInt32>( this, ProxyCollection, t => t.AnalyticsFractionMolUnit );
            AnalyticsFractionVolumeUnit = new TransmitterValueCollectionFacade<FluidProxy, UInt32>( this, ProxyCollection, t => t.AnalyticsFractionVolumeUnit );
            AnalyticsUserUnit = new TransmitterValueCollectionFacade<FluidProxy, String>( this, ProxyCollection, t => t.AnalyticsUserUnit );
            AnalyticsGlobalUnit = new TransmitterValueCollectionFacade<FluidProxy, String>( this, ProxyCollection, t => t.AnalyticsGlobalUnit );
            // These two are filled by OnAnalyticsMeasureResultChanged, not entered directly, hence
            // read-only.
            AnalyticsUserUnit.IsReadOnly = true;
            AnalyticsGlobalUnit.IsReadOnly = true;
            // AddItem registers each value with this container; the rules below refer to these
            // registered instances.
            AddItem( FluidType );
            AddItem( FluidSelectionMode );
            AddItem( FluidDescriptor );
            AddItem( FluidName );
            AddItem( FluidHash );
            AddItem( PropertyBits );
            AddItem( Damping );
            AddItem( Density );
            AddItem( GasCompressionFactor );
            AddItem( KinematicViscosity );
            AddItem( SoundSpeedMax );
            AddItem( SoundSpeedMin );
            AddItem( SoundSpeed );
            AddItem( AnalyticsMeasureResult );
            AddItem( AnalyticsConcentrationUnit );
            AddItem( AnalyticsFractionMassUnit );
            AddItem( AnalyticsFractionMolUnit );
            AddItem( AnalyticsFractionVolumeUnit );
            AddItem( AnalyticsUserUnit );
            AddItem( AnalyticsGlobalUnit );
            // Handlers are attached last, once every value they touch has been created.
            Subscribe();
        }

        #endregion

        #region AddRules

        private void AddAllRules()
        {
			// For analytics and analytic-fraction task types the fluid type cannot be edited.
			this.Rule
				.IfRelevantAndEqualsAny( this.m_PrimaryMeasurementTaskType, EPrimaryMeasurementTaskType.PrimaryTypeAnalytics, EPrimaryMeasurementTaskType.AnalyticFraction )
				.SetReadOnly( FluidType );
			// The selection mode only matters for HPI fluids, so it is relevant just for that
			// type.
			this.Rule
				.IfRelevantAndEquals( this.FluidType, EFluidType.Hpi )
				.SetRelevant( FluidSelectionMode );

            // Any selection mode other than AutoDetect makes the descriptor irrelevant.
            this.Rule
                .IfRelevantAndEqualsNot( FluidSelectionMode, EFluidSelectionMode.AutoDetect )
                .SetIrrelevant( this.FluidDescriptor );

	        // Checked when the fluid type changes: a selected fluid that does not fit the new type
	        // flags both descriptor and hash; see FluidIsUnspecifiedOrMatchesFluidType.
	        this.Rule.IfRelevantAndChanges( this.FluidType )
		        .And.IfRelevantAndFalse( this.FluidDescriptor, this.FluidHash, this.FluidIsUnspecifiedOrMatchesFluidType )
		        .SetError( () => UI.SetupViewToolTipErrorFluidWrongFluid, this.FluidDescriptor, this.FluidHash );

	        // With a thermal flow primary result, a resolved fluid without thermal coefficients is
	        // an error.
	        this.Rule.IfRelevantAndEquals( this.m_PrimaryMeasure, EPrimaryResultId.ThermalFlow )
		        .And.IfRelevantAndFalse( this.FluidDescriptor, this.FluidHash, this.FluidIsUnspecifiedOrThermal )
		        .SetError( () => UI.SetupViewToolTipErrorFluidThermalCoeffsNeeded, this.FluidDescriptor, this.FluidHash );

	        // An analytics-category descriptor that matches no user fluid is reported as an
	        // unknown user fluid.
	        this.Rule.IfRelevantAndFalse( this.FluidDescriptor, this.FluidHash, this.FluidFound )
		        .SetError( () => UI.SetupViewToolTipErrorFluidUnknownUserFluid, this.FluidDescriptor, this.FluidHash );

			// The error text is formatted with the serial number from the first all-fluids HPI
			// user fluid, as returned by GetBoundedDeviceNameFromHpiApplication.
			this.Rule.IfRelevantAndEquals( this.FluidType, EFluidType.Hpi )
		        .And.IfRelevantAndTrue( this.FluidSelectionMode, this.IsAllFluidBoundToOtherDevice )
				.SetError( () => String.Format( UI.SetupViewToolTipErrorFluidBoundToOtherDevice, this.GetBoundedDeviceNameFromHpiApplication() ), this.FluidSelectionMode );

	        // Watch adds the hash as a trigger, so the check re-runs when only the hash changes.
	        this.Rule.IfRelevantAndEquals( this.FluidType, EFluidType.Analytics )
				 .And.IfRelevantAndTrue( this.FluidDescriptor, this.IsCurrentFluidBoundToOtherDevice )
		         .And.Watch( this.FluidHash )
				 .SetError( () => String.Format( UI.SetupViewToolTipErrorFluidBoundToOtherDevice, this.GetBoundedDeviceNameFromFluid() ), this.FluidDescriptor );

	        // This rule and the next are complements: for analytics type, an analytic fluid turns
	        // on the analytics values, otherwise the type and descriptor get an error.
	        this.Rule.IfRelevantAndEquals( this.FluidType, EFluidType.Analytics )
		        .And.IfRelevantAndTrue( this.FluidDescriptor, d => this.IsAnalyticsFluid() )
		        .And.Watch( this.FluidSelectionMode, this.FluidHash )
		        .SetRelevant( this.AnalyticsMeasureResult,
			        this.AnalyticsConcentrationUnit,
			        this.AnalyticsFractionMassUnit,
			        this.AnalyticsFractionMolUnit,
			        this.AnalyticsFractionVolumeUnit,
			        this.AnalyticsUserUnit,
			        this.AnalyticsGlobalUnit );

	        this.Rule.IfRelevantAndEquals( this.FluidType, EFluidType.Analytics )
		        .And.IfRelevantAndFalse( this.FluidDescriptor, d => this.IsAnalyticsFluid() )
		        .And.Watch( this.FluidSelectionMode, this.FluidHash )
		        .SetError( () => UI.SetupViewToolTipErrorFluidAnalyticResultsNeeded, this.FluidType, this.FluidDescriptor );

			// The unit rules each turn on one unit for specific results. Example: FractionMol
			// turns on only AnalyticsFractionMolUnit.
			this.Rule.IfRelevantAndEqualsAny( this.AnalyticsMeasureResult,
				EAnalyticResult.ConcentrationSolution,
				EAnalyticResult.ConcentrationSolvent )
				.SetRelevant( this.AnalyticsConcentrationUnit );

			this.Rule.IfRelevantAndEquals( this.AnalyticsMeasureResult, EAnalyticResult.FractionMass )
				.SetRelevant( this.AnalyticsFractionMassUnit );

			this.Rule.IfRelevantAndEquals( this.AnalyticsMeasureResult, EAnalyticResult.FractionMol )
				.SetRelevant( this.AnalyticsFractionMolUnit );

	        // UserScale, UserValue and MainDirect all show the read-only user unit text.
	        this.Rule.IfRelevantAndEqualsAny( this.AnalyticsMeasureResult,
				EAnalyticResult.UserScale,
				EAnalyticResult.UserValue,
				EAnalyticResult.MainDirect )
				.SetRelevant( this.AnalyticsUserUnit );

			this.Rule.IfRelevantAndEqualsAny( this.AnalyticsMeasureResult,
				EAnalyticResult.FractionVolume )
				.SetRelevant( this.AnalyticsFractionVolumeUnit );

	        // The list here repeats every result named in the rules above, so the global unit
	        // shows only for results that have no dedicated unit.
	        this.Rule.IfRelevantAndEqualsNone( this.AnalyticsMeasureResult,
		        EAnalyticResult.ConcentrationSolution,
		        EAnalyticResult.ConcentrationSolvent,
		        EAnalyticResult.FractionMass,
		        EAnalyticResult.FractionMol,
				EAnalyticResult.UserScale,
		        EAnalyticResult.UserValue,
		        EAnalyticResult.MainDirect,
		        EAnalyticResult.FractionVolume )
		        .SetRelevant( this.AnalyticsGlobalUnit );
        }

        #endregion

        #region Subscribe

        private void Subscribe()
        {
            // Detaching first means a repeated call does not attach the handlers twice.
            Unsubscribe();
            AnalyticsMeasureResult.ValueChanged += OnAnalyticsMeasureResultChanged;
            FluidType.ValueChanged += OnFluidTypeChanged;
			FluidDescriptor.ValueChanged += OnFluidChanged;
			FluidHash.ValueChanged += OnFluidChanged;
        }

	    private void Unsubscribe()
	    {
		    FluidHash.ValueChanged -= OnFluidChanged;
				FluidDescriptor.ValueChanged -= OnFluidChanged;
				FluidType.ValueChanged -= OnFluidTypeChanged;
		    AnalyticsMeasureResult.ValueChanged -= OnAnalyticsMeasureResultChanged;
	    }

	    #endregion

		#region Helpers
	    /// <summary>
	    /// Requires three things in turn: an analytics-category descriptor, a matching user fluid
	    /// (library fluids are not searched), and at least one available analytic result on its
	    /// source.
	    /// </summary>
	    internal Boolean IsAnalyticsFluid()
	    {
		    var descriptor = FluidDescriptor.Value;
		    var hash = FluidHash.Value;
		    if ( !this.BelongsToGivenCategory(EMediumCategory.Analytics) )
				return false;
		    var fluid = m_UserFluids.FirstOrDefault( f => f.DescriptorAndHash.IsEqual(descriptor,hash) );
            if (fluid == null)
                return false;
            return fluid.SourceUserFluid.Analytics.AvailiableResults.Any();
	    }

	    private Boolean IsAllFluidBoundToOtherDevice()
	    {
		    // Looks at the first user fluid flagged for all HPI fluids, regardless of the
		    // currently selected descriptor.
		    var fluid = m_UserFluids.FirstOrDefault( f => f.IsHpiAllFluids );
		    if ( fluid == null )
			    return false;
		    return fluid.BoundToDeviceState == EBoundToDeviceState.BoundToOtherDevice;
	    }

	    private Boolean IsCurrentFluidBoundToOtherDevice()
	    {
		    // Reads the descriptor and hash at call time and searches user fluids only.
		    var fluid = m_UserFluids.FirstOrDefault( f => f.DescriptorAndHash.IsEqual( FluidDescriptor.Value, FluidHash.Value ) );
		    if ( fluid == null )
			    return false;
		    return fluid.BoundToDeviceState == EBoundToDeviceState.BoundToOtherDevice;
	    }

	    private String GetBoundedDeviceNameFromHpiApplication()
	    {
		    var fluid = m_UserFluids.FirstOrDefault( f => f.IsHpiAllFluids );
		    // Gives an empty string when no all-fluids HPI user fluid exists.
		    return fluid != null ? fluid.SourceUserFluid.BoundFluxusSerialNumber : String.Empty;
	    }

	    private String GetBoundedDeviceNameFromFluid()
	    {
		    // Applies the same guards as IsAnalyticsFluid; an empty string is returned as soon as
		    // any of them fails.
		    if ( !this.BelongsToGivenCategory( EMediumCategory.Analytics ) )
			    return String.Empty;
		    var descriptor = FluidDescriptor.Value;
		    var hash = FluidHash.Value;
		    var fluid = m_UserFluids.FirstOrDefault( f => f.DescriptorAndHash.IsEqual( descriptor, hash ) );
		    if ( fluid == null )
			    return String.Empty;

		    if ( !fluid.SourceUserFluid.Analytics.AvailiableResults.Any() )
			    return String.Empty;

		    return fluid.SourceUserFluid.BoundFluxusSerialNumber;
	    }

	    private ILibraryFluid GetFluidOrDefault(UInt16 descriptor, UInt16 hash)
	    {
		    // Library fluids come first, so on a duplicate pair the library entry is returned.
		    var fluids = m_MediaLibrariesMediaDefinitions.Fluids.Concat( this.m_UserFluids );
		    return fluids.FirstOrDefault( e => e.DescriptorAndHash.IsEqual( descriptor, hash ) );
	    }

	    private Boolean FluidIsUnspecifiedOrThermal( ITransmitterValue<UInt16> descriptor, ITransmitterValue<UInt16> hash )
	    {
		    var fluid = this.GetFluidOrDefault(descriptor.Value, hash.Value);
		    // An unresolved pair passes, so this rule never fires for an unknown fluid.
		    return fluid == null || fluid.HasThermalCoeffs;
	    }

	    /// <summary>
	    /// Example: type Gas needs IsGas; type Hpi needs IsHpi or IsHpiAllFluids; any other type
	    /// needs a fluid that is neither gas nor HPI. An unresolved pair passes.
	    /// </summary>
	    private Boolean FluidIsUnspecifiedOrMatchesFluidType( ITransmitterValue<UInt16> descriptor, ITransmitterValue<UInt16> hash )
	    {
		    var fluid = this.GetFluidOrDefault( descriptor.Value, hash.Value );
		    if ( fluid == null )
			    return true;
		    var isGasFluid = this.FluidType.Value == EFluidType.Gas;
		    if ( isGasFluid )
			    return fluid.IsGas;
		    var isHpiFluid = this.FluidType.Value == EFluidType.Hpi;
		    var isHpiMeasure = fluid.IsHpi || fluid.IsHpiAllFluids;
		    if ( isHpiFluid )
			    return isHpiMeasure;
		    return !fluid.IsGas && !isHpiMeasure;
	    }

	    private Boolean FluidFound( ITransmitterValue<UInt16> descriptor, ITransmitterValue<UInt16> hash )
	    {
		    // Descriptors outside the analytics category always pass; analytics ones must match a
		    // user fluid.
		    if ( EMediumCategory.Analytics != MediaLibraries.Constants.Descriptor.GetMediumCategory( descriptor.Value ) )
			    return true;
		    return this.m_UserFluids.Any( f => f.DescriptorAndHash.IsEqual( descriptor.Value, hash.Value ) );
	    }

	    private Boolean BelongsToGivenCategory( EMediumCategory mediumCategory )
	    {
			// The category comes from the descriptor value alone; the hash is not used.
			var category = MediaLibraries.Constants.Descriptor.GetMediumCategory( this.FluidDescriptor.Value );
			return category == mediumCategory;
	    }

	    #endregion
    }
}
