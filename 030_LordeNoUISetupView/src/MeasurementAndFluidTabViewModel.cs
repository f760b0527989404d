/*
 * Presents a transmitter's measurement and fluid settings as bindable view-model wrappers for a
 * setup tab. The constructor wraps each value exposed by the measurement-and-fluid logic object in
 * its own view model, builds a five-row working-point list, and then attaches handlers to change
 * events on the logic side. When the analytic measure result, its user or global unit, or the set
 * of available analytic measures changes, the handlers refresh the dependent unit lists and raise
 * property-change notifications for the visibility flags. They also rebuild the working-point
 * rows. UnsubscribeEvents must be called to detach those handlers and to pass the detachment on to
 * every child view model.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using LordeNo.UI.Common;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Logic.Setup.MeasurementTask;
using LordeNo.Localization.UI;
using LordeNo.Localization;
using LordeNo.Definitions;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// The class caches no analytic GPP: every visibility flag and the working-point result row are
    /// recomputed from SelectedFluid.AnalyticMeasureResult when they are read or rebuilt.
    /// </summary>
    public class MeasurementAndFluidTabViewModel : TransmitterUnitViewModelBase
    {
        #region fields

        /// <summary>
        /// Source of all wrapped values and publisher of most events attached in Subscribe. Through
        /// those handlers it holds a reference to this instance until Unsubscribe runs.
        /// </summary>
        private readonly ILogicMeasurementAndFluid m_MeasurementAndFluid;
        /// <summary>
        /// Created once and afterwards only cleared and refilled. FluidWorkingPointData therefore
        /// always returns the same instance, and bound views get Clear and Add notifications rather
        /// than a new collection.
        /// </summary>
        private readonly ObservableCollection<TransmitterValueGppViewModel> m_FluidWorkingPointData;
        /// <summary>
        /// Kept apart from the logic object because OnPrimaryMeasurementTaskTypeChanged reads its
        /// current Value again to refresh the primary result and fluid type choices.
        /// </summary>
        private readonly ITransmitterValue<EPrimaryMeasurementTaskType> m_MeasurementTaskType;
        /// <summary>
        /// Stored only so OnPrimaryMeasurementTaskTypeChanged can pass it back to FluidType when
        /// the task type changes.
        /// </summary>
        private readonly ILogicDeviceDescription m_DeviceDescription;

        #endregion

        #region public methods

        /// <summary>
        /// Order matters here. The logic object must be stored before
        /// InitializeOrUpdateWorkingPointData and GetAvailableAnalyticResultsList read it.
        /// Subscribe runs last, so no handler fires against a partly built instance.
        /// </summary>
        public MeasurementAndFluidTabViewModel(ILogicMeasurementAndFluid measurementAndFluid,
            IMeasurementTaskDefinitions measurementTaskDefinitions,
            string name, ILogicDefinitions definitions,
            ILogicDeviceDescription deviceDescription,
            ITransmitterValue<EPrimaryMeasurementTaskType> measurementTaskType)
            : base(measurementAndFluid)
        {
            this.Localization = new TransmitterLocalization();

            m_MeasurementAndFluid = measurementAndFluid;
            m_MeasurementTaskType = measurementTaskType;
            m_DeviceDescription = deviceDescription;
            this.Name = name;

            // Working point data
            m_FluidWorkingPointData = new ObservableCollection<TransmitterValueGppViewModel>();
            // Runs before any wrapper property is assigned. This works because the rows are built
            // only from m_MeasurementAndFluid and GetAnalyticsGpp.
            this.InitializeOrUpdateWorkingPointData();

            // Measure
            this.MeasuringPointName =
                new TransmitterValueStringViewModel(m_MeasurementAndFluid.Measure.MeasuringPointName);
            this.MeasuringPointId =
                new TransmitterValueStringViewModel(m_MeasurementAndFluid.Measure.MeasuringPointId);
            var primaryMeasureResult = m_MeasurementAndFluid.Measure.PrimaryMeasureResult;
            // The primary result choices depend on the task type captured at this point. Later
            // task-type changes reach this wrapper only through
            // OnPrimaryMeasurementTaskTypeChanged.
            this.PrimaryMeasureValue =
                new TransmitterValueMeasurementTaskTypeEnumViewModel<EPrimaryResultId>(primaryMeasureResult,
                    measurementTaskDefinitions, m_MeasurementTaskType.Value, deviceDescription, false);
            this.TransducerLocation =
                new TransmitterValueEnumViewModel<ETransducerLocation>(m_MeasurementAndFluid.TransducerLocation);
            this.HeatingCooling =
                new TransmitterValueEnumViewModel<EHeatingCoolingType>(m_MeasurementAndFluid.HeatingCoolingType);
            this.DampingTime = new TransmitterValueGppViewModel(m_MeasurementAndFluid.Measure.DampingTime);
            this.DampingProcErrorDelay =
                new TransmitterValueGppViewModel(m_MeasurementAndFluid.Measure.DampingProcErrorDelay);
            this.WaveInjectorType =
                new TransmitterValueEnumViewModel<EExtendedWaveInjectorType>(m_MeasurementAndFluid.WaveInjectorType);

            // Fluid
            ILogicSelectedFluid selectedFluid = m_MeasurementAndFluid.SelectedFluid;
            this.FluidType = new TransmitterValueFluidTypeViewModel(selectedFluid.FluidType, deviceDescription,
                measurementTaskType.Value);
            this.FluidSelectionMode =
                new TransmitterValueEnumViewModel<EFluidSelectionMode>(selectedFluid.FluidSelectionMode);
            this.FluidMedium = new TransmitterValueFluidEnumViewModel(selectedFluid, m_MeasurementAndFluid);
            var analyticMeasureResult = m_MeasurementAndFluid.SelectedFluid.AnalyticMeasureResult;
            // Built from the analytic measures the fluid currently offers.
            // OnAvailableAnalyticMeasuresChanged rebuilds the list when that set changes.
            IEnumerable<CommonValue> listAnalyticMeasures = GetAvailableAnalyticResultsList();
            this.AnalyticMeasure = new TransmitterValueEnumViewModel<EAnalyticResult>(analyticMeasureResult,
                listAnalyticMeasures);
            // Each of these four unit wrappers is tied to one GPP. Only the one matching the
            // current analytic GPP is shown, through its visibility flag.
            this.UnitConcentration = new TransmitterValueUnitEnumViewModel(selectedFluid.AnalyticsConcentrationUnit, GPP.Concentration);
            this.UnitFracMass = new TransmitterValueUnitEnumViewModel(selectedFluid.AnalyticsFractionMassUnit, GPP.FractionMass);
            this.UnitFracMol = new TransmitterValueUnitEnumViewModel(selectedFluid.AnalyticsFractionMolUnit, GPP.FractionMol);
            this.UnitFracVolume = new TransmitterValueUnitEnumViewModel(selectedFluid.AnalyticsFractionVolumeUnit, GPP.FractionVolume);
            // User and global units are offered as one-element lists that hold just the current
            // unit string, so the choice shows the logic value. UpdateUserUnit and
            // UpdateGlobalUnit replace these lists when that value changes.
            var listUserUnit = new List<string>{selectedFluid.AnalyticsUserUnit.Value};
            var listGlobalUnit = new List<string>{selectedFluid.AnalyticsGlobalUnit.Value};
            this.UnitUser = new TransmitterValueStringEnumViewModel(selectedFluid.AnalyticsUserUnit, listUserUnit, false);
            this.UnitGlobal = new TransmitterValueStringEnumViewModel(selectedFluid.AnalyticsGlobalUnit, listGlobalUnit, false);

            this.Subscribe();
        }

        public TransmitterValueMeasurementTaskTypeEnumViewModel<EPrimaryResultId> PrimaryMeasureValue { get; private set; }

        public TransmitterValueEnumViewModel<EExtendedWaveInjectorType> WaveInjectorType { get; private set; }

        public TransmitterValueEnumViewModel<ETransducerLocation> TransducerLocation { get; private set; }

        public TransmitterValueEnumViewModel<EHeatingCoolingType> HeatingCooling { get; private set; }
        public TransmitterValueStringViewModel MeasuringPointName { get; private set; }

        public TransmitterValueStringViewModel MeasuringPointId { get; private set; }

        public TransmitterValueGppViewModel DampingTime { get; private set; }

        public TransmitterValueGppViewModel DampingProcErrorDelay { get; private set; }

        public TransmitterValueFluidTypeViewModel FluidType { get; private set; }

        public TransmitterValueFluidEnumViewModel FluidMedium { get; private set; }

        public TransmitterValueEnumViewModel<EFluidSelectionMode> FluidSelectionMode { get; private set; }

        public TransmitterValueEnumViewModel<EAnalyticResult> AnalyticMeasure { get; private set; }

        public TransmitterValueUnitEnumViewModel UnitConcentration { get; private set; }

        public TransmitterValueUnitEnumViewModel UnitFracMass { get; private set; }

        public TransmitterValueUnitEnumViewModel UnitFracMol { get; private set; }

        public TransmitterValueUnitEnumViewModel UnitFracVolume { get; private set; }

        public TransmitterValueStringEnumViewModel UnitUser { get; private set; }

        public TransmitterValueStringEnumViewModel UnitGlobal { get; private set; }

        public TransmitterLocalization Localization { get; private set; }

        public string Name { get; private set; }

        public string MeasurementHeader
        {
            // Read through on every get. This class raises no change notification for it, so a
            // bound view sees a new name only when it reads the property again.
            get { return m_MeasurementAndFluid.Measure.LocalizedName; }
        }

        public ObservableCollection<TransmitterValueGppViewModel> FluidWorkingPointData
        {
            get { return m_FluidWorkingPointData; }
        }

        /// <summary>
        /// The five single-GPP flags compare against distinct values, so at most one of them is
        /// true. For example, GPP.FractionMol makes only IsFracMolUnitVisible true.
        /// </summary>
        public bool IsConcentrationUnitVisible
        {
            get { return this.GetAnalyticsGpp() == GPP.Concentration; }
        }

        public bool IsFracMassUnitVisible
        {
            get { return this.GetAnalyticsGpp() == GPP.FractionMass; }
        }

        public bool IsFracMolUnitVisible
        {
            get { return this.GetAnalyticsGpp() == GPP.FractionMol; }
        }

        public bool IsFracVolumeUnitVisible
        {
            get { return this.GetAnalyticsGpp() == GPP.FractionVolume; }
        }

        public bool IsUserUnitVisible
        {
            get { return this.GetAnalyticsGpp() == GPP.UserValue; }
        }

        public bool IsGlobalUnitVisible
        {
            get
            {
                var analyticsGpp = this.GetAnalyticsGpp();
                // True for every GPP other than Undef and the five with dedicated units, for
                // example GPP.Density or GPP.SoundSpeed. With GPP.Undef none of the six flags is
                // true, although the working-point result row then still binds to AnalyticsGlobal.
                return (analyticsGpp != GPP.Undef &&
                    analyticsGpp != GPP.Concentration &&
                    analyticsGpp != GPP.FractionMass &&
                    analyticsGpp != GPP.FractionMol &&
                    analyticsGpp != GPP.FractionVolume &&
                    analyticsGpp != GPP.UserValue);
            }
        }

        public override void UnsubscribeEvents()
        {
            // This instance's own handlers are detached first, so no rebuild of the working-point
            // rows can start while the children are being detached.
            this.Unsubscribe();

            // Only the current rows need detaching here, because
            // InitializeOrUpdateWorkingPointData detached the earlier rows when it replaced them.
            foreach (var value in m_FluidWorkingPointData)
            {
                value.UnsubscribeEvents();
            }

            this.PrimaryMeasureValue.UnsubscribeEvents();
            this.WaveInjectorType.UnsubscribeEvents();
            this.TransducerLocation.UnsubscribeEvents();
            this.HeatingCooling.UnsubscribeEvents();
            this.MeasuringPointName.UnsubscribeEvents();
            this.MeasuringPointId.UnsubscribeEvents();
            this.DampingTime.UnsubscribeEvents();
            this.DampingProcErrorDelay.UnsubscribeEvents();
            this.FluidType.UnsubscribeEvents();
            this.FluidSelectionMode.UnsubscribeEvents();
            this.FluidMedium.UnsubscribeEvents();
            this.AnalyticMeasure.UnsubscribeEvents();
            this.UnitConcentration.UnsubscribeEvents();
            this.UnitFracMass.UnsubscribeEvents();
            this.UnitFracMol.UnsubscribeEvents();
            this.UnitFracVolume.UnsubscribeEvents();
            this.UnitGlobal.UnsubscribeEvents();
            this.UnitUser.UnsubscribeEvents();
            // Base detachment runs last, after every wrapper built from the logic object has
            // released its events.
            base.UnsubscribeEvents();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Produces one display entry per available analytic measure, in source order, pairing a
        /// label with its EAnalyticResult value. Results whose GPP is UserValue use the measure's
        /// unlocalized name as the label. All other results look up their enum member name in the
        /// TransmitterAnalyticResult localization category. An empty source yields an empty list.
        /// </summary>
        private IEnumerable<CommonValue> GetAvailableAnalyticResultsList()
        {
            IEnumerable<ILogicAnalyticMeasure> logicAnalyticMeasures = m_MeasurementAndFluid.SelectedFluid.AvailableAnalyticMeasures;
            var analyticList = new List<CommonValue>();
            foreach (ILogicAnalyticMeasure measure in logicAnalyticMeasures)
            {
                EAnalyticResult analyticResult = measure.Result;
                string value;
                if (GPP.UserValue == Definitions.Units.GetAnalyticsGPP(analyticResult)) {
                    value = measure.UnlocalizedName;
                }
                else {
                    string name = System.Enum.GetName(typeof(EAnalyticResult), analyticResult);
                    value = Localizator.GetText(ECategory.TransmitterAnalyticResult, name);
                }
                analyticList.Add(new CommonValue(value, analyticResult));
            }
            return analyticList;
        }

        /// <summary>
        /// Maps the fluid's current analytic result to its GPP on every call. All visibility flags
        /// and the working-point result row go through here, so each matches the logic value at the
        /// moment it is evaluated.
        /// </summary>
        private GPP GetAnalyticsGpp()
        {
            var analyticResult = m_MeasurementAndFluid.SelectedFluid.AnalyticMeasureResult.Value;
            GPP analyticsGPP = Definitions.Units.GetAnalyticsGPP(analyticResult);
            return analyticsGPP;
        }

        private void Subscribe()
        {
            // Removing the handlers first means that calling Subscribe again leaves each handler
            // attached once rather than twice.
            this.Unsubscribe();
            // primary measurement task
            m_MeasurementTaskType.ValueChanged += this.OnPrimaryMeasurementTaskTypeChanged;
            // measurements
            m_MeasurementAndFluid.SelectedFluid.AvailableAnalyticMeasuresChanged += this.OnAvailableAnalyticMeasuresChanged;
            m_MeasurementAndFluid.SelectedFluid.AnalyticMeasureResult.ValueChanged += this.OnAnalyticsMeasureChanged;
            m_MeasurementAndFluid.SelectedFluid.AnalyticsGlobalUnit.ValueChanged += this.OnAnalyticsGlobalUnitChanged;
            m_MeasurementAndFluid.SelectedFluid.AnalyticsUserUnit.ValueChanged += this.OnAnalyticsUserUnitChanged;
            // transducer location
            m_MeasurementAndFluid.TransducerLocation.ValueChanged += this.OnTransducerLocationChanged;
        }

        /// <summary>
        /// Detaches in the reverse order of Subscribe. Removing a handler that was never attached
        /// has no effect, which is what lets Subscribe call this method first.
        /// </summary>
        private void Unsubscribe()
        {
            // transducer location
            m_MeasurementAndFluid.TransducerLocation.ValueChanged -= this.OnTransducerLocationChanged;
            // measurements
            m_MeasurementAndFluid.SelectedFluid.AnalyticsUserUnit.ValueChanged -= this.OnAnalyticsUserUnitChanged;
            m_MeasurementAndFluid.SelectedFluid.AnalyticsGlobalUnit.ValueChanged -= this.OnAnalyticsGlobalUnitChanged;
            m_MeasurementAndFluid.SelectedFluid.AnalyticMeasureResult.ValueChanged -= this.OnAnalyticsMeasureChanged;
            m_MeasurementAndFluid.SelectedFluid.AvailableAnalyticMeasuresChanged -= this.OnAvailableAnalyticMeasuresChanged;
            // primary measurement task
            m_MeasurementTaskType.ValueChanged -= this.OnPrimaryMeasurementTaskTypeChanged;
        }

        /// <summary>
        /// Rebuilds the five rows in place: temperature, pressure, auxiliary temperature, auxiliary
        /// pressure, and then one analytic result row chosen by the current GPP. The first four
        /// rows share the primary result id and transducer location values and differ only in the
        /// final flag, which is true for the two auxiliary rows.
        /// </summary>
        private void InitializeOrUpdateWorkingPointData()
        {
            // Old rows are detached before Clear so the discarded view models stop reacting to
            // logic events.
            foreach (var value in m_FluidWorkingPointData)
            {
                value.UnsubscribeEvents();
            }
            m_FluidWorkingPointData.Clear();

            ITransmitterValue<EPrimaryResultId> resultId = m_MeasurementAndFluid.Measure.PrimaryMeasureResult;
            ITransmitterValue<ETransducerLocation> transducerLocation =
                m_MeasurementAndFluid.TransducerLocation;

            var fluidWorkingPointTemperature =
                new TransmitterValueWorkingPointViewModel(m_MeasurementAndFluid.WorkingPoint.Temperature, resultId, transducerLocation, false);
            var fluidWorkingPointPressure =
                new TransmitterValueWorkingPointViewModel(m_MeasurementAndFluid.WorkingPoint.Pressure, resultId, transducerLocation, false);
            var fluidWorkingPointTemperatureAux =
                new TransmitterValueWorkingPointViewModel(m_MeasurementAndFluid.WorkingPoint.TemperatureAux, resultId, transducerLocation, true);
            var fluidWorkingPointPressureAux =
                new TransmitterValueWorkingPointViewModel(m_MeasurementAndFluid.WorkingPoint.PressureAux, resultId, transducerLocation, true);

            // AnalyticsGlobal is the fallback. It is used when the analytic GPP is Undefined or
            // matches no case below. In those cases the fifth row still exists and is bound to the
            // global analytic value.
            TransmitterValueGppViewModel fluidWorkingPointResult = null;
            switch(this.GetAnalyticsGpp())
            {
                case GPP.Concentration:
                    fluidWorkingPointResult =
                        new TransmitterValueGppViewModel(m_MeasurementAndFluid.WorkingPoint.AnalyticsConcentration);
                    break;
                case GPP.FractionMass:
                    fluidWorkingPointResult =
                        new TransmitterValueGppViewModel(m_MeasurementAndFluid.WorkingPoint.AnalyticsFractionMass);
                    break;
                case GPP.FractionMol:
                    fluidWorkingPointResult =
                        new TransmitterValueGppViewModel(m_MeasurementAndFluid.WorkingPoint.AnalyticsFractionMol);
                    break;
                case GPP.FractionVolume:
                    fluidWorkingPointResult =
                        new TransmitterValueGppViewModel(m_MeasurementAndFluid.WorkingPoint.AnalyticsFractionVolume);
                    break;
                case GPP.Density:
                    // GPP.Density covers more than one analytic result. When the selected result
                    // is exactly EAnalyticResult.Density the row binds AnalyticsDensity; any other
                    // result that maps to GPP.Density binds AnalyticsNormDensity.
                    fluidWorkingPointResult = EAnalyticResult.Density == m_MeasurementAndFluid.SelectedFluid.AnalyticMeasureResult.Value
                        ? new TransmitterValueGppViewModel(m_MeasurementAndFluid.WorkingPoint.AnalyticsDensity)
                        : new TransmitterValueGppViewModel(m_MeasurementAndFluid.WorkingPoint.AnalyticsNormDensity);
                    break;
                case GPP.SoundSpeed:
                    fluidWorkingPointResult =
                        new TransmitterValueGppViewModel(m_MeasurementAndFluid.WorkingPoint.AnalyticsSoundSpeed);
                    break;
                case GPP.UserValue:
                    fluidWorkingPointResult =
                        new TransmitterValueGppViewModel(m_MeasurementAndFluid.WorkingPoint.AnalyticsUser);
                    break;
                default:
                    // unknown GPP
                    fluidWorkingPointResult =
                        new TransmitterValueGppViewModel(m_MeasurementAndFluid.WorkingPoint.AnalyticsGlobal);
                    break;
            }
            // Rows are added in a fixed order, so the analytic result row is the fifth entry, at
            // index 4.
            m_FluidWorkingPointData.Add(fluidWorkingPointTemperature);
            m_FluidWorkingPointData.Add(fluidWorkingPointPressure);
            m_FluidWorkingPointData.Add(fluidWorkingPointTemperatureAux);
            m_FluidWorkingPointData.Add(fluidWorkingPointPressureAux);
            m_FluidWorkingPointData.Add(fluidWorkingPointResult);
        }
        
        private void OnPrimaryMeasurementTaskTypeChanged(object sender, System.EventArgs e)
        {
            // Reads the task type from the stored value rather than from the sender. It then
            // refreshes the two wrappers that were built with the task type during construction.
            this.PrimaryMeasureValue.UpdateResultIdValuesDependsOnPrimaryMeasurementTaskType(m_MeasurementTaskType.Value);
            this.FluidType.UpdateFluidType(m_DeviceDescription, m_MeasurementTaskType.Value);
        }

        private void OnAvailableAnalyticMeasuresChanged(object sender, System.EventArgs args)
        {
            IEnumerable<CommonValue> analyticList = GetAvailableAnalyticResultsList();
            // The wrapper instance is kept and only its source list is replaced. The property
            // notification prompts bound views to read it again.
            this.AnalyticMeasure.UpdateSourceValues(analyticList);
            OnPropertyChanged(() => this.AnalyticMeasure);
        }

        private void OnAnalyticsMeasureChanged(object sender, System.EventArgs e)
        {
            // A change of analytic result can change the GPP, so all six visibility flags and the
            // four GPP-specific unit wrappers are announced again. For example, switching from a
            // concentration result to a fraction-by-mass result turns IsConcentrationUnitVisible
            // false and IsFracMassUnitVisible true.
            OnPropertyChanged(() => this.IsConcentrationUnitVisible);
            OnPropertyChanged(() => this.IsFracMassUnitVisible);
            OnPropertyChanged(() => this.IsFracMolUnitVisible);
            OnPropertyChanged(() => this.IsFracVolumeUnitVisible);
            OnPropertyChanged(() => this.IsUserUnitVisible);
            OnPropertyChanged(() => this.IsGlobalUnitVisible);
            OnPropertyChanged(() => this.UnitConcentration);
            OnPropertyChanged(() => this.UnitFracMass);
            OnPropertyChanged(() => this.UnitFracMol);
            OnPropertyChanged(() => this.UnitFracVolume);
            this.UpdateUserUnit();
            this.UpdateGlobalUnit();
            // Rebuilt last, so the result row is chosen from the new GPP after the unit lists are
            // up to date.
            this.InitializeOrUpdateWorkingPointData();
        }

        private void OnAnalyticsUserUnitChanged(object sender, System.EventArgs e)
        {
            this.UpdateUserUnit();
            // The rows are rebuilt as well as the unit list, so the working-point result row is
            // recreated after the unit changes.
            this.InitializeOrUpdateWorkingPointData();
        }

        private void OnAnalyticsGlobalUnitChanged(object sender, System.EventArgs e)
        {
            this.UpdateGlobalUnit();
            this.InitializeOrUpdateWorkingPointData();
        }

        /// <summary>
        /// Replaces the one-element choice list with the current user unit string and announces
        /// UnitUser again. UpdateGlobalUnit does the same for the global unit.
        /// </summary>
        private void UpdateUserUnit()
        {
            var listUserUnit = new List<string>{m_MeasurementAndFluid.SelectedFluid.AnalyticsUserUnit.Value};
            this.UnitUser.UpdateStringList(listUserUnit);
            OnPropertyChanged(() => this.UnitUser);
        }
        private void UpdateGlobalUnit()
        {
            var listGlobalUnit = new List<string>{m_MeasurementAndFluid.SelectedFluid.AnalyticsGlobalUnit.Value};
            this.UnitGlobal.UpdateStringList(listGlobalUnit);
            OnPropertyChanged(() => this.UnitGlobal);
        }

        private void OnTransducerLocationChanged(object sender, System.EventArgs e)
        {
            // Only a sender of the transducer-location value type produces a message. Any other
            // sender, including null, returns without showing anything.
            var transValue = sender as ITransmitterValue<ETransducerLocation>;
            if (transValue == null)
            {
                return;
            }

            // Supply selects the supply text, and every other location value gets the return text.
            string message = ETransducerLocation.Supply == transValue.Value
                ? LordeNo.Localization.UI.UI.SetupViewChangeTransducerLocationMessageSupply
                : LordeNo.Localization.UI.UI.SetupViewChangeTransducerLocationMessageReturn;
            // The message is informational only: its result is not read and no value is changed.
            // The working-point rows already hold the transducer location value, and they are not
            // rebuilt here.
            MessageBoxHelper.ShowMessageBox(message, LordeNo.Localization.UI.UI.SetupViewChangeTransducerLocationCaption,
                MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxStyle.CommonMessageBoxStyle, MessageBoxResult.None);
        }

        #endregion
    }
}
