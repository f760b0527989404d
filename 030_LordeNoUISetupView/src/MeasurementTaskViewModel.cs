/*
 * Presents one measurement task of a transmitter setup for editing. It wraps the task's logic
 * object in tab view models, table rows, measurement-type selectors and unit selectors. The
 * constructor builds everything from the logic task and then subscribes to its events. Those
 * events rebuild the row collections, refresh the unit choices and raise the property
 * notifications that enable or disable commands. Add and remove commands forward to the logic task
 * and show an error box when it reports failure. UnsubscribeEvents must be called to detach this
 * object and every child view model from the logic objects.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.Localization.UI;
using LordeNo.UI.Common;
using LocalizedUI = LordeNo.Localization.UI.UI;

namespace LordeNo.UI.SetupView
{
    public class MeasurementTaskViewModel : ViewModelBase
    {
        #region Private fields

        /// <summary>
        /// Shared setup logic; supplies the read-only flag, definitions, process inputs and the
        /// names of inactive calculation channels.
        /// </summary>
        private readonly ILogicSetup m_Setup;
        /// <summary>
        /// The logic task this view model edits; all add/remove operations and all event
        /// subscriptions go through it.
        /// </summary>
        private readonly ILogicMeasurementTask m_MeasurementTask;

        /// <summary>
        /// One tab per measurement point, built once in the constructor; unlike the row collection
        /// below, it is not rebuilt when the task changes.
        /// </summary>
        private readonly List<MeasurementPointTabViewModel> m_MeasurementPointsList;
        private readonly List<CalculationChannelTabViewModel> m_CalculationChannelsList;

        /// <summary>
        /// Table rows for the points, cleared and rebuilt by UpdateMeasurementPointsData; each row
        /// carries a zero-based Index that the remove command matches against the selected index.
        /// </summary>
        private readonly ObservableCollection<MeasurementPointData> m_MeasurementPointsData;
        private readonly ObservableCollection<CalculationChannelData> m_CalculationChannelsData;

        /// <summary>
        /// Choices for the add-calculation-channel selector, refilled from the setup's inactive
        /// channel names by InitializeUnusedCalculationChannels.
        /// </summary>
        private readonly ObservableCollection<CommonValue> m_AllFreeCalculationChannels;

        private CommonValue m_SelectedCalculationChannelToAdd;

        /// <summary>
        /// Selection indices use -1 for "nothing selected"; the remove commands and their
        /// CanExecute checks treat any negative value as no selection.
        /// </summary>
        private int m_SelectedMeasurementPointIndex;
        private int m_SelectedCalculationChannelIndex;

        #endregion

        #region Construction and Destruction

        public MeasurementTaskViewModel(ILogicSetup setup, ILogicMeasurementTask measurementTask)
            : base("")
        {
            m_Setup = setup;
            m_MeasurementTask = measurementTask;
            // The logic index is zero-based and the displayed number is one-based, so a task with
            // Index 0 is shown with the number 1 in Name.
            Index = measurementTask.Index + 1;
            Localization = new TransmitterLocalization();
            Name = string.Format("{0} {1}", Localizator.GetText(ECategory.UI, "SetupViewTreeViewMeasurementTask"), Index);

            m_MeasurementPointsList = new List<MeasurementPointTabViewModel>();
            m_CalculationChannelsList = new List<CalculationChannelTabViewModel>();

            m_MeasurementPointsData = new ObservableCollection<MeasurementPointData>();

            // Start with no row selected so both remove commands begin disabled.
            m_SelectedMeasurementPointIndex = -1;
            m_SelectedCalculationChannelIndex = -1;

            var deviceDescription = m_Setup.GlobalSettings.DeviceDescription;

            var readOnly = m_Setup.IsReadOnly;
            var definitions = m_Setup.LogicDefinitions;
            var processInputs = m_Setup.ProcessInputs;

            var measurePointCounter = 0;

            // The collection must exist before InitializeUnusedCalculationChannels runs, because
            // that method clears it and fills it again.
            m_AllFreeCalculationChannels = new ObservableCollection<CommonValue>();
            InitializeUnusedCalculationChannels();

            foreach (var logicMeasurementPoint in m_MeasurementTask.MeasurementPoints)
            {
                // The counter gives each row its position as Index (0, 1, 2 …), the same numbering
                // UpdateMeasurementPointsData uses later, so selection indices stay consistent
                // across rebuilds.
                var measurementPointData = MeasurementPointData.Create(logicMeasurementPoint, measurePointCounter);
                m_MeasurementPointsData.Add(measurementPointData);
                measurePointCounter++;

                MeasurementPointTabViewModel measurementPointTab;

                // Any point whose type is not Refractometer is cast to the ultrasonic interface;
                // the cast throws if such a point does not implement it. Only the ultrasonic tab
                // receives the read-only flag.
                if (logicMeasurementPoint.Type != EPhysicalChannelType.Refractometer)
                {
                    measurementPointTab = new UltrasonicMeasurementPointTabViewModel(
                        setup,
                        measurementTask,
                        (ILogicUltraSonicMeasurementPoint)logicMeasurementPoint,
                        definitions,
                        processInputs,
                        deviceDescription,
                        readOnly);
                }
                else
                {
                    measurementPointTab = new RefractometerMeasurementPointTabViewModel(
                        setup,
                        measurementTask,
                        (ILogicRefractometerMeasurementPoint) logicMeasurementPoint,
                        definitions,
                        processInputs,
                        deviceDescription);
                }

                m_MeasurementPointsList.Add(measurementPointTab);
            }

            var realPhysicalChannelsCount = m_Setup.RealPhysicalChannelsCount;
            // Each calculation tab receives every physical channel used by every point of the
            // task. The list is built fresh per channel, and AddRange keeps duplicates when two
            // points report the same channel.
            foreach (var logicCalculationChannel in m_MeasurementTask.CalculationChannels)
            {
                var measurementPointsNames = new List<string>();
                foreach (var measurementPoint in m_MeasurementTask.MeasurementPoints)
                {
                    measurementPointsNames.AddRange(measurementPoint.UsedPhysicalChannels);
                }

                var calculationChannelAlarms = logicCalculationChannel.Alarms;

                var calculationTab = new CalculationChannelTabViewModel(m_MeasurementTask,
                    logicCalculationChannel,
                    measurementPointsNames,
                    realPhysicalChannelsCount,
                    processInputs,
                    calculationChannelAlarms,
                    deviceDescription);

                m_CalculationChannelsList.Add(calculationTab);
            }

            // Created only after the tabs exist, then filled through the same method that event
            // handlers call later, so the initial rows and the rebuilt rows are numbered the same
            // way.
            m_CalculationChannelsData = new ObservableCollection<CalculationChannelData>();
            UpdateCalculationChannelsData();

            var primaryMeasurementTaskType = measurementTask.PrimaryMeasurementTaskType;
            var secondaryMeasurementTaskType = measurementTask.SecondaryMeasurementTaskType;

            PrimaryMeasurementTaskType = new TransmitterValueMeasurementTaskTypeEnumViewModel<EPrimaryMeasurementTaskType>(primaryMeasurementTaskType,
                measurementTask.MeasurementTaskDefinitions, deviceDescription);

            // The secondary selector is given the current primary type so its offered result ids
            // match it; ApplyPrimaryMeasurementTaskTypeChanges updates them when the primary type
            // changes.
            SecondaryMeasurementTaskType = new TransmitterValueMeasurementTaskTypeEnumViewModel<EPrimaryResultId>(secondaryMeasurementTaskType,
                measurementTask.MeasurementTaskDefinitions, primaryMeasurementTaskType.Value, deviceDescription, true);

            var soundSpeedUnit = measurementTask.SoundSpeedUnit;
            var flowVelocityUnit = measurementTask.FlowVelocityUnit;

            var volumeFlowUnit = measurementTask.VolumeFlowUnit;
            var volumeFlowTotalUnit = measurementTask.VolumeFlowTotalUnit;

            var massFlowUnit = measurementTask.MassFlowUnit;
            var massFlowTotalUnit = measurementTask.MassFlowTotalUnit;

            var heatFlowUnit = measurementTask.HeatFlowUnit;
            var heatFlowTotalUnit = measurementTask.HeatFlowTotalUnit;

            // Each rate unit selector lists the units for its result id. Each total-unit selector
            // is built after its rate selector because its choices are derived from the rate
            // selector's current Value; swapping the order would read an unassigned property.
            SoundspeedUnit = new TransmitterValueEnumViewModel<uint>(soundSpeedUnit, TransmitterHelper.GetTransmitterUnits(EPrimaryResultId.SoundSpeed));
            FlowVelocityUnit = new TransmitterValueEnumViewModel<uint>(flowVelocityUnit, TransmitterHelper.GetTransmitterUnits(EPrimaryResultId.FlowVelocity));
            VolumeFlowUnit = new TransmitterValueEnumViewModel<uint>(volumeFlowUnit, TransmitterHelper.GetTransmitterUnits(EPrimaryResultId.VolumeFlow));
            VolumeFlowTotalUnit = new TransmitterValueEnumViewModel<uint>(volumeFlowTotalUnit, TransmitterHelper.GetTransmitterTotalUnits(EPrimaryResultId.VolumeFlow, VolumeFlowUnit.Value));
            MassFlowUnit = new TransmitterValueEnumViewModel<uint>(massFlowUnit, TransmitterHelper.GetTransmitterUnits(EPrimaryResultId.MassFlow));
            MassFlowTotalUnit = new TransmitterValueEnumViewModel<uint>(massFlowTotalUnit, TransmitterHelper.GetTransmitterTotalUnits(EPrimaryResultId.MassFlow, MassFlowUnit.Value));
            HeatFlowUnit = new TransmitterValueEnumViewModel<uint>(heatFlowUnit, TransmitterHelper.GetTransmitterUnits(EPrimaryResultId.ThermalFlow));
            HeatFlowTotalUnit = new TransmitterValueEnumViewModel<uint>(heatFlowTotalUnit, TransmitterHelper.GetTransmitterTotalUnits(EPrimaryResultId.ThermalFlow, HeatFlowUnit.Value));

            // Each command's CanExecute is the matching Is…Supported property, so it respects the
            // read-only flag, the individual-task rule and the current selection or availability.
            AddMeasurementPointCommand = new RelayCommand(OnAddMeasurementPointCommandExecuted,
                () => IsAddNewMeasurementPointSupported, Logic.ApplicationReportManager);

            RemoveMeasurementPointCommand = new RelayCommand(OnRemoveMeasurementPointCommandExecuted,
                () => IsRemoveMeasurementPointSupported, Logic.ApplicationReportManager);

            AddCalculationChannelCommand = new RelayCommand(OnAddCalculationChannelCommandExecuted,
                () => IsAddNewCalculationChannelSupported, Logic.ApplicationReportManager);

            RemoveCalculationChannelCommand = new RelayCommand(OnRemoveCalculationChannelCommandExecuted,
                () => IsRemoveCalculationChannelSupported, Logic.ApplicationReportManager);

            // Subscribing last matters: the handlers use the unit and type view models assigned
            // above, and an event raised earlier would find them null.
            Subscribe();
        }

        #endregion

        #region Public properties

        public TransmitterLocalization Localization { get; private set; }
        public string Name { get; private set; }
        public int Index { get; private set; }

        public ICommand AddMeasurementPointCommand { get; private set; }
        public ICommand RemoveMeasurementPointCommand { get; private set; }

        public ICommand AddCalculationChannelCommand { get; private set; }
        public ICommand RemoveCalculationChannelCommand { get; private set; }

        public TransmitterValueMeasurementTaskTypeEnumViewModel<EPrimaryMeasurementTaskType> PrimaryMeasurementTaskType { get; private set; }
        public TransmitterValueMeasurementTaskTypeEnumViewModel<EPrimaryResultId> SecondaryMeasurementTaskType { get; private set; }

        public TransmitterValueEnumViewModel<uint> SoundspeedUnit { get; private set; }
        public TransmitterValueEnumViewModel<uint> FlowVelocityUnit { get; private set; }
        public TransmitterValueEnumViewModel<uint> VolumeFlowUnit { get; private set; }
        public TransmitterValueEnumViewModel<uint> VolumeFlowTotalUnit { get; private set; }
        public TransmitterValueEnumViewModel<uint> MassFlowUnit { get; private set; }
        public TransmitterValueEnumViewModel<uint> MassFlowTotalUnit { get; private set; }
        public TransmitterValueEnumViewModel<uint> HeatFlowUnit { get; private set; }
        public TransmitterValueEnumViewModel<uint> HeatFlowTotalUnit { get; private set; }

        #region  Unit visibilities

        /// <summary>
        /// These visibility flags show the unit selector that belongs to the secondary result. They
        /// return false until the secondary selector exists, and OnMeasureChanged raises
        /// notifications for all of them.
        /// </summary>
        public bool IsSoundspeedUnitVisible
        {
            get
            {
                if (SecondaryMeasurementTaskType == null)
                {
                    return false;
                }

                var resultId = SecondaryMeasurementTaskType.Value;
                // Both SoundSpeed and MaterialSoundSpeed share the sound speed unit selector.
                var isVisible = EPrimaryResultId.SoundSpeed == resultId || EPrimaryResultId.MaterialSoundSpeed == resultId;
                return isVisible;
            }
        }

        public bool IsFlowVelocityUnitVisible
        {
            get
            {
                if (SecondaryMeasurementTaskType == null)
                {
                    return false;
                }

                return EPrimaryResultId.FlowVelocity == SecondaryMeasurementTaskType.Value;
            }
        }

        public bool IsVolumeFlowUnitVisible
        {
            get
            {
                if (SecondaryMeasurementTaskType == null)
                {
                    return false;
                }

                // NormVolumeFlow reuses the volume flow selectors, matching the shared case in
                // OnMeasureChanged.
                return EPrimaryResultId.VolumeFlow == SecondaryMeasurementTaskType.Value || EPrimaryResultId.NormVolumeFlow == SecondaryMeasurementTaskType.Value;
            }
        }

        public bool IsMassFlowUnitVisible
        {
            get
            {
                if (SecondaryMeasurementTaskType == null)
                {
                    return false;
                }

                return EPrimaryResultId.MassFlow == SecondaryMeasurementTaskType.Value;
            }
        }

        public bool IsHeatFlowUnitVisible
        {
            get
            {
                if (SecondaryMeasurementTaskType == null)
                {
                    return false;
                }

                return EPrimaryResultId.ThermalFlow == SecondaryMeasurementTaskType.Value;
            }
        }

        #endregion

        public ILogicMeasurementTask MeasurementTask
        {
            get { return m_MeasurementTask; }
        }

        public ObservableCollection<MeasurementPointData> MeasurementPointsData
        {
            get { return m_MeasurementPointsData; }
        }

        public ObservableCollection<CalculationChannelData> CalculationChannelsData
        {
            get { return m_CalculationChannelsData; }
        }

        public IEnumerable<MeasurementPointTabViewModel> MeasurementPointsList
        {
            get { return m_MeasurementPointsList; }
        }

        public IEnumerable<CalculationChannelTabViewModel> CalculationChannelsList
        {
            get { return m_CalculationChannelsList; }
        }

        public ObservableCollection<CommonValue> AllFreeCalculationChannels
        {
            get { return m_AllFreeCalculationChannels; }
        }

        public CommonValue SelectedCalculationChannelToAdd
        {
            get
            {
                return m_SelectedCalculationChannelToAdd;
            }

            // Null is ignored, so a selector that clears its selection keeps the previous choice.
            // Setting the same instance again raises no notification.
            set
            {
                if (value == null)
                {
                    return;
                }

                if (ReferenceEquals(value, m_SelectedCalculationChannelToAdd))
                {
                    return;
                }

                m_SelectedCalculationChannelToAdd = value;
                OnPropertyChanged(() => SelectedCalculationChannelToAdd);
            }
        }

        public int SelectedMeasurementPointIndex
        {
            get
            {
                return m_SelectedMeasurementPointIndex;
            }

            // The setter stores any value without an equality check. It notifies only
            // IsRemoveMeasurementPointSupported, which lets the view re-evaluate whether removal
            // is possible; the index itself is not re-announced.
            set
            {
                m_SelectedMeasurementPointIndex = value;
                OnPropertyChanged(() => IsRemoveMeasurementPointSupported);
            }
        }

        public int SelectedCalculationChannelIndex
        {
            get
            {
                return m_SelectedCalculationChannelIndex;
            }

            // Same pattern as SelectedMeasurementPointIndex: only the removal flag is
            // re-announced.
            set
            {
                m_SelectedCalculationChannelIndex = value;
                OnPropertyChanged(() => IsRemoveCalculationChannelSupported);
            }
        }

        public bool IsMeasurementTaskIsIndividual
        {
            get
            {
                // Reads the primary type from the logic task, not from the selector view model, so
                // it reflects the task's actual configuration.
                var primaryTask = m_MeasurementTask.PrimaryMeasurementTaskType.Value;
                return primaryTask == EPrimaryMeasurementTaskType.PrimaryTypeIndividual;
            }
        }

        /// <summary>
        /// Adding requires three things: a writable setup, an individual primary task type, and at
        /// least one unused sensor reported by the task.
        /// </summary>
        public bool IsAddNewMeasurementPointSupported
        {
            get
            {
                if (m_Setup.IsReadOnly)
                {
                    return false;
                }

                if (!IsMeasurementTaskIsIndividual)
                {
                    return false;
                }

                return m_MeasurementTask.UnusedSensorsCount != 0;
            }
        }

        /// <summary>
        /// Removal needs a writable setup, an individual task and a selected row (index 0 or
        /// higher).
        /// </summary>
        public bool IsRemoveMeasurementPointSupported
        {
            get
            {
                if (m_Setup.IsReadOnly)
                {
                    return false;
                }

                if (!IsMeasurementTaskIsIndividual)
                {
                    return false;
                }

                return m_SelectedMeasurementPointIndex >= 0;
            }
        }

        public bool IsAddNewCalculationChannelSupported
        {
            get
            {
                if (m_Setup.IsReadOnly)
                {
                    return false;
                }

                if (!IsMeasurementTaskIsIndividual)
                {
                    return false;
                }

                // Checks the setup's inactive names directly rather than the cached selector list,
                // so it reflects the setup at the moment the command re-queries.
                return m_Setup.AllInactiveCalculationChannelsNames.Any();
            }
        }

        public bool IsRemoveCalculationChannelSupported
        {
            get
            {
                if (m_Setup.IsReadOnly)
                {
                    return false;
                }

                if (!IsMeasurementTaskIsIndividual)
                {
                    return false;
                }

                return m_SelectedCalculationChannelIndex >= 0;
            }
        }

        public string CannotChangeNumberOfMeasuringPointsToolTip
        {
            // Both tooltips fill a localized template with the names of the current primary and
            // secondary task types through GetCannotChangeMeasurementTaskConfigurationToolTip.
            get { return GetCannotChangeMeasurementTaskConfigurationToolTip(LocalizedUI.SetupViewCannotChangeNumberOfMeasuringPointsToolTip); }
        }

        public string CannotChangeNumberOfCalculationChannelsToolTip
        {
            get { return GetCannotChangeMeasurementTaskConfigurationToolTip(LocalizedUI.SetupViewCannotChangeNumberOfCalculationChannelsToolTip); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Rebuilds only the measurement point rows, and only when the logic task reports changes;
        /// calculation channel rows and tabs are left as they are.
        /// </summary>
        public void Update()
        {
            if (!m_MeasurementTask.IsChanged)
            {
                return;
            }

            UpdateMeasurementPointsData();
        }

        /// <summary>
        /// Detaches this object's own handlers first and then those of every child view model;
        /// without it the logic objects keep references to these handlers.
        /// </summary>
        public void UnsubscribeEvents()
        {
            Unsubscribe();

            foreach (var measurementPoint in m_MeasurementPointsList)
            {
                measurementPoint.UnsubscribeEvents();
            }

            foreach (var calculationChannelTab in m_CalculationChannelsList)
            {
                calculationChannelTab.UnsubscribeEvents();
            }

            PrimaryMeasurementTaskType.UnsubscribeEvents();
            SecondaryMeasurementTaskType.UnsubscribeEvents();

            SoundspeedUnit.UnsubscribeEvents();
            FlowVelocityUnit.UnsubscribeEvents();
            VolumeFlowUnit.UnsubscribeEvents();
            VolumeFlowTotalUnit.UnsubscribeEvents();
            MassFlowUnit.UnsubscribeEvents();
            MassFlowTotalUnit.UnsubscribeEvents();
            HeatFlowUnit.UnsubscribeEvents();
            HeatFlowTotalUnit.UnsubscribeEvents();
        }
        #endregion

        #region Commands

        private void OnAddMeasurementPointCommandExecuted()
        {
            // The command always adds an ultrasonic point; on success it returns without touching
            // the rows or tabs here. On failure it shows the localized error box.
            var result = m_MeasurementTask.AddUltrasonicMeasurementPoint();
            if (result)
            {
                return;
            }

            var messageStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
            var errorMessage = Localization.MeasurementTaskAddMeasurementPointErrorMessage;
            MessageBoxHelper.ShowMessageBox(errorMessage, Localization.MeasurementTaskAddMeasurementPoint,
                MessageBoxButton.OK, MessageBoxImage.Error, messageStyle);
        }

        /// <summary>
        /// Looks up the row whose Index equals the selected index and removes that row's logic
        /// point. If no row matches, nothing happens and no message appears.
        /// </summary>
        private void OnRemoveMeasurementPointCommandExecuted()
        {
            if (m_SelectedMeasurementPointIndex == -1)
            {
                return;
            }

            foreach (var measurementPointData in m_MeasurementPointsData)
            {
                // Indices are assigned as positions, so selecting the third row (index 2) removes
                // the point of the row created third; the loop stops at the first match.
                if (m_SelectedMeasurementPointIndex == measurementPointData.Index)
                {
                    var result = m_MeasurementTask.RemoveMeasurementPoint(measurementPointData.MeasurementPoint);

                    if (result)
                    {
                        return;
                    }

                    var messageStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
                    var errorMessage = Localization.MeasurementTaskRemoveMeasurementPointErrorMessage;
                    MessageBoxHelper.ShowMessageBox(errorMessage, Localization.MeasurementTaskRemoveMeasurementPoint,
                        MessageBoxButton.OK, MessageBoxImage.Error, messageStyle);
                    return;
                }
            }
        }

        private void OnAddCalculationChannelCommandExecuted()
        {
            // A null selection skips the add and falls through to the error box, just like a
            // refused add.
            if (m_SelectedCalculationChannelToAdd != null)
            {
                if(m_MeasurementTask.AddCalculationChannel(m_SelectedCalculationChannelToAdd.ItemValue))
                {
                    // After a successful add, the selector list and its default choice are rebuilt
                    // from the setup's current inactive names.
                    InitializeUnusedCalculationChannels();
                    return;
                }
            }

            var messageStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
            var errorMessage = Localization.MeasurementTaskAddCalculationChannelErrorMessage;
            MessageBoxHelper.ShowMessageBox(errorMessage, Localization.MeasurementTaskAddCalculationChannel,
                MessageBoxButton.OK, MessageBoxImage.Error, messageStyle);
        }

        private void OnRemoveCalculationChannelCommandExecuted()
        {
            // Mirrors the point removal: the selected index is matched against each row's Index
            // and only the first match is removed.
            if (m_SelectedCalculationChannelIndex == -1)
            {
                return;
            }

            foreach (var calculationChannelData in m_CalculationChannelsData)
            {
                if (m_SelectedCalculationChannelIndex == calculationChannelData.Index)
                {
                    var result = m_MeasurementTask.RemoveCalculationChannel(calculationChannelData.CalculationChannel);

                    if (result)
                    {
                        return;
                    }

                    var messageStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
                    var errorMessage = Localization.MeasurementTaskRemoveCalculationChannelErrorMessage;
                    MessageBoxHelper.ShowMessageBox(errorMessage, Localization.MeasurementTaskRemoveCalculationChannel,
                        MessageBoxButton.OK, MessageBoxImage.Error, messageStyle);
                    return;
                }
            }
        }

        #endregion

        #region events

        private void OnPrimaryMeasurementTaskTypeChanged(object sender, EventArgs e)
        {
            ApplyPrimaryMeasurementTaskTypeChanges();
        }

        /// <summary>
        /// Shared by a primary-type change and a successful reconfiguration. It first narrows the
        /// secondary result choices to the new primary type, then re-announces every flag that
        /// depends on whether the task is individual, so the commands re-evaluate.
        /// </summary>
        private void ApplyPrimaryMeasurementTaskTypeChanges()
        {
            SecondaryMeasurementTaskType.UpdateResultIdValuesDependsOnPrimaryMeasurementTaskType(m_MeasurementTask.PrimaryMeasurementTaskType.Value);
            OnPropertyChanged(() => IsMeasurementTaskIsIndividual);
            OnPropertyChanged(() => IsAddNewMeasurementPointSupported);
            OnPropertyChanged(() => IsRemoveMeasurementPointSupported);
            OnPropertyChanged(() => IsAddNewCalculationChannelSupported);
            OnPropertyChanged(() => IsRemoveCalculationChannelSupported);
            OnPropertyChanged(() => CannotChangeNumberOfMeasuringPointsToolTip);
        }

        private void OnConfigureMeasurementTaskSuccess(object sender, EventArgs e)
        {
            // The selector is first synchronized with the logic task's primary type, so the view
            // shows the configuration that was actually applied.
            PrimaryMeasurementTaskType.UpdateCurrentPrimaryMeasurementTask(m_MeasurementTask.PrimaryMeasurementTaskType);
            ApplyPrimaryMeasurementTaskTypeChanges();
            OnPropertyChanged(() => PrimaryMeasurementTaskType);
        }

        private void OnConfigureMeasurementTaskFailed(object sender, PrimaryMeasurementTaskTypeEventArgs args)
        {
            // A failed Leakage configuration gets its own message; every other type gets the
            // generic configuration error.
            var errorMessage = args.MeasurementTaskType == EPrimaryMeasurementTaskType.PrimaryTypeLeakage ?
                LocalizedUI.SetupViewMeasurementTaskConfigureLeakageError :
                LocalizedUI.SetupViewMeasurementTaskConfigureError;

            var messageStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
            MessageBoxHelper.ShowMessageBox(errorMessage, LocalizedUI.SetupViewMeasurementTaskConfigureTask,
                MessageBoxButton.OK, MessageBoxImage.Error, messageStyle);
        }

        /// <summary>
        /// When a rate unit changes, its total unit is adjusted through TransmitterHelper to fit
        /// the new rate unit; mass and heat flow follow the same pattern below.
        /// </summary>
        private void OnVolumeFlowUnitChanged(object sender, EventArgs e)
        {
            TransmitterHelper.UpdateTransmitterTotalValue(EPrimaryResultId.VolumeFlow, VolumeFlowTotalUnit, VolumeFlowUnit.Value);
        }

        private void OnMassFlowUnitChanged(object sender, EventArgs e)
        {
            TransmitterHelper.UpdateTransmitterTotalValue(EPrimaryResultId.MassFlow, MassFlowTotalUnit, MassFlowUnit.Value);
        }

        private void OnHeatFlowUnitChanged(object sender, EventArgs e)
        {
            TransmitterHelper.UpdateTransmitterTotalValue(EPrimaryResultId.ThermalFlow, HeatFlowTotalUnit, HeatFlowUnit.Value);
        }

        /// <summary>
        /// Runs when the secondary result changes. It refreshes the unit choices for that result
        /// and re-announces all visibility flags. Results not listed in the switch, such as
        /// MaterialSoundSpeed, refresh no list but still get the notifications.
        /// </summary>
        private void OnMeasureChanged(object sender, EventArgs e)
        {
            var secondaryMeasurementTaskTypeValue = m_MeasurementTask.SecondaryMeasurementTaskType;
            if (secondaryMeasurementTaskTypeValue == null)
            {
                return;
            }

            var resultId = secondaryMeasurementTaskTypeValue.Value;
            switch (resultId)
            {
                case EPrimaryResultId.SoundSpeed:
                    SoundspeedUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterUnits(resultId));
                    break;
                case EPrimaryResultId.FlowVelocity:
                    FlowVelocityUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterUnits(resultId));
                    break;
                case EPrimaryResultId.VolumeFlow:
                case EPrimaryResultId.NormVolumeFlow:
                    // The rate list is refreshed first, then the total list is derived from the
                    // rate selector's Value as it stands after that refresh.
                    VolumeFlowUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterUnits(resultId));
                    VolumeFlowTotalUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterTotalUnits(resultId, VolumeFlowUnit.Value));
                    break;
                case EPrimaryResultId.MassFlow:
                    MassFlowUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterUnits(resultId));
                    MassFlowTotalUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterTotalUnits(resultId, MassFlowUnit.Value));
                    break;
                case EPrimaryResultId.ThermalFlow:
                    HeatFlowUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterUnits(resultId));
                    HeatFlowTotalUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterTotalUnits(resultId, HeatFlowUnit.Value));
                    break;
            }

            OnPropertyChanged(() => IsSoundspeedUnitVisible);
            OnPropertyChanged(() => IsFlowVelocityUnitVisible);
            OnPropertyChanged(() => IsVolumeFlowUnitVisible);
            OnPropertyChanged(() => IsMassFlowUnitVisible);
            OnPropertyChanged(() => IsHeatFlowUnitVisible);
            OnPropertyChanged(() => CannotChangeNumberOfMeasuringPointsToolTip);
        }

        /// <summary>
        /// Wired to the primary measure result, the pipe's outer diameter and its wall thickness.
        /// It re-announces the primary selector and rebuilds the point rows.
        /// </summary>
        private void OnMeasurementPointValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(() => PrimaryMeasurementTaskType);
            UpdateMeasurementPointsData();
        }

        private void OnCalculationChannelValueChanged(object sender, EventArgs e)
        {
            UpdateCalculationChannelsData();
        }

        private void OnFluidChanged(object sender, EventArgs args)
        {
            UpdateMeasurementPointsData();
        }

        private void OnMaterialChanged(object sender, EventArgs args)
        {
            UpdateMeasurementPointsData();
        }

        #endregion

        #region private methods

        private void Subscribe()
        {
            // Detaching first keeps a repeated call from attaching each handler twice; removing a
            // handler that was never attached does nothing.
            Unsubscribe();

            m_MeasurementTask.PrimaryMeasurementTaskType.ValueChanged += OnPrimaryMeasurementTaskTypeChanged;
            m_MeasurementTask.SecondaryMeasurementTaskType.ValueChanged += OnMeasureChanged;

            m_MeasurementTask.VolumeFlowUnit.ValueChanged += OnVolumeFlowUnitChanged;
            m_MeasurementTask.MassFlowUnit.ValueChanged += OnMassFlowUnitChanged;
            m_MeasurementTask.HeatFlowUnit.ValueChanged += OnHeatFlowUnitChanged;

            m_MeasurementTask.ConfigureMeasurementTaskSuccess += OnConfigureMeasurementTaskSuccess;
            m_MeasurementTask.ConfigureMeasurementTaskFailed += OnConfigureMeasurementTaskFailed;

            // Handlers go on the points and channels the task holds at this moment; Unsubscribe
            // walks the same collections when it runs.
            foreach (var measurementPoint in m_MeasurementTask.MeasurementPoints)
            {
                measurementPoint.Measure.PrimaryMeasureResult.ValueChanged += OnMeasurementPointValueChanged;
                measurementPoint.MeasurementAndFluid.SelectedFluid.SelectedFluidChanged += OnFluidChanged;
            }

            // Pipe and transducer events exist only on ultrasonic points, so they are hooked
            // through the separate ultrasonic collection.
            foreach (var ultrasonicMeasurementPoint in m_MeasurementTask.UltraSonicMeasurementPoints)
            {
                ultrasonicMeasurementPoint.PipeAndTransducers.TransducerLayout.ValueChanged += OnTransducerLayoutChanged;

                var pipe = ultrasonicMeasurementPoint.PipeAndTransducers.Pipe;
                pipe.OuterDiameter.ValueChanged += OnMeasurementPointValueChanged;
                pipe.PipeWall.Thickness.ValueChanged += OnMeasurementPointValueChanged;
                pipe.PipeWall.Material.SelectedMaterialChanged += OnMaterialChanged;
            }

            foreach (var calc in m_MeasurementTask.CalculationChannels)
            {
                calc.Calculation.CalculationType.ValueChanged += OnCalculationChannelValueChanged;
                calc.Calculation.CalculationFunction.ValueChanged += OnCalculationChannelValueChanged;
            }
        }

        private void OnTransducerLayoutChanged(object sender, EventArgs e)
        {
            UpdateMeasurementPointsData();
        }

        /// <summary>
        /// Detaches every handler that Subscribe attaches, including those on the same point and
        /// channel collections.
        /// </summary>
        private void Unsubscribe()
        {
            m_MeasurementTask.ConfigureMeasurementTaskSuccess -= OnConfigureMeasurementTaskSuccess;
            m_MeasurementTask.ConfigureMeasurementTaskFailed -= OnConfigureMeasurementTaskFailed;

            m_MeasurementTask.PrimaryMeasurementTaskType.ValueChanged -= OnPrimaryMeasurementTaskTypeChanged;
            m_MeasurementTask.SecondaryMeasurementTaskType.ValueChanged -= OnMeasureChanged;

            m_MeasurementTask.VolumeFlowUnit.ValueChanged -= OnVolumeFlowUnitChanged;
            m_MeasurementTask.MassFlowUnit.ValueChanged -= OnMassFlowUnitChanged;
            m_MeasurementTask.HeatFlowUnit.ValueChanged -= OnHeatFlowUnitChanged;

            foreach (var calc in m_MeasurementTask.CalculationChannels)
            {
                calc.Calculation.CalculationFunction.ValueChanged -= OnCalculationChannelValueChanged;
                calc.Calculation.CalculationType.ValueChanged -= OnCalculationChannelValueChanged;
            }

            foreach (var measurementPoint in m_MeasurementTask.MeasurementPoints)
            {
                measurementPoint.MeasurementAndFluid.SelectedFluid.SelectedFluidChanged -= OnFluidChanged;
                measurementPoint.Measure.PrimaryMeasureResult.ValueChanged -= OnMeasurementPointValueChanged;
            }

            foreach (var ultrasonicMeasurementPoint in m_MeasurementTask.UltraSonicMeasurementPoints)
            {
                var pipe = ultrasonicMeasurementPoint.PipeAndTransducers.Pipe;

                pipe.PipeWall.Material.SelectedMaterialChanged -= OnMaterialChanged;
                pipe.PipeWall.Thickness.ValueChanged -= OnMeasurementPointValueChanged;
                pipe.OuterDiameter.ValueChanged -= OnMeasurementPointValueChanged;
                ultrasonicMeasurementPoint.PipeAndTransducers.TransducerLayout.ValueChanged -= OnTransducerLayoutChanged;
            }
        }

        private void InitializeUnusedCalculationChannels()
        {
            // The list is cleared and refilled rather than replaced, so a view bound to the
            // collection keeps the same instance.
            m_AllFreeCalculationChannels.Clear();

            foreach (var name in m_Setup.AllInactiveCalculationChannelsNames)
            {
                // The name fills both arguments; ItemValue is what
                // OnAddCalculationChannelCommandExecuted passes to AddCalculationChannel.
                var value = new CommonValue(name, name);
                m_AllFreeCalculationChannels.Add(value);
            }

            // The backing field is set directly, bypassing the setter's null guard: with no
            // inactive names, FirstOrDefault yields null and the selection becomes null. Both
            // properties are then announced explicitly.
            m_SelectedCalculationChannelToAdd = m_AllFreeCalculationChannels.FirstOrDefault();
            OnPropertyChanged(() => AllFreeCalculationChannels);
            OnPropertyChanged(() => SelectedCalculationChannelToAdd);
        }

        /// <summary>
        /// Replaces all rows with fresh ones numbered 0, 1, 2 … in task order, so after a removal
        /// the remaining rows are renumbered and a stale selection index may point to a different
        /// row or none.
        /// </summary>
        private void UpdateMeasurementPointsData()
        {
            m_MeasurementPointsData.Clear();

            var measurePointCounter = 0;

            foreach (var logicMeasurementPoint in m_MeasurementTask.MeasurementPoints)
            {
                var measurementPointData = MeasurementPointData.Create(logicMeasurementPoint, measurePointCounter);
                m_MeasurementPointsData.Add(measurementPointData);
                measurePointCounter++;
            }

            // The whole property is announced in addition to the collection's own change events,
            // so bindings to the collection property refresh as well.
            OnPropertyChanged(() => MeasurementPointsData);
        }

        private void UpdateCalculationChannelsData()
        {
            m_CalculationChannelsData.Clear();

            // The task's channels are copied into a list before numbering; rows get positions 0,
            // 1, 2 …, which the remove command matches against SelectedCalculationChannelIndex.
            var calculationChannels = new List<ILogicCalculationChannel>();

            foreach (var channel in m_MeasurementTask.CalculationChannels)
            {
                calculationChannels.Add(channel);
            }

            var calculationChannelCounter = 0;

            foreach (var logicCalculationChannel in calculationChannels)
            {
                var calculationChannelData = new CalculationChannelData(logicCalculationChannel, calculationChannelCounter);
                m_CalculationChannelsData.Add(calculationChannelData);
                calculationChannelCounter++;
            }

            OnPropertyChanged(() => CalculationChannelsData);
        }

        private string GetCannotChangeMeasurementTaskConfigurationToolTip(string toolTipTemplate)
        {
            // The primary type's enum name is the localization key. The secondary result is
            // converted to a result id before its description is looked up, and the template
            // receives the primary name as {0} and the secondary description as {1}.
            var primary = Localizator.GetText(ECategory.MeasurementTaskType, m_MeasurementTask.PrimaryMeasurementTaskType.Value.ToString());
            var secondaryId = ColConversions.GetRIDFromPrimaryMeasureResult(m_MeasurementTask.SecondaryMeasurementTaskType.Value);
            var secondary = Localizator.GetDescriptionFromRID(secondaryId);
            return string.Format(toolTipTemplate, primary, secondary);
        }

        #endregion
    }
}
