/*
 * View model for the transmitter's list of measurement tasks and their diagrams, with commands to
 * add and remove tasks. It rebuilds an observable list of MeasurementTaskData rows from the logic
 * setup at construction and whenever Update finds the task collection changed. The selected row
 * index drives whether removal is allowed. Adding is allowed only when the setup is editable and
 * has unused physical channels. Diagram view models are created once, one per supplied task view
 * model, and must be released through Unsubscribe.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.UI;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class TransmitterViewModel : ViewModelBase
    {
        #region Constructor

        public TransmitterViewModel(SetupViewModel setupViewModel, ILogicSetup setup, IEnumerable<MeasurementTaskViewModel> measTaskViewModels)
            : base("")
        {
            LogicSetup = setup;
            Localization = new TransmitterLocalization();

            // -1 means no task is selected, which disables removal.
            m_SelectedIndex = -1;
            m_MeasurementTasksData = new ObservableCollection<MeasurementTaskData>();
            FillMeasurementTasks();

            // Built once here; Update rebuilds only the task rows, not these diagrams.
            MeasurementTaskDiagrams = measTaskViewModels
                .Select(mt =>
                    new TransmitterDiagramViewModel(setupViewModel.DeviceSerialNumber, mt.MeasurementTask, setup.GlobalSettings, LogicSetup.ProcessInputs, LogicSetup.ProcessOutputs, Logic.EditStateValueProvider))
                .ToArray();

            // The lambdas re-evaluate availability on each CanExecute query rather than capturing
            // a fixed result.
            AddMeasurementTaskCommand = new RelayCommand(OnAddMeasurementTaskCommandExecuted, () => IsAddMeasurementTaskSupported, Logic.ApplicationReportManager);
            RemoveMeasurementTaskCommand = new RelayCommand(OnRemoveMeasurementTaskCommandExecuted, () => IsRemoveMeasurementTaskSupported, Logic.ApplicationReportManager);
        }

        [Obsolete("For WPF Designer Use only")]
        public TransmitterViewModel()
            : base("")
        {
            MeasurementTaskDiagrams = new[] { new TransmitterDiagramViewModel() };
        }

        #endregion

        #region Properties

        public IEnumerable<TransmitterDiagramViewModel> MeasurementTaskDiagrams { get; private set; }

        private ILogicSetup LogicSetup { get; set; }
        public TransmitterLocalization Localization { get; private set; }

        public ICommand AddMeasurementTaskCommand { get; private set; }
        public ICommand RemoveMeasurementTaskCommand { get; private set; }

        private int m_SelectedIndex;
        private readonly ObservableCollection<MeasurementTaskData> m_MeasurementTasksData;
        public ObservableCollection<MeasurementTaskData> MeasurementTasksData
        {
            get { return m_MeasurementTasksData; }
        }

        /// <summary>
        /// Changing the selection re-announces IsRemoveMeasurementTaskSupported, because removal
        /// availability depends on it.
        /// </summary>
        public int SelectedMeasurementTaskIndex
        {
            get { return m_SelectedIndex; }
            set
            {
                m_SelectedIndex = value;
                OnPropertyChanged(
                    () =>
                    IsRemoveMeasurementTaskSupported);
            }
        }

        private bool IsAddMeasurementTaskSupported
        {
            get
            {
                if (LogicSetup.IsReadOnly)
                    return false;

                // Each new task needs a free physical channel, so a count of zero blocks adding.
                return LogicSetup.UnusedPhysicalChannelsCount != 0;
            }
        }
        private bool IsRemoveMeasurementTaskSupported
        {
            get
            {
                if (LogicSetup.IsReadOnly)
                    return false;

                return m_SelectedIndex >= 0;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Refills the rows only when the task collection reports changes; the selected index is
        /// kept as is and is not cleared.
        /// </summary>
        public void Update()
        {
            if (LogicSetup.MeasurementTasks.IsChanged)
            {
                FillMeasurementTasks();
            }
        }

        public void Unsubscribe()
        {
            foreach (var diagramViewModel in MeasurementTaskDiagrams)
            {
                diagramViewModel.Unsubscribe();
            }
        }

        #endregion

        #region Private Methods

        private void OnAddMeasurementTaskCommandExecuted()
        {
            // Only asks the logic layer to add a task; the rows appear after a later Update sees
            // the collection changed.
            LogicSetup.MeasurementTasks.Add();
        }

        private void OnRemoveMeasurementTaskCommandExecuted()
        {
            if (m_SelectedIndex == -1)
                return;

            // Rows are numbered 0, 1, 2… in collection order by FillMeasurementTasks, so the
            // selected index 1 matches the row for the second task.
            foreach (MeasurementTaskData measTask in m_MeasurementTasksData)
            {
                if (m_SelectedIndex == measTask.Index)
                {
                    bool ok = LogicSetup.MeasurementTasks.Remove(measTask.MeasurementTask);
                    // Remove returns false when the logic layer refuses; then an error box is
                    // shown and nothing else changes.
                    if (ok)
                        return;

                    var showButtonsCustomStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
                    MessageBoxHelper.ShowMessageBox(Localization.MeasurementTasksRemoveTaskErrorMessage, LordeNo.Localization.UI.UI.CommonLordeNo,
                                                    MessageBoxButton.OK,
                                                    MessageBoxImage.Error, showButtonsCustomStyle, MessageBoxResult.None);
                    return;
                }
            }
        }

        private void FillMeasurementTasks()
        {
            // Cleared before the null check, so a view model without a setup (designer
            // constructor) shows an empty list.
            m_MeasurementTasksData.Clear();

            ILogicSetup logicSetup = LogicSetup;
            if (logicSetup == null)
                return;

            int i = 0;
            foreach (var measurementTask in logicSetup.MeasurementTasks.MeasurementTasks)
            {
                var data = new MeasurementTaskData(measurementTask, i);
                m_MeasurementTasksData.Add(data);
                ++i;
            }

            OnPropertyChanged(() => MeasurementTasksData);
        }

        #endregion
    }

    /// <summary>
    /// One list row: the task, its 0-based index, a 1-based display name such as "&lt;localized
    /// task word&gt; 1" for index 0, and the names of its measurement points.
    /// </summary>
    public class MeasurementTaskData : NotifyBase
    {
        #region Constructor

        public MeasurementTaskData(ILogicMeasurementTask measurementTask, int index)
        {
            string name = string.Format("{0} {1}",
                                        Localizator.GetText(ECategory.SetupView, "SetupViewTreeViewMeasurementTask"),
                                        index + 1);
            // Point names are copied into a list at construction; later renames or added points
            // appear only after the rows are rebuilt.
            List<string> measurementPoints = measurementTask.MeasurementPoints.Select(
                measurementPoint => measurementPoint.Name)
                                                            .ToList();

            Index = index;
            MeasurementTask = measurementTask;
            Name = name;
            MeasurementPoints = measurementPoints;
        }

        #endregion

        #region Properties

        public ILogicMeasurementTask MeasurementTask { get; private set; }
        public string Name { get; private set; }
        public IEnumerable<string> MeasurementPoints { get; private set; }
        public int Index { get; private set; }

        #endregion
    }
}
