using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.UI.Common;
using LordeNo.Contracts.Common;
using SciChart.Charting.Model.DataSeries;
using SciChart.Data.Model;
using LordeNo.Configuration.Contracts;

namespace LordeNo.UI.SignalView
{
    /// <summary>
    /// Represents the view model of the signal view.
    /// </summary>
    public class SignalViewModel : TabViewModelBase
    {
        #region SignalViewModel construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalViewModel"/> class. 
        /// </summary>
        public SignalViewModel()
            : base(TabTypes.SignalView, TabUpdateType.DeviceData, () => Localization.UI.UI.SignalView, true, true, false)
        {
            // prepare an empty chart axis
            VisibleXRange = new DoubleRange(0, 0);

            // Copying is only possible while a snap is selected, because can-execute is
            // OnCanExportToClipboardCommand.
            CopyToClipBoardViewModel = new CopyToClipBoardViewModel(
                                        new RelayCommand(OnExportToClipboardCommand, OnCanExportToClipboardCommand, Logic.ApplicationReportManager), true);
        }
        #endregion

        /// <summary>
        /// Gets the model associated to signal view copy to clipboard operation.
        /// </summary>
        public CopyToClipBoardViewModel CopyToClipBoardViewModel { get; private set; }

        /// <summary>
        /// Gets the list of signal snaps of the ActiveDeviceData.
        /// </summary>
        public ObservableCollection<SignalSnapViewModel> Snaps
        {
            get
            {
                if (HasActiveDeviceData)
                {
                    return ActiveDeviceData.SignalSnaps;
                }

                // Without active device data, every read returns a new empty collection, so
                // anything added to it is lost.
                return new ObservableCollection<SignalSnapViewModel>();
            }
        }

        /// <summary>
        /// Gets the name of the active <see cref="SignalSnapViewModel"/>.
        /// </summary>
        public string ActiveSnap
        {
            get
            {
                if (m_SelectedSnap != null)
                {
                    return m_SelectedSnap.ToString();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the current <see cref="SignalSnapViewModel"/> to display (can be <see langword="null"/>).
        /// </summary>
        public SignalSnapViewModel SelectedSnap
        {
            get
            {
                return m_SelectedSnap;
            }

            set
            {
                // Reselecting the same snap returns here, so the axis range is left untouched.
                if (value == m_SelectedSnap)
                {
                    return;
                }

                // get the current range, will be used if snap is already displayed
                DoubleRange currentRange = new DoubleRange(VisibleXRange.Min, VisibleXRange.Max);

                m_SelectedSnap = value;
                OnPropertyChanged(() => SelectedSnap);
                OnPropertyChanged(() => ActiveSnap);
                OnPropertyChanged(() => IsMeasuredTransitTimeHidden);
                OnPropertyChanged(() => IsTimeDeltaMeasurementHidden);
                // Clearing the selection keeps the last visible range and delta position.
                if (m_SelectedSnap == null)
                {
                    return;
                }

                // This relies on ActiveDeviceData being non-null whenever a snap is selected.
                SelectAssociatedDataSet();

                // determine whether the new curve is already on screen
                DoubleRange snapRange = m_SelectedSnap.UpSeries.XRange.AsDoubleRange();
                // Ranges that only touch at an end count as overlapping. For example, a current
                // 0..10 and a snap 10..20 keep the current range. Only fully disjoint ranges force
                // a reset.
                bool notOverlapping = (snapRange.Min > currentRange.Max) || (currentRange.Min > snapRange.Max);

                // adjust axis limits
                if (!KeepTimeAxisBounds || notOverlapping)
                {
                    double min = (double)m_SelectedSnap.UpSeries.XMin;
                    double max = (double)m_SelectedSnap.UpSeries.XMax;

                    // Pads 1 % on each side. For 100..300 the range is 200 and delta 2, giving
                    // 98..302 with the delta marker at 200. A single-point snap (min == max) gives
                    // a zero-width range.
                    double range = max - min;
                    double delta = range * 0.01;

                    // with extra space
                    min -= delta;
                    max += delta;

                    VisibleXRange = new DoubleRange(min, max);
                    // Centres the delta marker only when the axis is reset. When the range is
                    // kept, the marker stays where it was.
                    DeltaPosition = min * 0.5 + max * 0.5;
                }
                else
                {
                    // keep the current visible range
                    VisibleXRange = new DoubleRange(currentRange.Min, currentRange.Max);
                }
            }
        }

        /// <summary>
        /// Selects the DataSet associated to the selected <see cref="SignalSnapViewModel" />.
        /// </summary>
        private void SelectAssociatedDataSet()
        {
            SelectableDataSetViewModel selectableDataSet = ActiveDeviceData.SelectableAllSets.FirstOrDefault(ds => ds.DataSet.SignalSnaps.Contains(SelectedSnap));
            if (selectableDataSet != null)
            {
                selectableDataSet.Activate();
            }
        }

        /// <summary>
        /// <c>True</c> if the signal snap list is expanded, <c>false</c> otherwise.
        /// </summary>
        public bool IsSnapShotsExpanded
        {
            get
            {
                return m_IsSnapShotsExpanded;
            }

            set
            {
                if (value != m_IsSnapShotsExpanded)
                {
                    m_IsSnapShotsExpanded = value;
                    OnPropertyChanged(() => IsSnapShotsExpanded);
                }
            }
        }

        /// <summary>
        /// <c>True</c> if the parameter tree is expanded, <c>false</c> otherwise.
        /// </summary>
        public bool IsParametersExpanded
        {
            get
            {
                return m_IsParametersExpanded;
            }

            set
            {
                if (value != m_IsParametersExpanded)
                {
                    m_IsParametersExpanded = value;
                    OnPropertyChanged(() => IsParametersExpanded);
                }
            }
        }

        /// <summary>
        /// <c>True</c> if the chart should display the inspection, <c>false</c> otherwise.
        /// </summary>
        public bool ChartInspectionEnabled
        {
            get
            {
                // These flags are read and written directly in the configuration, so they persist
                // without WriteConfiguration, which stores only the expander states.
                return CurrentConfig.SignalView.ShowChartInspection;
            }

            set
            {
                CurrentConfig.SignalView.ShowChartInspection = value;
                OnPropertyChanged(() => ChartInspectionEnabled);
            }
        }

        /// <summary>
        /// <c>True</c> if the chart should display the markers, <c>false</c> otherwise.
        /// </summary>
        public bool ChartMarkersEnabled
        {
            get
            {
                return CurrentConfig.SignalView.ShowChartMarkers;
            }

            set
            {
                CurrentConfig.SignalView.ShowChartMarkers = value;
                OnPropertyChanged(() => ChartMarkersEnabled);
            }
        }

        /// <summary>
        /// <c>True</c> if the chart should display the TransitTime annotations, <c>false</c> otherwise.
        /// </summary>
        public bool ChartTransitTimeEnabled
        {
            get
            {
                return CurrentConfig.SignalView.ShowMeasuredTransitTime;
            }

            set
            {
                CurrentConfig.SignalView.ShowMeasuredTransitTime = value;
                OnPropertyChanged(() => ChartTransitTimeEnabled);
                // The hidden flag is derived from this setting, so its change must be raised too.
                // The same applies to the time delta flag below.
                OnPropertyChanged(() => IsMeasuredTransitTimeHidden);
            }
        }

        /// <summary>
        /// <c>True</c> if the chart should display the time delta measurement, <c>false</c> otherwise.
        /// </summary>
        public bool ChartTimeDeltaMeasurementEnabled
        {
            get
            {
                return CurrentConfig.SignalView.EnableTimeDeltaMeasurement;
            }

            set
            {
                CurrentConfig.SignalView.EnableTimeDeltaMeasurement = value;
                OnPropertyChanged(() => ChartTimeDeltaMeasurementEnabled);
                OnPropertyChanged(() => IsTimeDeltaMeasurementHidden);
            }
        }

        /// <summary>
        /// <c>True</c> if the chart should keep the current time axis bounds, <c>false</c> otherwise.
        /// </summary>
        public bool KeepTimeAxisBounds
        {
            get
            {
                return CurrentConfig.SignalView.KeepTimeAxisBounds;
            }

            set
            {
                CurrentConfig.SignalView.KeepTimeAxisBounds = value;
                OnPropertyChanged(() => KeepTimeAxisBounds);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the TransitTime annotations should be hidden.
        /// </summary>
        public bool IsMeasuredTransitTimeHidden
        {
            get
            {
                if (!ChartTransitTimeEnabled)
                {
                    return true;
                }

                if (m_SelectedSnap == null)
                {
                    return true;
                }

                // do not display for custom snaps
                if (m_SelectedSnap.SignalSnapModel.Caller != ESignalSnapCaller.TransitTime)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the TimeDelta annotations should be hidden.
        /// </summary>
        public bool IsTimeDeltaMeasurementHidden
        {
            get
            {
                if (!ChartTimeDeltaMeasurementEnabled)
                {
                    return true;
                }

                if (m_SelectedSnap == null)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets or sets the current position of the TimeDelta annotation, used to fire property changed event only when needed.
        /// </summary>
        public double DeltaPosition
        {
            get
            {
                return m_DeltaPosition;
            }

            set
            {
                // Exact comparison: any different value, however small the difference, raises the
                // change event.
                if (value != m_DeltaPosition)
                {
                    m_DeltaPosition = value;
                    OnPropertyChanged(() => DeltaPosition);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="DoubleRange"/> of the shown time axis.
        /// </summary>
        public DoubleRange VisibleXRange
        {
            get
            {
                return m_VisibleXRange;
            }

            set
            {
                if (value == m_VisibleXRange)
                {
                    return;
                }

                m_VisibleXRange = value;
                OnPropertyChanged(() => VisibleXRange);
            }
        }

        /// <summary>
        /// Sets the selected snap in the root view model if needed.
        /// </summary>
        /// <param name="snapVM">The <see cref="SignalSnapViewModel"/> to set.</param>
        public void SetSnap(SignalSnapViewModel snapVM)
        {
            if ((SelectedSnap != null) && SelectedSnap == snapVM)
            {
                return;
            }

            // just update the SignalView chart if needed
            SelectedSnap = snapVM;
        }

        /// <summary>
        /// Updates the enabled state of the child tabs.
        /// </summary>
        public override void UpdateEnabledState()
        {
            /// Tab only useful when a device has been connected
            if (HasActiveDeviceData && ActiveDeviceData.SignalSnaps.Any())
            {
                // The tab is enabled if snaps are already loaded, or if the connected device can
                // read snaps.
                IsEnabled = true;
            }
            else if (HasActiveDeviceData && ActiveDeviceControl.IsReadSnapsSupported)
            {
                IsEnabled = true;
            }
            else
            {
                IsEnabled = false;
            }
        }

        /// <summary>
        /// Writes the <see cref="ISignalViewConfig"/> part of the application configuration.
        /// </summary>
        public override void WriteConfiguration()
        {
            // Before lazy initialization the expander fields still hold their defaults. Writing
            // them then would overwrite the saved states.
            if (InitializationState != InitializeState.LazyInitialized)
            {
                return;
            }

            ISignalViewConfig signalViewConfig = CurrentConfig.SignalView;
            signalViewConfig.IsSnapShotsExpanded = IsSnapShotsExpanded;
            signalViewConfig.IsParametersExpanded = IsParametersExpanded;
        }

        /// <summary>
        /// Resets the collection of pressure levels data in the signal view and all the <see cref="SignalSnapViewModel"/>.
        /// </summary>
        protected override void Reset()
        {
            /// Refresh Snaps
            OnPropertyChanged(() => Snaps);

            // to refresh SignalView labels
            SelectedSnap = null;
        }

        /// <summary>
        /// Lazy initialization of this <see cref="SignalViewModel"/>.
        /// </summary>
        protected override void LazyInitialize()
        {
            ISignalViewConfig signalViewConfig = CurrentConfig.SignalView;

            // The expander states are restored before a snap is selected, because selecting a snap
            // raises several change events.
            IsSnapShotsExpanded = signalViewConfig.IsSnapShotsExpanded;
            IsParametersExpanded = signalViewConfig.IsParametersExpanded;

            // messages loaded, update collection of pressure levels data in the signal view and all the SignalSnapVM
            if (Snaps.Count > 0)
            {
                // The last snap in the list is selected initially, which applies the axis logic of
                // SelectedSnap.
                SelectedSnap = Snaps.Last();
            }

            // Both flags depend on configuration and selection, which are only available now, so
            // bindings are refreshed explicitly.
            OnPropertyChanged(() => IsMeasuredTransitTimeHidden);
            OnPropertyChanged(() => IsTimeDeltaMeasurementHidden);

            UpdateSnapParameters();
        }

        /// <summary>
        /// Method defining re-initialization logic.
        /// </summary>
        protected override void ReInitialize()
        {
            UpdateSnapParameters();
        }

        /// <summary>
        /// Handles active selection changes by updating parameter tree.
        /// </summary>
        /// <param name="dataSet">DataSet of new active selection. Can be null.</param>
        protected override void ActiveSelectionChanged(DataSetViewModel dataSet)
        {
            if (dataSet != null)
            {
                // Always remove previous event listener (avoid double subscription if called multiple times)
                dataSet.DataSet.LogicSetup.SetupValueChanged -= SetupValueChanged;
                dataSet.DataSet.LogicSetup.SetupValueChanged += SetupValueChanged;
            }

            // Parameter trees are rebuilt before the base handler runs.
            UpdateSnapParameters();
            base.ActiveSelectionChanged(dataSet);
        }

        /// <summary>
        /// Handles new Signal snaps by updating parameter tree.
        /// </summary>
        protected override void SignalSnapsChanged()
        {
            UpdateSnapParameters();
            OnPropertyChanged(() => Snaps);

            // to refresh SignalView labels
            SelectedSnap = Snaps.Any() ? Snaps.Last() : null;

            base.SignalSnapsChanged();
        }

        /// <summary>
        /// Handles changes of the setup (from occurrences), and updates parameter tree
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Empty event args.</param>
        private void SetupValueChanged(object sender, EventArgs e)
        {
            UpdateSnapParameters();
        }

        private void UpdateSnapParameters()
        {
            // Trees are rebuilt only while the tab is active. ReInitialize rebuilds them when the
            // tab returns.
            if (!IsActive)
            {
                return;
            }

            foreach (SignalSnapViewModel snap in Snaps)
            {
                snap.BuildParameterTree();
            }
        }

        /// <summary>
        /// Creates a <see cref="IEnumerable{ImageContext}"/> that contains all the <see cref="ImageContext"/>
        /// activated by the user.
        /// </summary>
        /// <returns>The <see cref="IEnumerable{ImageContext}"/> for the export.</returns>
        private IEnumerable<ImageContext> CreateSnapImageContext()
        {
            // With captions hidden, the sequence is empty.
            if (CopyToClipBoardViewModel.IsImageContextVisible)
            {
                // Add the image context that comes from the corresponding check boxes.
                if (CopyToClipBoardViewModel.ShowNameOfDataSource)
                {
                    // The sequence is lazy. The checkboxes and SelectedSnap are read when it is
                    // enumerated, not when it is created, so SelectedSnap must still be set at
                    // that time.
                    yield return new ImageContext(Localization.UI.UI.CopyToClipboardShowNameOfDataSource, SelectedSnap.DeviceDataName);
                }

                if (CopyToClipBoardViewModel.ShowNoOfMeasSeries)
                {
                    yield return new ImageContext(Localization.UI.UI.CopyToClipboardShowNoOfMeasSeries, SelectedSnap.MeasuringPointName);
                }

                if (CopyToClipBoardViewModel.ShowDateOfMeasurement)
                {
                    yield return new ImageContext(Localization.UI.UI.CopyToClipboardShowDateOfMeasurement, SelectedSnap.Time);
                }
            }
        }

        /// <summary>
        /// Export the model to the windows clip board.
        /// </summary>
        private void OnExportToClipboardCommand()
        {
            // The command can be invoked without a prior can-execute check, so the null selection
            // is guarded here as well.
            if (SelectedSnap == null)
            {
                return;
            }

            // The current visible range is passed so the copied chart shows the same time window
            // as the screen.
            var signalSnap = new ExportSignalSnapViewModel(SelectedSnap, m_VisibleXRange, ChartTransitTimeEnabled, ChartMarkersEnabled,
                                                           (int)CopyToClipBoardViewModel.ExportSize.Width, (int)CopyToClipBoardViewModel.ExportSize.Height,
                                                           CreateSnapImageContext());
            signalSnap.CopyToClipboard((int)CopyToClipBoardViewModel.ExportSize.Width, (int)CopyToClipBoardViewModel.ExportSize.Height);
        }

        /// <summary>
        /// Gets a value indicating whether the command to export to clip board can be executed.
        /// </summary>
        /// <returns><c>True</c> if a <see cref="SignalSnapViewModel"/> is selected, <c>false</c> otherwise.</returns>
        private bool OnCanExportToClipboardCommand()
        {
            return SelectedSnap != null;
        }
        
        #region members

        private SignalSnapViewModel m_SelectedSnap;

        private bool m_IsSnapShotsExpanded;

        private bool m_IsParametersExpanded;

        private double m_DeltaPosition;

        private DoubleRange m_VisibleXRange;
        #endregion        
    }
}
