/*
 * Backs a setup tab for one pipe and its transducers. It wraps the pipe's diameter, roughness,
 * wall layers and transducers in child view models. It also keeps two channel lists for adding and
 * removing sensors: the setup's inactive physical channels and the measurement point's used
 * channels. The constructor builds the children, fills both lists and creates the two commands.
 * Add and remove go through the measurement task, and on success the free-channel list is rebuilt
 * from the setup. A thickness unit change on the pipe wall re-derives the coat thickness header,
 * and UnsubscribeEvents detaches that handler and each child's handlers.
 */
namespace LordeNo.UI.SetupView
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System;
    using System.Windows.Threading;

    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.Logic;
    using LordeNo.Localization;
    using LordeNo.UI.Common;

    public class PipeAndTransducersTabViewModel : SetupViewModelBase
    {
        private readonly ILogicSetup m_Setup;
        private readonly ILogicMeasurementTask m_MeasurementTask;
        private readonly ILogicMeasurementPoint m_MeasurementPoint;
        private readonly ILogicPipeAndTransducers m_PipeAndTransducers;
        private readonly ObservableCollection<CoatData> m_CoatsData;

        /// <summary>
        /// When true, both sensor commands report that they cannot execute, whatever the channel or
        /// sensor counts are.
        /// </summary>
        private readonly bool m_IsSetupReadonly;

        /// <summary>
        /// Cached header text, rebuilt only by GetThicknessHeaderWithUnit.
        /// </summary>
        private string m_CoatThicknessWithUnit;

        /// <summary>
        /// Both channel collections are cleared and refilled in place, never replaced, so views
        /// bound to them keep the same instance.
        /// </summary>
        private readonly ObservableCollection<CommonValue> m_AllFreeChannels;
        private readonly ObservableCollection<CommonValue> m_AllUsedChannels;
        private CommonValue m_SelectedChannelToAdd;
        private CommonValue m_SelectedChannelToRemove;

        public PipeAndTransducersTabViewModel(ILogicSetup setup, ILogicMeasurementTask measurementTask,
                    ILogicMeasurementPoint measurementPoint, ILogicPipeAndTransducers pipeAndTransducers,
                    ILogicDefinitions definitions, bool isSetupReadOnly) : base(pipeAndTransducers)
        {
            // Localization must be set before InitializeOrUpdateCoatData, because that call reads
            // Localization.CoatThickness through the header refresh and would fail on a null
            // Localization.
            Localization = new TransmitterLocalization();

            m_Setup = setup;
            m_MeasurementTask = measurementTask;
            m_MeasurementPoint = measurementPoint;
            m_PipeAndTransducers = pipeAndTransducers;
            m_IsSetupReadonly = isSetupReadOnly;

            // create view models
            m_CoatsData = new ObservableCollection<CoatData>();
            // This relies on m_PipeAndTransducers being assigned above, since the coat rows and
            // the header read its Pipe.
            InitializeOrUpdateCoatData();

            OuterDiameter = new TransmitterValueGppViewModel(m_PipeAndTransducers.Pipe.OuterDiameter);
            Roughness = new TransmitterValueGppViewModel(m_PipeAndTransducers.Pipe.Roughness);
            UseTypicalRoughness = new TransmitterValueBoolViewModel(m_PipeAndTransducers.Pipe.UseTypicalRoughness);

            // Each logic transducer gets one view model, and only the first in enumeration order
            // is flagged as first.
            CreateTransducerViewModels(m_PipeAndTransducers.Transducers, definitions.Transducers);

            m_AllFreeChannels = new ObservableCollection<CommonValue>();
            m_AllUsedChannels = new ObservableCollection<CommonValue>();
            // Filling the lists also sets the default selections: the first free channel to add
            // and the last used channel to remove.
            InitializeUnusedPhysicalChannels();
            InitializeUsedPhysicalChannels();

            // The can-execute lambdas are re-evaluated on each query, so a null add selection or
            // an exhausted sensor pool disables Add.
            AddSensorCommand = new RelayCommand(OnAddSensorCommandExecuted, () => IsAddSensorSupported && null != SelectedChannelToAdd,
                                ViewModelBase.Logic.ApplicationReportManager);
            RemoveSensorCommand = new RelayCommand(OnRemoveSensorCommandExecuted, () => IsRemoveSensorSupported, 
                                ViewModelBase.Logic.ApplicationReportManager);

            // Removing before adding leaves exactly one subscription of this handler, even if it
            // was already attached.
            m_PipeAndTransducers.Pipe.PipeWall.Thickness.UnitChanged -= OnThicknessUnitChanged;
            m_PipeAndTransducers.Pipe.PipeWall.Thickness.UnitChanged += OnThicknessUnitChanged;
        }

        #region Properties

        public TransmitterValueGppViewModel OuterDiameter { get; private set; }
        public TransmitterValueGppViewModel Roughness { get; private set; }
        public TransmitterValueBoolViewModel UseTypicalRoughness { get; private set; }

        public TransmitterLocalization Localization { get; private set; }

        public ObservableCollection<CoatData> CoatsData { get { return m_CoatsData; } }
        public ObservableCollection<TransducerViewModel> Transducers { get; private set; } 

        public ObservableCollection<CommonValue> AllFreeChannels { get { return m_AllFreeChannels; } }
        public ObservableCollection<CommonValue> AllUsedChannels { get { return m_AllUsedChannels; } }

        public CommonValue SelectedChannelToAdd
        {
            get { return m_SelectedChannelToAdd; }
            set
            {
                // Null assignments are ignored, so a binding cannot clear the selection.
                // InitializeUnusedPhysicalChannels writes the field directly and can still set it
                // to null.
                if (null == value)
                    return;

                if (value == m_SelectedChannelToAdd)
                    return;

                m_SelectedChannelToAdd = value;
                OnPropertyChanged(() => SelectedChannelToAdd);
            }
        }

        public CommonValue SelectedChannelToRemove
        {
            get { return m_SelectedChannelToRemove; }
            set
            {
                // Same null and equality guards as the add selection.
                if (null == value)
                    return;

                if (value == m_SelectedChannelToRemove)
                    return;

                m_SelectedChannelToRemove = value;
                OnPropertyChanged(() => SelectedChannelToRemove);
            }
        }

        public String CoatThicknessWithUnit { get { return m_CoatThicknessWithUnit; } }

        /// <summary>
        /// Example: a point without a calculation channel, in a setup with zero unused calculation
        /// channel names, cannot add even if UnusedSensorsCount is 3. A point that has a
        /// calculation channel skips that check.
        /// </summary>
        private Boolean IsAddSensorSupported
        {
            get
            {
                if (m_IsSetupReadonly)
                    return false;

                if (null == m_MeasurementPoint.CalculationChannel)
                {
                    List<String> unusedCalculationChannels = TransmitterHelper.GetUnusedCalculationChannelNames(m_Setup);
                    if (unusedCalculationChannels.Count <= 0)
                        return false;
                }

                return (m_MeasurementTask.UnusedSensorsCount != 0);
            }
        }

        private Boolean IsRemoveSensorSupported
        {
            get
            {
                if (m_IsSetupReadonly)
                    return false;

                // At least one transducer must remain: with 2 transducers, remove is allowed, and
                // with 1 it is not.
                return (m_PipeAndTransducers.Transducers.Count() > 1);
            }
        }

        #endregion Properties

        #region Commands

        public ICommand AddSensorCommand { get; private set; }
        public ICommand RemoveSensorCommand { get; private set; }

        #endregion Commands

        /// <summary>
        /// Detaches this view model's own handler, then each child's handlers, then the base
        /// class's.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            m_PipeAndTransducers.Pipe.PipeWall.Thickness.UnitChanged -= OnThicknessUnitChanged;

            OuterDiameter.UnsubscribeEvents();
            Roughness.UnsubscribeEvents();
            UseTypicalRoughness.UnsubscribeEvents();

            foreach (TransducerViewModel vm in Transducers)
                vm.UnsubscribeEvents();

            foreach (CoatData data in m_CoatsData)
                data.UnsubscribeEvents();

            base.UnsubscribeEvents();
        }

        #region Private Methods

        private void OnAddSensorCommandExecuted()
        {
            // A null add selection would throw here. The command's can-execute check covers
            // read-only mode, sensor availability and whether a channel is selected.
            String physicalChannel = SelectedChannelToAdd.ItemValue as String;
            // HandleAddSensorConflicts is passed as a callback so the task can ask the user how to
            // resolve conflicts during the add. The result then falls into success, canceled or
            // anything else.
            EAddSensorOperationResult result = m_MeasurementTask.AddSensorToMeasurementPoint(m_MeasurementPoint, physicalChannel, HandleAddSensorConflicts);
            if (EAddSensorOperationResult.Success == result)
            {
                // On success the free list is rebuilt, which resets the add selection to the first
                // remaining free channel, or to null if none remain.
                InitializeUnusedPhysicalChannels();
            }
            else if (EAddSensorOperationResult.Canceled == result)
            {
                // do nothing
            }
            else
            {
                //show Fail message
                String message = Localization.MeasurementPointTransducerAddSensorErrorMessage;
                // Although the style is named for more choices, the box shows only an OK button
                // with an error icon.
                Style messageBoxStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
                MessageBoxHelper.ShowMessageBox(message, Localization.MeasurementPointTransducerAddSensor,
                       MessageBoxButton.OK, MessageBoxImage.Error, messageBoxStyle, MessageBoxResult.None);
            }
        }

        private void OnRemoveSensorCommandExecuted()
        {
            // The selection's ItemValue is passed as an object, without the string cast used on
            // the add path.
            Boolean result = m_MeasurementTask.RemoveSensorFromMeasurementPoint(m_MeasurementPoint, m_SelectedChannelToRemove.ItemValue);
            if (result)
            {
                InitializeUnusedPhysicalChannels();
            }
            else
            {
                //show Fail message
                Style messageBoxStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
                String message = Localization.MeasurementPointTransducerRemoveSensorErrorMessage;
                MessageBoxHelper.ShowMessageBox(message, Localization.MeasurementPointTransducerRemoveSensor, 
                    MessageBoxButton.OK, MessageBoxImage.Error, messageBoxStyle, MessageBoxResult.None);
            }
        }

        /// <summary>
        /// Clears and rebuilds exactly four rows in a fixed order: coating, wall, first lining,
        /// second lining.
        /// </summary>
        private void InitializeOrUpdateCoatData()
        {
            m_CoatsData.Clear();

            ILogicPipe pipe = m_PipeAndTransducers.Pipe;
            CoatData pipeCoating = new CoatData(pipe.PipeCoating);
            CoatData pipeWall = new CoatData(pipe.PipeWall);
            CoatData pipeLining1 = new CoatData(pipe.PipeLining1);
            CoatData pipeLining2 = new CoatData(pipe.PipeLining2);

            // The header is refreshed before the rows are added, so bound grids see the current
            // unit text when rows appear.
            GetThicknessHeaderWithUnit();

            m_CoatsData.Add(pipeCoating);
            m_CoatsData.Add(pipeWall);
            m_CoatsData.Add(pipeLining1);
            m_CoatsData.Add(pipeLining2);
        }

        private void InitializeUnusedPhysicalChannels()
        {
            m_AllFreeChannels.Clear();

            foreach (String channel in m_Setup.AllInactivePhysicalChannelNames)
            {
                CommonValue data = new CommonValue(channel, channel);
                m_AllFreeChannels.Add(data);
            }

            // Written to the field directly to bypass the setter's null guard. An empty free list
            // gives a null selection, which makes AddSensorCommand report that it cannot execute.
            m_SelectedChannelToAdd = m_AllFreeChannels.FirstOrDefault();
            OnPropertyChanged(() => AllFreeChannels);
            OnPropertyChanged(() => SelectedChannelToAdd);
        }

        private void InitializeUsedPhysicalChannels()
        {
            m_AllUsedChannels.Clear();

            foreach (String channel in m_MeasurementPoint.UsedPhysicalChannels)
            {
                CommonValue data = new CommonValue(channel, channel);
                m_AllUsedChannels.Add(data);
            }

            // Preselects the last used channel in the point's list, or null when the point has
            // none.
            m_SelectedChannelToRemove = m_AllUsedChannels.LastOrDefault();
            OnPropertyChanged(() => AllUsedChannels);
            OnPropertyChanged(() => SelectedChannelToRemove);
        }

        private void GetThicknessHeaderWithUnit()
        {
            IUnit thicknessUnit = m_PipeAndTransducers.Pipe.PipeWall.Thickness.Unit;
            // With CoatThickness text T and unit text U, the header becomes "T [U]". A null unit
            // or empty unit text leaves it as plain T.
            if (null == thicknessUnit || Localizator.GetGPPUnit(thicknessUnit).Length == 0)
            {
                m_CoatThicknessWithUnit = Localization.CoatThickness;
            }
            else
            {
                m_CoatThicknessWithUnit = String.Format("{0} [{1}]", Localization.CoatThickness, Localizator.GetGPPUnit(thicknessUnit));
            }
            OnPropertyChanged(() => CoatThicknessWithUnit);
        }

        private void CreateTransducerViewModels(IEnumerable<ILogicTransducer> logicTransducers, ITransducerDefinitions definitions)
        {
            Transducers = new ObservableCollection<TransducerViewModel>();

            foreach (ILogicTransducer transducer in logicTransducers)
            {
                // The flag is true only while the collection is still empty, that is, for the
                // first transducer added.
                TransducerViewModel transducerViewModel = new TransducerViewModel(transducer, !Transducers.Any(), 
                                                                    definitions, m_Setup);
                Transducers.Add(transducerViewModel);
            }
            OnPropertyChanged(() => Transducers);
        }

        /// <summary>
        /// Opens the three-choice conflict dialog through Invoke at Normal priority, then maps its
        /// Result once Invoke returns. Option3 aborts, Option1 disables the conflicts, and any
        /// other result, including Option2, moves them.
        /// </summary>
        private EAddSensorConflictResolution HandleAddSensorConflicts(AddSensorConflicts conflicts)
        {
            ThreeChoicesDialogViewModel threeChoicesViewModel = null;
            Invoke(new Action(() =>
                {
                    threeChoicesViewModel = ThreeChoicesDialogViewModel.CreateAddSensorConflictDialogViewModel(conflicts);
                    OpenDialog(threeChoicesViewModel);
                }), DispatcherPriority.Normal);
            switch (threeChoicesViewModel.Result)
            {
                case ThreeChoicesDialogViewModel.Options.Option3:
                    return EAddSensorConflictResolution.AbortConflicts;
                case ThreeChoicesDialogViewModel.Options.Option1:
                    return EAddSensorConflictResolution.DisableConflicts;
                default:
                    return EAddSensorConflictResolution.MoveConflicts;
            }
        }

        /// <summary>
        /// Keeps the header's unit text in step with the wall thickness unit. The handler is
        /// detached in UnsubscribeEvents.
        /// </summary>
        private void OnThicknessUnitChanged(object sender, EventArgs e)
        {
            GetThicknessHeaderWithUnit();
        }

        #endregion Private Methods
    }

    /// <summary>
    /// A generic binding proxy typed to this view model, with no members of its own.
    /// </summary>
    public class PipeAndTransducersTabViewModelBindingProxy : GenericBindingProxy<PipeAndTransducersTabViewModel>
    {
    }
}
