/*
 * Presents one working point's temperature, pressure and analytic value as a set of transmitter
 * values that are built and registered with the base container when the object is constructed. All
 * nine analytics entries read and write the single m_WorkingPoint.Analytics value. They differ
 * only in label, unit resolver and setter guard, and each guard lets a write through only when the
 * fluid's current analytic measure result matches that entry's kind. Units come either from the
 * unit selector or from the fluid's own unit settings. Handlers on the fluid's unit and
 * measure-result properties tell the affected entries to refresh their units.
 */
using System;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Report;

// ReSharper disable RedundantThisQualifier
namespace LordeNo.Logic
{
    public class WorkingPointProxy : TransmitterItemContainerBase
    {
        /// <summary>
        /// Serves two roles: it is passed to the base constructor, and its Fluid supplies the unit
        /// settings, display names and measure result that the resolvers and setter guards read.
        /// </summary>
        private readonly PhysicalChannelProxy m_PhysicalChannelProxy;
        /// <summary>
        /// Supplies the underlying values; its Analytics property backs every analytics entry at
        /// once.
        /// </summary>
        private readonly IWorkingPoint m_WorkingPoint;
        private readonly TransmitterUnitSelector m_UnitSelector;

        /// <summary>
        /// These fields are assigned only in Initialize, which the constructor runs, so the getters
        /// return the instances built there.
        /// </summary>
        private TransmitterValue m_Temperature;
        private TransmitterValue m_TemperatureAux;
        private TransmitterValue m_Pressure;
        private TransmitterValue m_PressureAux;
        /// <summary>
        /// Every m_Analytics* field wraps the same Analytics value, so writing through any
        /// accepting entry changes what all nine entries read.
        /// </summary>
        private TransmitterValue m_AnalyticsConcentration;
        private TransmitterValue m_AnalyticsFracMass;
        private TransmitterValue m_AnalyticsFracMol;
        private TransmitterValue m_AnalyticsFracVolume;
        private TransmitterValue m_AnalyticsGlobal;
        private TransmitterValue m_AnalyticsDensity;
        private TransmitterValue m_AnalyticsNormDensity;
        private TransmitterValue m_AnalyticsSoundspeed;
        private TransmitterValue m_AnalyticsUser;

        /// <summary>
        /// The three fields must be stored before Initialize runs, because Initialize dereferences
        /// m_WorkingPoint and m_UnitSelector straight away when it builds the temperature and
        /// pressure entries.
        /// </summary>
        public WorkingPointProxy(PhysicalChannelProxy physicalChannelProxy, LocalizationInfo nameLocalizationInfo, IWorkingPoint workingPoint, TransmitterUnitSelector unitSelector)
            : base(physicalChannelProxy, nameLocalizationInfo, true)
        {
            m_PhysicalChannelProxy = physicalChannelProxy;
            m_WorkingPoint = workingPoint;
            m_UnitSelector = unitSelector;
            // initialize
            this.Initialize();
        }

        public TransmitterValue Temperature
        {
            get { return m_Temperature; }
        }

        public TransmitterValue TemperatureAux
        {
            get { return m_TemperatureAux; }
        }

        public TransmitterValue Pressure
        {
            get { return m_Pressure; }
        }

        public TransmitterValue PressureAux
        {
            get { return m_PressureAux; }
        }

        /// <summary>
        /// Reading is never gated: the getter lambda returns Analytics.Value whatever the measure
        /// result is, so only writes depend on the selected kind.
        /// </summary>
        public TransmitterValue AnalyticsConcentration
        {
            get { return m_AnalyticsConcentration; }
        }

        public TransmitterValue AnalyticsFractionMass
        {
            get { return m_AnalyticsFracMass; }
        }

        /// <summary>
        /// Gets the analytics fraction mol.
        /// </summary>
        public TransmitterValue AnalyticsFractionMol
        {
            get { return m_AnalyticsFracMol; }
        }

        public TransmitterValue AnalyticsFractionVolume
        {
            get { return m_AnalyticsFracVolume; }
        }

        /// <summary>
        /// Both its name and its unit are fetched from the fluid's user-defined settings each time
        /// they are resolved.
        /// </summary>
        public TransmitterValue AnalyticsUser
        {
            get { return m_AnalyticsUser; }
        }
        
        /// <summary>
        /// Its name and unit follow the fluid's current analytic measure result, so the same entry
        /// relabels itself when that result changes.
        /// </summary>
        public TransmitterValue AnalyticsGlobal
        {
            get { return m_AnalyticsGlobal; }
        }
        
        public TransmitterValue AnalyticsDensity
        {
            get { return m_AnalyticsDensity; }
        }

        public TransmitterValue AnalyticsNormDensity
        {
            get { return m_AnalyticsNormDensity; }
        }

        public TransmitterValue AnalyticsSoundSpeed
        {
            get { return m_AnalyticsSoundspeed; }
        }

        /// <summary>
        /// Builds every entry first, registers them, and only then subscribes to events, because
        /// the handlers call UpdateUnits on these fields and would fail on a null field.
        /// </summary>
        private void Initialize()
        {
           
            // The four plain process values receive the selector and the working-point property
            // directly, with no setter guard.
            m_Temperature = new TransmitterValue(this, Localization.FluidTemperature, m_UnitSelector, m_WorkingPoint.Temperature);
            m_Pressure = new TransmitterValue(this, Localization.FluidPressure, m_UnitSelector, m_WorkingPoint.Pressure);

            m_TemperatureAux = new TransmitterValue(this, Localization.FluidTemperatureAux, m_UnitSelector, m_WorkingPoint.TemperatureAux);
            m_PressureAux = new TransmitterValue(this, Localization.FluidPressureAux, m_UnitSelector, m_WorkingPoint.PressureAux);

            // Each analytics entry gets a value getter, a guarded setter, a unit resolver and the
            // Analytics property itself, all taking effect whenever the entry calls them.
            m_AnalyticsConcentration = new TransmitterValue(this, Localization.FluidAnalytics, 
                                                            () => m_WorkingPoint.Analytics.Value,
                                                            SetAnalyticsConcentration, 
                                                            () => m_UnitSelector.GetUnit(GPP.Concentration), 
                                                            m_WorkingPoint.Analytics);
            // The three fraction entries take their unit from the fluid's per-kind unit setting
            // rather than from the selector.
            m_AnalyticsFracMass = new TransmitterValue(this, Localization.FluidAnalyticsFracMass,
                                                       () => m_WorkingPoint.Analytics.Value,
                                                       SetAnalyticsFractionMass,
                                                       GetUnitFracMass,
                                                       m_WorkingPoint.Analytics);
            m_AnalyticsFracMol = new TransmitterValue(this, Localization.FluidAnalyticsFracMol, 
                                                      () => m_WorkingPoint.Analytics.Value, 
                                                      SetAnalyticsFractionMol,
                                                      GetUnitFracMol, 
                                                      m_WorkingPoint.Analytics);
            m_AnalyticsFracVolume = new TransmitterValue(this, Localization.FluidAnalyticsFracVolume, 
                                                         () => m_WorkingPoint.Analytics.Value, 
                                                         SetAnalyticsFractionVolume,
                                                         GetUnitFracVolume, 
                                                         m_WorkingPoint.Analytics);
            // Uses a LocalizationInfo built from a delegate, so the label is produced by
            // GetGlobalName at the time it is resolved rather than fixed here.
            m_AnalyticsGlobal = new TransmitterValue(this, new LocalizationInfo(GetGlobalName), 
                                                          () => m_WorkingPoint.Analytics.Value, 
                                                          SetGlobalValue,        
                                                          GetGlobalUnit, 
                                                          m_WorkingPoint.Analytics);
            // Density and norm density both resolve their unit through GPP.Density and differ only
            // in label and setter guard.
            m_AnalyticsDensity = new TransmitterValue(this, Localization.FluidAnalyticsDensity, 
                                                      () => m_WorkingPoint.Analytics.Value, 
                                                      SetAnalyticsDensity,
                                                      () => m_UnitSelector.GetUnit(GPP.Density), 
                                                      m_WorkingPoint.Analytics);
            m_AnalyticsNormDensity = new TransmitterValue(this, Localization.FluidAnalyticsNormDensity, 
                                                          () => m_WorkingPoint.Analytics.Value, 
                                                          SetAnalyticsNormDensity,
                                                          () => m_UnitSelector.GetUnit(GPP.Density), 
                                                          m_WorkingPoint.Analytics);
            m_AnalyticsSoundspeed = new TransmitterValue(this, Localization.FluidAnalyticsSoundspeed, 
                                                         () => m_WorkingPoint.Analytics.Value, SetAnalyticsSoundspeed,
                                                         () => m_UnitSelector.GetUnit(GPP.SoundSpeed), 
                                                         m_WorkingPoint.Analytics);
            // The label is produced on demand by GetUserDefinedName, the same way as for the
            // global entry.
            m_AnalyticsUser = new TransmitterValue(this, new LocalizationInfo(GetUserDefinedName), 
                                                   () => m_WorkingPoint.Analytics.Value, 
                                                   SetAnalyticsUser,
                                                   GetUserUnit, 
                                                   m_WorkingPoint.Analytics);

            // Items are added in this fixed order: the two primary values, the two auxiliary
            // values, then the nine analytics entries.
            this.AddItem(m_Temperature);
            this.AddItem(m_Pressure);

            this.AddItem(m_TemperatureAux);
            this.AddItem(m_PressureAux);

            this.AddItem(m_AnalyticsConcentration);
            this.AddItem(m_AnalyticsFracMass);
            this.AddItem(m_AnalyticsFracMol);
            this.AddItem(m_AnalyticsFracVolume);
            this.AddItem(m_AnalyticsGlobal);
            this.AddItem(m_AnalyticsDensity);
            this.AddItem(m_AnalyticsNormDensity);
            this.AddItem(m_AnalyticsSoundspeed);
            this.AddItem(m_AnalyticsUser);
            // Subscribe events
            this.SubscribeEvents();
        }

        /// <summary>
        /// Reads the fluid's currently chosen fraction-mass unit and maps it through the static
        /// GetGppUnit under GPP.FractionMass; the mol and volume resolvers below follow the same
        /// pattern with their own quantity.
        /// </summary>
        private IUnit GetUnitFracMass()
        {
            var unit = m_PhysicalChannelProxy.Fluid.AnalyticsFractionMassUnit.Value;
            return TransmitterUnitSelector.GetGppUnit(GPP.FractionMass, unit);
        }

        private IUnit GetUnitFracMol()
        {
            var unit = m_PhysicalChannelProxy.Fluid.AnalyticsFractionMolUnit.Value;
            return TransmitterUnitSelector.GetGppUnit(GPP.FractionMol, unit);
        }

        private IUnit GetUnitFracVolume()
        {
            var unit = m_PhysicalChannelProxy.Fluid.AnalyticsFractionVolumeUnit.Value;
            return TransmitterUnitSelector.GetGppUnit(GPP.FractionVolume, unit);
        }

        /// <summary>
        /// Two-step lookup: the current measure result is first mapped to a GPP quantity by
        /// Units.GetAnalyticsGPP, and that quantity is then resolved by the selector.
        /// </summary>
        private IUnit GetGlobalUnit()
        {
            var gpp = Units.GetAnalyticsGPP(m_PhysicalChannelProxy.Fluid.AnalyticMeasureResult.Value);
            return m_UnitSelector.GetUnit(gpp);
        }

        /// <summary>
        /// Builds a new GPPUnit on every call by copying name, factor, offset and decimal places
        /// from the fluid's user unit, bypassing the unit selector entirely.
        /// </summary>
        private IUnit GetUserUnit()
        {
            var unit = m_PhysicalChannelProxy.Fluid.GetAnalyticsUserUnit();
            return new GPPUnit(unit.UnlocalizedName, unit.Factor, unit.Offset, unit.DecimalPlaces);
        }

        /// <summary>
        /// Called through the entry's LocalizationInfo, so edits to the user-defined name show up
        /// the next time the label is resolved.
        /// </summary>
        private string GetUserDefinedName()
        {
            return m_PhysicalChannelProxy.Fluid.GetAnalyticsUserName();
        }

        private string GetGlobalName()
        {
            return m_PhysicalChannelProxy.Fluid.GetAnalyticsGlobalName();
        }

        /// <summary>
        /// Accepts two kinds, ConcentrationSolution and ConcentrationSolvent. For any other result
        /// the write is silently dropped; for example, with FractionMol selected, a write here
        /// leaves Analytics.Value unchanged.
        /// </summary>
        private void SetAnalyticsConcentration(double value)
        {
            if (EAnalyticResult.ConcentrationSolution != m_PhysicalChannelProxy.Fluid.AnalyticMeasureResult.Value &&
                EAnalyticResult.ConcentrationSolvent != m_PhysicalChannelProxy.Fluid.AnalyticMeasureResult.Value)
            {
                return;
            }

            m_WorkingPoint.Analytics.Value = value;
        }

        /// <summary>
        /// The single-kind guards below work the same way: a mismatch returns without error, and
        /// the caller gets no signal that nothing was written.
        /// </summary>
        private void SetAnalyticsFractionMass(double value)
        {
            if (EAnalyticResult.FractionMass != m_PhysicalChannelProxy.Fluid.AnalyticMeasureResult.Value)
            {
                return;
            }

            m_WorkingPoint.Analytics.Value = value;
        }

        /// <summary>
        /// Sets the analytics fraction mol.
        /// </summary>
        private void SetAnalyticsFractionMol(double value)
        {
            if (EAnalyticResult.FractionMol != m_PhysicalChannelProxy.Fluid.AnalyticMeasureResult.Value)
            {
                return;
            }
            m_WorkingPoint.Analytics.Value = value;
        }

        private void SetAnalyticsFractionVolume(double value)
        {
            if (EAnalyticResult.FractionVolume != m_PhysicalChannelProxy.Fluid.AnalyticMeasureResult.Value)
            {
                return;
            }

            m_WorkingPoint.Analytics.Value = value;
        }

        /// <summary>
        /// Inverts the pattern of the other setters: the kinds listed here return without writing,
        /// while any other measure result falls through and the write goes ahead.
        /// ConcentrationSolvent, for example, is not in the list and so is accepted here.
        /// </summary>
        private void SetGlobalValue(double value)
        {
            var type = m_PhysicalChannelProxy.Fluid.AnalyticMeasureResult.Value;
            switch (type)
            {
                case EAnalyticResult.FractionMass:
                case EAnalyticResult.FractionMol:
                case EAnalyticResult.FractionVolume:
                case EAnalyticResult.ConcentrationSolution:
                case EAnalyticResult.None:
                case EAnalyticResult.Density: 
                case EAnalyticResult.NormDensity:
                case EAnalyticResult.NormSoundSpeed: 
                    return;
            }

            m_WorkingPoint.Analytics.Value = value;
        }

        private void SetAnalyticsDensity(double value)
        {
            if (EAnalyticResult.Density != m_PhysicalChannelProxy.Fluid.AnalyticMeasureResult.Value)
            {
                return;
            }

            m_WorkingPoint.Analytics.Value = value;
        }

        private void SetAnalyticsNormDensity(double value)
        {
            if (EAnalyticResult.NormDensity != m_PhysicalChannelProxy.Fluid.AnalyticMeasureResult.Value)
            {
                return;
            }

            m_WorkingPoint.Analytics.Value = value;
        }

        /// <summary>
        /// Guards on NormSoundSpeed, the measure-result kind that the sound-speed entry represents.
        /// </summary>
        private void SetAnalyticsSoundspeed(double value)
        {
            if (EAnalyticResult.NormSoundSpeed != m_PhysicalChannelProxy.Fluid.AnalyticMeasureResult.Value)
            {
                return;
            }

            m_WorkingPoint.Analytics.Value = value;
        }

        /// <summary>
        /// The check goes through Units.GetAnalyticsGPP rather than comparing result kinds
        /// directly. Whether a write is accepted therefore follows that mapping, and every kind
        /// that maps to GPP.UserValue qualifies.
        /// </summary>
        private void SetAnalyticsUser(double value)
        {
            if (GPP.UserValue != Units.GetAnalyticsGPP(m_PhysicalChannelProxy.Fluid.AnalyticMeasureResult.Value))
            {
                return;
            }

            m_WorkingPoint.Analytics.Value = value;
        }

        /// <summary>
        /// Unsubscribes first, so calling this again does not attach each handler a second time.
        /// </summary>
        private void SubscribeEvents()
        {
            this.UnsubscribeEvents();

            m_PhysicalChannelProxy.Fluid.AnalyticsFractionMassUnit.ValueChanged += this.OnAnalyticsFractionMassUnitChanged;
            m_PhysicalChannelProxy.Fluid.AnalyticsFractionMolUnit.ValueChanged += this.OnAnalyticsFractionMolUnitChanged;
            m_PhysicalChannelProxy.Fluid.AnalyticsFractionVolumeUnit.ValueChanged += this.OnAnalyticsFractionVolumeUnitChanged;
            m_PhysicalChannelProxy.Fluid.AnalyticMeasureResult.ValueChanged += this.OnAnalyticsMeasureChanged;
        }

        /// <summary>
        /// Detaches the handlers in the reverse order of SubscribeEvents.
        /// </summary>
        private void UnsubscribeEvents()
        {
            m_PhysicalChannelProxy.Fluid.AnalyticMeasureResult.ValueChanged -= this.OnAnalyticsMeasureChanged;
            m_PhysicalChannelProxy.Fluid.AnalyticsFractionVolumeUnit.ValueChanged -= this.OnAnalyticsFractionVolumeUnitChanged;
            m_PhysicalChannelProxy.Fluid.AnalyticsFractionMolUnit.ValueChanged -= this.OnAnalyticsFractionMolUnitChanged;
            m_PhysicalChannelProxy.Fluid.AnalyticsFractionMassUnit.ValueChanged -= this.OnAnalyticsFractionMassUnitChanged;
        }

        /// <summary>
        /// Only the units are refreshed; the value itself is left alone, because it still comes
        /// from Analytics.Value.
        /// </summary>
        private void OnAnalyticsFractionMassUnitChanged(object sender, EventArgs e)
        {
            m_AnalyticsFracMass.UpdateUnits();
        }

        private void OnAnalyticsFractionMolUnitChanged(object sender, EventArgs e)
        {
            m_AnalyticsFracMol.UpdateUnits();
        }

        private void OnAnalyticsFractionVolumeUnitChanged(object sender, EventArgs e)
        {
            m_AnalyticsFracVolume.UpdateUnits();
        }

        /// <summary>
        /// Only the user and global entries are refreshed here, since they are the two whose label
        /// or unit is tied to the measure-result selection; the fixed-kind entries keep the same
        /// unit source whichever kind is selected.
        /// </summary>
        private void OnAnalyticsMeasureChanged(object sender, EventArgs e)
        {
            m_AnalyticsUser.UpdateUnits();
            m_AnalyticsGlobal.UpdateUnits();
        }
    }
}
