/*
 * Keeps a measurement point's fluid selection in step with a transmitter fluid facade. It builds a
 * filtered list of selectable fluids from the point's other-fluid definitions, device-supported
 * known library fluids and user fluids, then writes the chosen fluid's descriptor, hash, property
 * bits and physical values into the facade. Changes to the facade's fluid type or selection mode,
 * or to the other-fluid definitions, rebuild that list and re-point the current selection at the
 * matching new entry. On Synchronized, the selection is rebuilt from values read back from the
 * facade. While an other or user fluid is selected, hooks tie it to the measurement point, and
 * edits to an other fluid are pushed straight into the facade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.DataSource.Common;
using LordeNo.Definitions;
using static LordeNo.MediaLibraries.Constants;
using Source = GardeVik.Tools.TraceLog.Source;

namespace LordeNo.Logic
{
    /// <summary>
    /// The base receives the container facade together with null and false; Synchronized and
    /// DestroyItems extend the base life cycle.
    /// </summary>
    internal class Fluid : TransmitterItemContainerBase, ILogicSelectedFluid, IEditState
    {
        /// <summary>
        /// Cleared and refilled by UpdateAvailableFluidsList, which creates new wrapper objects
        /// each time, so a held selection must be re-matched after every rebuild;
        /// FindFluidInAvailiableFluidsOrDefault may also append to it between rebuilds.
        /// </summary>
        private readonly List<ILogicSelectableFluid> m_AvailableFluids = new List<ILogicSelectableFluid>();
        /// <summary>
        /// Holds entries only while a user fluid with analytics results is selected;
        /// UpdateAvailableAnalyticMeasures empties it in every other case.
        /// </summary>
        private readonly List<AnalyticMeasureFacade> m_AvailableAnalyticMeasureResults = new List<AnalyticMeasureFacade>();
        private readonly MeasurementPoint m_MeasurementPoint;
        private readonly MeasurementAndFluidFacade m_MeasurementAndFluidFacade;
        private readonly FluidFacade m_FluidFacade;
        private readonly ILogicDeviceFluids m_DeviceFluids;
        /// <summary>
        /// Null until InitializeSelectedFluid or SelectFluid runs; its Category decides which
        /// change hooks are attached and which facade values are written.
        /// </summary>
        private ILogicSelectableFluid m_SelectedFluid;
        /// <summary>
        /// Set only by InitializeSelectedFluid when the facade's descriptor and hash match nothing;
        /// once set, it is put first in every rebuilt list.
        /// </summary>
        private UnknownSelectableFluid m_UnknownFluid;

        /// <summary>
        /// Builds the first list at construction, but no fluid is selected until Synchronized runs
        /// InitializeSelectedFluid.
        /// </summary>
        public Fluid(MeasurementAndFluidFacade container, MeasurementPoint measurementPoint
                    , FluidFacade fluidFacade, ILogicDeviceFluids deviceFluids)
            : base(container, null, false)
        {
            m_MeasurementAndFluidFacade = container;
            m_MeasurementPoint = measurementPoint;
            // Removed again in DestroyItems.
            m_MeasurementPoint.LogicDefinitions.FluidDefinitions.OtherFluidsChanged += OnOtherFluidsChanged;

            m_FluidFacade = fluidFacade;
            m_FluidFacade.FluidType.ValueChanged += OnFluidTypeChanged;
            m_FluidFacade.FluidSelectionMode.ValueChanged += OnFluidSelectionModeChanged;
            // Must be assigned before the list is built, because the rebuild reads the device
            // fluids to filter known library fluids.
            m_DeviceFluids = deviceFluids;
            UpdateAvailableFluidsList();
        }

        public ITransmitterValue<EFluidType> FluidType => m_FluidFacade.FluidType;
        public ITransmitterValue<string> Application => m_FluidFacade.Application;
        public ITransmitterValue<EFluidSelectionMode> FluidSelectionMode => m_FluidFacade.FluidSelectionMode;
        public ITransmitterValue<UInt16> SelectedFluidDescriptor => m_FluidFacade.FluidDescriptor;
        public ITransmitterValue<string> SelectedFluidName => m_FluidFacade.FluidName;
        
        /// <summary>
        /// The setter goes through SelectFluid, so facade values and change hooks follow the new
        /// value; assigning null leaves the facade untouched.
        /// </summary>
        public ILogicSelectableFluid SelectedFluid
        {
            get { return m_SelectedFluid; }
            set
            {
                SelectFluid(value);
            }
        }

        public IEnumerable<ILogicSelectableFluid> AvailableFluids => m_AvailableFluids;
        public ITransmitterValue<EAnalyticResult> AnalyticMeasureResult => m_FluidFacade.AnalyticsMeasureResult;
        public ITransmitterValue<UInt32> AnalyticsConcentrationUnit => m_FluidFacade.AnalyticsConcentrationUnit;
        public ITransmitterValue<UInt32> AnalyticsFractionMassUnit => m_FluidFacade.AnalyticsFractionMassUnit;
        public ITransmitterValue<UInt32> AnalyticsFractionMolUnit => m_FluidFacade.AnalyticsFractionMolUnit;
        public ITransmitterValue<UInt32> AnalyticsFractionVolumeUnit => m_FluidFacade.AnalyticsFractionVolumeUnit;
        public ITransmitterValue<string> AnalyticsUserUnit  => m_FluidFacade.AnalyticsUserUnit;
        public ITransmitterValue<string> AnalyticsGlobalUnit => m_FluidFacade.AnalyticsGlobalUnit;
        public IEnumerable<ILogicAnalyticMeasure> AvailableAnalyticMeasures => m_AvailableAnalyticMeasureResults;

        public ITransmitterValue<double> SoundspeedMax => m_FluidFacade.SoundSpeedMax;
        public ITransmitterValue<double> SoundspeedMin => m_FluidFacade.SoundSpeedMin;
        public ITransmitterValue Soundspeed => m_FluidFacade.SoundSpeed;
        public ITransmitterValue<double> Density => m_FluidFacade.Density;
        public ITransmitterValue<double> KinematicViscosity => m_FluidFacade.KinematicViscosity;
        public ITransmitterValue<double> GasCompressionFactor => m_FluidFacade.GasCompressionFactor;

        public event EventHandler SelectedFluidChanged;
        public event EventHandler OtherFluidSelectedChanged;
        public event EventHandler UserFluidSelectedChanged;
        public event EventHandler AvailableFluidsChanged;
        public event EventHandler AvailableAnalyticMeasuresChanged;

        /// <summary>
        /// Needs a current selection, since m_SelectedFluid is dereferenced without a check. An
        /// other fluid is copied; any other fluid seeds the new definition from its fallback
        /// values, or from the definition defaults when none can be calculated.
        /// </summary>
        public void CreateNewOtherFluid()
        {
            var fluidDefinitions = m_MeasurementPoint.LogicDefinitions.FluidDefinitions;
            OtherFluid newOtherFluid;

            if (m_SelectedFluid.Category == EMediumCategory.Other)
            {
                newOtherFluid = fluidDefinitions.Add(m_SelectedFluid.OtherFluid);
            }
            else
            {
                var fallBackValueCalculator = m_SelectedFluid.CalculateFallbackValues();

                if (fallBackValueCalculator != null)
                {
                    newOtherFluid = fluidDefinitions.Add(fallBackValueCalculator.Damping, fallBackValueCalculator.Density, fallBackValueCalculator.GasCompressionFactor,
                        fallBackValueCalculator.SoundSpeedMax, fallBackValueCalculator.SoundSpeedMin, fallBackValueCalculator.KinematicViscosity);

                }
                else
                {
                    newOtherFluid = fluidDefinitions.Add();
                }
            }
            newOtherFluid.SetIsChanged();

            // The rebuild in OnOtherFluidsChanged puts the new definition into the list; if no
            // wrapper with the new Id is there, First throws InvalidOperationException.
            var selectableFluid = AvailableFluids.First(oneElem => oneElem.Category == EMediumCategory.Other && oneElem.OtherFluid.Id == newOtherFluid.Id);
            SelectFluid(selectableFluid);
        }

        /// <summary>
        /// The selection is rebuilt from the facade's current values before the base synchronizes.
        /// </summary>
        public override void Synchronized()
        {
            InitializeSelectedFluid();
            base.Synchronized();
        }

        /// <summary>
        /// Detaches the definitions event and whatever hooks the current selection holds before the
        /// base destroys its items.
        /// </summary>
        public override void DestroyItems()
        {
            m_MeasurementPoint.LogicDefinitions.FluidDefinitions.OtherFluidsChanged -= OnOtherFluidsChanged;
            UnregisterSelectedFluidChanges(m_SelectedFluid);
            base.DestroyItems();
        }

        /// <summary>
        /// Lets other logic in the assembly force the same rebuild that the change events trigger.
        /// </summary>
        internal void UpdateMediaList()
        {
            UpdateAvailableFluidsList();
        }

        private void OnOtherFluidsChanged(object sender, EventArgs args)
        {
            UpdateAvailableFluidsList();
        }

        /// <summary>
        /// The list is rebuilt first; then, only if the selection wraps a concrete OtherFluid, its
        /// gas flag is refreshed for the new fluid type.
        /// </summary>
        private void OnFluidTypeChanged(object sender, EventArgs e)
        {
            UpdateAvailableFluidsList();
            if (m_SelectedFluid == null)
                return;
            var otherFluid = m_SelectedFluid.OtherFluid as OtherFluid;
            if (otherFluid == null)
                return;
            otherFluid.UpdateIsGasMeasureActiveFlag();
        }

        private void OnFluidSelectionModeChanged(object sender, EventArgs e)
        {
            UpdateAvailableFluidsList();
        }

        /// <summary>
        /// Attached only to the six values of the selected other fluid. Whichever one changed, it
        /// rewrites all six plus the recomputed property bits, so the facade never holds a mix of
        /// old and new values.
        /// </summary>
        private void SelectedOtherFluidValueChanged(object sender, EventArgs e)
        {
            if (m_SelectedFluid == null || m_SelectedFluid.Category != EMediumCategory.Other)
            {
                s_Log.LogError("Unexpected state of selected Fluid on OtherFluidValueChange");
                return;
            }

            var otherFluid = m_SelectedFluid.OtherFluid;
 		    m_FluidFacade.PropertyBits.Value = LordeNo.MediaLibraries.Constants.Fluid.CreatePropertyBits(m_SelectedFluid);
            m_FluidFacade.Damping.Value = otherFluid.Damping.ValueInDefaultUnit;
            m_FluidFacade.Density.Value = otherFluid.Density.ValueInDefaultUnit;
            m_FluidFacade.GasCompressionFactor.Value = otherFluid.GasCompressionFactor.ValueInDefaultUnit;
            m_FluidFacade.KinematicViscosity.Value = otherFluid.Viscocity.ValueInDefaultUnit;
            m_FluidFacade.SoundSpeedMax.Value = otherFluid.SoundSpeedMax.ValueInDefaultUnit;
            m_FluidFacade.SoundSpeedMin.Value = otherFluid.SoundSpeedMin.ValueInDefaultUnit;
        }

        /// <summary>
        /// Reads the descriptor, hash and all six physical values from the facade once, then picks
        /// the matching entry. An other fluid is matched by values, and anything else by descriptor
        /// and hash.
        /// </summary>
        private void InitializeSelectedFluid()
        {
            var fluidDefinitions = m_MeasurementPoint.LogicDefinitions.FluidDefinitions;
            var category = Descriptor.GetMediumCategory(m_FluidFacade.FluidDescriptor.Value);

            ILogicSelectableFluid selectableFluid = null;

            var descriptor = m_FluidFacade.FluidDescriptor.Value;
            var hash = m_FluidFacade.FluidHash.Value;

            var damping = m_FluidFacade.Damping.Value;
            var density = m_FluidFacade.Density.Value;
            var gasCompressionFactor = m_FluidFacade.GasCompressionFactor.Value;
            var soundSpeedMax = m_FluidFacade.SoundSpeedMax.Value;
            var soundSpeedMin = m_FluidFacade.SoundSpeedMin.Value;
            var kinematicViscosity = m_FluidFacade.KinematicViscosity.Value;

            // Other fluids carry no usable identity in the facade, so all six values must compare
            // exactly equal. For example, a facade density of 998.2 matches only a definition
            // whose default-unit density is exactly 998.2. The first match in list order wins.
            if (category == EMediumCategory.Other)
            {
                var fluids = m_AvailableFluids.Where(oneElem => oneElem.Category == EMediumCategory.Other);
                foreach (var fluid in fluids)
                {
                    if (fluid.OtherFluid.Damping.ValueInDefaultUnit.CompareTo(damping) == 0)
                    {
                        if (fluid.OtherFluid.Density.ValueInDefaultUnit.CompareTo(density) == 0)
                        {
                            if (fluid.OtherFluid.GasCompressionFactor.ValueInDefaultUnit.CompareTo(gasCompressionFactor) == 0)
                            {
                                if (fluid.OtherFluid.SoundSpeedMax.ValueInDefaultUnit.CompareTo(soundSpeedMax) == 0)
                                {
                                    if (fluid.OtherFluid.SoundSpeedMin.ValueInDefaultUnit.CompareTo(soundSpeedMin) == 0)
                                    {
                                        if (fluid.OtherFluid.Viscocity.ValueInDefaultUnit.CompareTo(kinematicViscosity) == 0)
                                        {
                                            selectableFluid = fluid;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // No definition matched, so a new one is created from the facade values; First
                // then relies on the list having been rebuilt with it and throws if not.
                if (selectableFluid == null)
                {
                    var otherFluid = fluidDefinitions.Add(damping, density, gasCompressionFactor, soundSpeedMax, soundSpeedMin, kinematicViscosity);
                    AvailableFluids.Any(oneElem => oneElem.Category == EMediumCategory.Other && oneElem.OtherFluid.Id == otherFluid.Id);

                    selectableFluid = AvailableFluids.First(oneElem => oneElem.Category == EMediumCategory.Other && oneElem.OtherFluid.Id == otherFluid.Id);
                }
            }
            else
            {
                // first search in Lists
                selectableFluid = FindFluidInAvailiableFluidsOrDefault(descriptor, hash);
                // Neither the filtered list nor the library holds this descriptor and hash. The
                // facade's values and property bits are kept in a placeholder, and the list is
                // rebuilt so that the placeholder appears first.
                if (selectableFluid == null)
                {
                    // now we treat it as unknown regardless Unknown State from Hart-Manager
                    // since the library has changed during the measurement.
                    selectableFluid = m_UnknownFluid = new UnknownSelectableFluid(descriptor,
                                                         hash, m_FluidFacade.PropertyBits.Value, damping,
                                                         density, gasCompressionFactor, soundSpeedMax, soundSpeedMin,
                                                         kinematicViscosity);
                    UpdateAvailableFluidsList();

                }
            }
            // SelectFluid already raises SelectedFluidChanged, so listeners see the event twice on
            // this path.
            SelectFluid(selectableFluid);
            SignalSelectedFluidChanged();
        }

        /// <summary>
        /// Searches the filtered list first. If that fails, it searches known library fluids and
        /// user fluids without the device, type and mode filters, so a fluid that is filtered out
        /// can still be found; its wrapper is then appended and announced. Returns null when
        /// neither search matches.
        /// </summary>
        private ILogicSelectableFluid FindFluidInAvailiableFluidsOrDefault(UInt16 descriptor, UInt16 hash)
        {
            var fluid = m_AvailableFluids.FirstOrDefault(f => f.DescriptorAndHash.IsEqual(descriptor, hash));

            if (fluid == null)
            {
                // Uses the same sources as the list rebuild: known-category media definitions
                // followed by the point's user fluids.
                var preselectedFluids = m_MeasurementPoint.GetMeasurementTask.MediaDefinitions.Fluids.Where(f => Descriptor.GetMediumCategory(f.DescriptorAndHash.Descriptor) == EMediumCategory.Known).ToList();
                preselectedFluids.AddRange(m_MeasurementPoint.UserFluids);
                var libraryFluid = preselectedFluids.FirstOrDefault(f => f.DescriptorAndHash.IsEqual(descriptor, hash));

                if (libraryFluid != null)
                {
                    fluid = new LogicSelectableFluid(libraryFluid, m_MeasurementAndFluidFacade, m_MeasurementPoint.FallbackValuesCalculation, m_MeasurementPoint.GlobalSettings.MeasureSettings.Measure);
                    m_AvailableFluids.Add(fluid);
                    SignalAvailableFluidsChanged();
                }
            }

            return fluid;
        }

        /// <summary>
        /// Returns null when the user-fluid collection is null or when no entry has this descriptor
        /// and hash.
        /// </summary>
        private ILogicUserFluid GetLogicUserFluid(UInt16 descriptor, UInt16 hash)
        {
            var logicUserFluids = m_MeasurementPoint.LogicDefinitions.FluidDefinitions.UserFluids.UserFluids;
            if (logicUserFluids == null)
                return null;
            var logicUserFluid = logicUserFluids.FirstOrDefault(uf => uf.DescriptorAndHash.IsEqual(descriptor, hash));
            return logicUserFluid;
        }

        /// <summary>
        /// The list is cleared first, so any selection that is not a user-defined fluid leaves it
        /// empty. That early return raises the change event as well.
        /// </summary>
        private void UpdateAvailableAnalyticMeasures()
        {

            m_AvailableAnalyticMeasureResults.Clear();

            if (m_SelectedFluid == null || m_SelectedFluid.Category != EMediumCategory.User)
            {
                SignalAvailableAnalyticMeasuresChanged();
                return;
            }

            // Uses the facade's descriptor and hash, which SelectFluid writes before it calls this
            // method, rather than the selected wrapper's own pair.
            var descriptor = m_FluidFacade.FluidDescriptor.Value;
            var hash = m_FluidFacade.FluidHash.Value;
            var logicUserFluid = GetLogicUserFluid(descriptor, hash);

            if (logicUserFluid != null)
            {
                foreach (var oneAvailable in logicUserFluid.SourceUserFluid.Analytics.AvailiableResults)
                {
                    // The name stays empty unless the result's GPP is a user value; in that case
                    // the default unit's unlocalized GPP name is used.
                    string gppName = string.Empty;
                    if (GPP.UserValue == Units.GetAnalyticsGPP(oneAvailable.Result))
                        gppName = oneAvailable.DefaultUnit.UnlocalizedGPPName;
                    m_AvailableAnalyticMeasureResults.Add(new AnalyticMeasureFacade(oneAvailable.Result, gppName));
                }
            }
            SignalAvailableAnalyticMeasuresChanged();
        }

        /// <summary>
        /// Entries are added in a fixed order: the unknown placeholder, then every other-fluid
        /// definition unfiltered, then the library and user fluids that pass the filters. After
        /// that, the held selection is re-matched.
        /// </summary>
        private void UpdateAvailableFluidsList()
        {
            var fluidDefinitions = m_MeasurementPoint.LogicDefinitions.FluidDefinitions;
            m_AvailableFluids.Clear();
            var filterGasFluid = false;
            var filterHpiFluid = false;
            var filterFluidUserUnit = false;
            // Each fluid type sets at most one filter flag; every type not listed leaves all three
            // flags false.
            switch (FluidType.Value)
            {
                case EFluidType.Gas:
                    filterGasFluid = true;
                    break;
                case EFluidType.Hpi:
                    filterHpiFluid = true;
                    break;
                case EFluidType.Analytics:
                    filterFluidUserUnit = true;
                    break;
                default:
                    // no filtering
                    break;
            }

            if (m_UnknownFluid != null)
            {
                m_AvailableFluids.Add(m_UnknownFluid);
            }

            // Other-fluid definitions are never filtered by fluid type, mode or device.
            foreach (var oneOtherFluid in fluidDefinitions.OtherFluids)
            {
                m_AvailableFluids.Add(new LogicSelectableFluid(oneOtherFluid, m_MeasurementAndFluidFacade, m_MeasurementPoint.FallbackValuesCalculation, m_MeasurementPoint.GlobalSettings.MeasureSettings.Measure));
            }

            var preselectedFluids = m_MeasurementPoint.GetMeasurementTask.MediaDefinitions.Fluids.Where(f => Descriptor.GetMediumCategory(f.DescriptorAndHash.Descriptor) == EMediumCategory.Known).ToList();
            preselectedFluids.AddRange(m_MeasurementPoint.UserFluids);

            bool measureModeIsUltrasoundAnalytics = EPrimaryResultId.Analytics == m_MeasurementAndFluidFacade.Measure.PrimaryMeasureResult.Value;

            foreach (var libraryFluid in preselectedFluids)
            {
                if (libraryFluid.Category == EMediumCategory.Known)
                {
                    // Known fluids survive only if the device reports a fluid with the same
                    // descriptor; user fluids skip this check.
                    if (m_DeviceFluids.DeviceFluids.All(f => f.Descriptor != libraryFluid.DescriptorAndHash.Descriptor))
                        continue;
                }

                // filter all which no match to current fluidtype mode
                if (filterGasFluid != libraryFluid.IsGas)
                    continue;

                // Hpi mode keeps only IsHpi fluids; every other mode drops both IsHpi and
                // IsHpiAllFluids fluids.
                if (filterHpiFluid)
                {
                    if (!libraryFluid.IsHpi)
                        continue;
                }
                else
                {
                    if (libraryFluid.IsHpi || libraryFluid.IsHpiAllFluids)
                        continue;
                }

                // filter fluid and user fluids with analytics thermal coeffs (e.g. Ultrasound - analytics) or user fluids with analytics results definition
                if (measureModeIsUltrasoundAnalytics)
                {
                    if (!libraryFluid.HasThermalCoeffs)
                        continue;
                }

                // In Analytics fluid type a fluid stays only if it maps to a logic user fluid with
                // at least one analytics result, so known fluids without such an entry drop out.
                if (filterFluidUserUnit)
                {
                    var descriptor = libraryFluid.DescriptorAndHash.Descriptor;
                    var hash = libraryFluid.DescriptorAndHash.Hash;
                    var logicUserFluid = GetLogicUserFluid(descriptor, hash);
                    if (logicUserFluid == null || !logicUserFluid.SourceUserFluid.Analytics.AvailiableResults.Any())
                        continue;
                }

                var fluid = new LogicSelectableFluid(libraryFluid, m_MeasurementAndFluidFacade, m_MeasurementPoint.FallbackValuesCalculation, m_MeasurementPoint.GlobalSettings.MeasureSettings.Measure);
                m_AvailableFluids.Add(fluid);
            }

            // Raised before the selection is re-matched; the branch below may raise it a second
            // time.
            SignalAvailableFluidsChanged();

            // The re-match below assigns the field directly rather than calling SelectFluid, so
            // the facade is not rewritten and no hooks are re-registered.
            if (m_SelectedFluid == null)
            {
                return;
            }

            if (m_SelectedFluid.Category == EMediumCategory.Other)
            {
                var matchedFluid = m_AvailableFluids.FirstOrDefault(f => f.Category == EMediumCategory.Other && f.OtherFluid.Id == m_SelectedFluid.OtherFluid.Id);
                if (matchedFluid != null)
                {
                    m_SelectedFluid = matchedFluid;
                }
                else
                {
                    // The selected definition was removed, so the selection is cleared and the
                    // method returns early, without refreshing analytic measures or raising
                    // SelectedFluidChanged.
                    m_SelectedFluid = null;
                    return;
                }
            }
            else
            {
                var matchedFluid = m_AvailableFluids.FirstOrDefault(f => f.DescriptorAndHash.IsEqual(m_SelectedFluid.DescriptorAndHash));
                // The selection did not pass the filters. In Hpi mode with a non-Hpi selection,
                // the first Hpi entry is selected through the setter, or null if none exists.
                // Otherwise the old selection is appended so it stays visible. For example,
                // switching to Gas with a liquid known fluid selected keeps that liquid in the Gas
                // list.
                if (matchedFluid == null)
                {
                    if (filterHpiFluid && !m_SelectedFluid.IsHpi)
                    {
                        SelectedFluid = m_AvailableFluids.FirstOrDefault(f => f.IsHpi);
                    }
                    else
                    {
                        m_AvailableFluids.Add(m_SelectedFluid);
                    }
                    SignalAvailableFluidsChanged();
                }
                else
                {
                    m_SelectedFluid = matchedFluid;
                }
            }
            UpdateAvailableAnalyticMeasures();
            SignalSelectedFluidChanged();
        }

        /// <summary>
        /// Unhooks the old fluid before storing the new one, so the hooks never follow two fluids.
        /// The descriptor, hash and property bits are written and analytic measures refreshed
        /// before the category-specific physical values.
        /// </summary>
        private void SelectFluid(ILogicSelectableFluid newSelectedFluid)
        {
            UnregisterSelectedFluidChanges(m_SelectedFluid);
            m_SelectedFluid = newSelectedFluid;
            SignalSelectedFluidChanged();
            if (m_SelectedFluid == null)
            {
                return;
            }
            m_FluidFacade.FluidDescriptor.Value = newSelectedFluid.DescriptorAndHash.Descriptor;
            m_FluidFacade.FluidHash.Value = newSelectedFluid.DescriptorAndHash.Hash;
            m_FluidFacade.PropertyBits.Value = LordeNo.MediaLibraries.Constants.Fluid.CreatePropertyBits(newSelectedFluid);
            UpdateAvailableAnalyticMeasures();

            switch (newSelectedFluid.Category)
            {
                // Reads from the m_UnknownFluid placeholder rather than from newSelectedFluid, so
                // it expects that placeholder to be set whenever an Unknown fluid is selected.
                case EMediumCategory.Unknown:
                    m_FluidFacade.Damping.Value = m_UnknownFluid.Damping;
                    m_FluidFacade.Density.Value = m_UnknownFluid.Density;
                    m_FluidFacade.GasCompressionFactor.Value = m_UnknownFluid.GasCompressionFactor;
                    m_FluidFacade.KinematicViscosity.Value = m_UnknownFluid.KinematicViscosity;
                    m_FluidFacade.SoundSpeedMax.Value = m_UnknownFluid.SoundSpeedMax;
                    m_FluidFacade.SoundSpeedMin.Value = m_UnknownFluid.SoundSpeedMin;
                    break;
                case EMediumCategory.Other:
                    var otherFluid = newSelectedFluid.OtherFluid;
                    m_FluidFacade.Damping.Value = otherFluid.Damping.ValueInDefaultUnit;
                    m_FluidFacade.Density.Value = otherFluid.Density.ValueInDefaultUnit;
                    m_FluidFacade.GasCompressionFactor.Value = otherFluid.GasCompressionFactor.ValueInDefaultUnit;
                    m_FluidFacade.KinematicViscosity.Value = otherFluid.Viscocity.ValueInDefaultUnit;
                    m_FluidFacade.SoundSpeedMax.Value = otherFluid.SoundSpeedMax.ValueInDefaultUnit;
                    m_FluidFacade.SoundSpeedMin.Value = otherFluid.SoundSpeedMin.ValueInDefaultUnit;
                    break;
                case EMediumCategory.Known:
                case EMediumCategory.User:
                    // Fallback values are applied only when present and when SoundSpeedMax is at
                    // least 1. For example, a result with SoundSpeedMax 0 leaves the facade's
                    // previous physical values in place.
                    var fallBackValues = m_SelectedFluid.CalculateFallbackValues();
                    if (fallBackValues != null && fallBackValues.SoundSpeedMax >= 1)
                    {
                        m_FluidFacade.Damping.Value = fallBackValues.Damping;
                        m_FluidFacade.Density.Value = fallBackValues.Density;
                        m_FluidFacade.GasCompressionFactor.Value = fallBackValues.GasCompressionFactor;
                        m_FluidFacade.KinematicViscosity.Value = fallBackValues.KinematicViscosity;
                        m_FluidFacade.SoundSpeedMax.Value = fallBackValues.SoundSpeedMax;
                        m_FluidFacade.SoundSpeedMin.Value = fallBackValues.SoundSpeedMin;
                    }
                    break;
            }
            // Hooks are attached last and only for the new fluid; Known and Unknown fluids get
            // none.
            RegisterSelectedFluidChanges(newSelectedFluid);
        }

        /// <summary>
        /// Only the Other and User categories have hooks; every other category, and null, is a
        /// no-op.
        /// </summary>
        private void RegisterSelectedFluidChanges(ILogicSelectableFluid selectableFluid)
        {
            if (selectableFluid == null)
                return;
            switch (selectableFluid.Category)
            {
                case EMediumCategory.Other:
                    RegisterOtherFluid(selectableFluid);
                    break;
                case EMediumCategory.User:
                    RegisterUserFluid(selectableFluid);
                    break;
            }
        }

        /// <summary>
        /// Mirror of RegisterSelectedFluidChanges, dispatched on the old fluid's category.
        /// </summary>
        private void UnregisterSelectedFluidChanges(ILogicSelectableFluid fluid)
        {
            if (fluid == null)
                return;
            switch (fluid.Category)
            {
                case EMediumCategory.Other:
                    UnregisterOtherFluid(fluid);
                    break;
                case EMediumCategory.User:
                    UnregisterUserFluid(fluid);
                    break;
            }
        }

        /// <summary>
        /// The cast requires the concrete OtherFluid class and throws InvalidCastException for any
        /// other implementation. Registering the measurement point ties the definition to this
        /// point until UnregisterOtherFluid runs.
        /// </summary>
        private void RegisterOtherFluid(ILogicSelectableFluid selectableFluid)
        {
            var otherFluid = selectableFluid.OtherFluid;
            otherFluid.Damping.ValueChanged += SelectedOtherFluidValueChanged;
            otherFluid.Density.ValueChanged += SelectedOtherFluidValueChanged;
            otherFluid.GasCompressionFactor.ValueChanged += SelectedOtherFluidValueChanged;
            otherFluid.Viscocity.ValueChanged += SelectedOtherFluidValueChanged;
            otherFluid.SoundSpeedMax.ValueChanged += SelectedOtherFluidValueChanged;
            otherFluid.SoundSpeedMin.ValueChanged += SelectedOtherFluidValueChanged;
            ((OtherFluid)otherFluid).RegisterMeasurementPoint(m_MeasurementPoint);
            SignalOtherFluidSelectedChanged();
        }

        /// <summary>
        /// Acts only on LogicSelectableFluid wrappers that carry a UserFluid; otherwise it returns
        /// silently and raises no event.
        /// </summary>
        private void RegisterUserFluid(ILogicSelectableFluid selectableFluid)
        {
            var logicSelectableFluid = selectableFluid as LogicSelectableFluid;
            if (logicSelectableFluid == null)
                return;
            var userFluid = logicSelectableFluid.UserFluid;
            if (userFluid == null)
                return;
            userFluid.RegisterMeasurementPoint(m_MeasurementPoint);
            SignalUserFluidSelectedChanged();
        }

        /// <summary>
        /// Detaches exactly the six handlers RegisterOtherFluid attached. Because both methods
        /// raise OtherFluidSelectedChanged, switching between two other fluids raises it twice.
        /// </summary>
        private void UnregisterOtherFluid(ILogicSelectableFluid fluid)
        {
            var oldSelectedOtherFluid = fluid.OtherFluid;
            if (oldSelectedOtherFluid == null)
                return;
            oldSelectedOtherFluid.Damping.ValueChanged -= SelectedOtherFluidValueChanged;
            oldSelectedOtherFluid.Density.ValueChanged -= SelectedOtherFluidValueChanged;
            oldSelectedOtherFluid.GasCompressionFactor.ValueChanged -= SelectedOtherFluidValueChanged;
            oldSelectedOtherFluid.Viscocity.ValueChanged -= SelectedOtherFluidValueChanged;
            oldSelectedOtherFluid.SoundSpeedMax.ValueChanged -= SelectedOtherFluidValueChanged;
            oldSelectedOtherFluid.SoundSpeedMin.ValueChanged -= SelectedOtherFluidValueChanged;
            ((OtherFluid)oldSelectedOtherFluid).UnregisterMeasurementPoint(m_MeasurementPoint);
            SignalOtherFluidSelectedChanged();
        }

        /// <summary>
        /// Applies the same wrapper and UserFluid checks as RegisterUserFluid, so only fluids
        /// registered there are unregistered.
        /// </summary>
        private void UnregisterUserFluid(ILogicSelectableFluid fluid)
        {
            var logicSelectableFluid = fluid as LogicSelectableFluid;
            if (logicSelectableFluid == null)
                return;
            var userFluid = logicSelectableFluid.UserFluid;
            if (userFluid == null)
                return;
            userFluid.UnregisterMeasurementPoint(m_MeasurementPoint);
            SignalUserFluidSelectedChanged();
        }

        /// <summary>
        /// Each signal helper copies the event delegate to a local first, so an unsubscribe between
        /// the null check and the call cannot leave a null delegate to invoke.
        /// </summary>
        private void SignalSelectedFluidChanged()
        {
            var handler = SelectedFluidChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void SignalAvailableFluidsChanged()
        {
            var handler = AvailableFluidsChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void SignalAvailableAnalyticMeasuresChanged()
        {
            var handler = AvailableAnalyticMeasuresChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void SignalOtherFluidSelectedChanged()
        {
            var handler = OtherFluidSelectedChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void SignalUserFluidSelectedChanged()
        {
            var handler = UserFluidSelectedChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Trace source used for the unexpected-state error in SelectedOtherFluidValueChanged.
        /// </summary>
        private static readonly Source s_Log = new Source("Logic.Fluid");
    }
}
