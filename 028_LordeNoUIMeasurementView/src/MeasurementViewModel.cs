namespace LordeNo.UI.MeasurementView
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Configuration.Contracts;
    using Contracts.Common;
    using DataView;
    using Localization.UI;
    using Logicanalyser;
    using Common;
    using TotalizerLog;

    /// <summary>
    /// Implements the data analysis by providing all relevant tasks.
    /// </summary>
    public class MeasurementViewModel : TabViewModelBase
    {
        #region Fields

        /// <summary>
        /// The measurement tabs.
        /// </summary>
        private ObservableCollection<ViewModelBase> m_MeasurementTabs;

        /// <summary>
        /// The active measurement tab.
        /// </summary>
        private ViewModelBase m_ActiveMeasureTab;
        
        /// <summary>
        /// Indicates whether the damping values are currently updating.
        /// </summary>
        private bool m_DampingUpdating;

        /// <summary>
        /// The damping log value.
        /// </summary>
        private double m_DampingLog;

        /// <summary>
        /// The damping value.
        /// </summary>
        private int m_DampingActual;

        /// <summary>
        /// The data view tab.
        /// </summary>
        private readonly DataViewModel m_DataViewModel;

        /// <summary>
        /// The totalizer log tab.
        /// </summary>
        private readonly TotalizerLogViewModel m_TotalizerViewModel;

        /// <summary>
        /// The logic analyser tab.
        /// </summary>
        private readonly LogicanalyserViewModel m_LogicanalyserViewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementViewModel"/> class.
        /// </summary>
        public MeasurementViewModel() : base(TabTypes.MeasurementView, TabUpdateType.DataSet, () => UI.MeasurementView, true, true, true)
        {
            // The designer has no data or configuration, so every field stays null there.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                return;
            }
            MeasurementTabs = new ObservableCollection<ViewModelBase>();
            MeasurementExport = new MeasurementExportViewModel();
            ChannelFilter = new MeasurementChannelSelectionViewModel
            {
                IsColorFull = false
            };
            m_DataViewModel = new DataViewModel(ChannelFilter) {IsVisible = true};
            m_TotalizerViewModel = new TotalizerLogViewModel(ChannelFilter) {IsVisible = !CommonData.IsReader};
            m_LogicanalyserViewModel = new LogicanalyserViewModel(ChannelFilter) {IsVisible = !CommonData.IsReader};
            m_MeasurementTabs.Add(m_DataViewModel);
            m_MeasurementTabs.Add(m_TotalizerViewModel);
            m_MeasurementTabs.Add(m_LogicanalyserViewModel);
            if (!CommonData.IsReader)
            {
                // Only subscribed when not a reader, because in reader mode the logic analyser is
                // never visible.
                m_LogicanalyserViewModel.VisibilityChangedEvent += Logicanalyser_VisibilityChanged;
            }
            AddTabCommand = new RelayCommandWithParameter(OnAddTab, OnCanAddTab, Logic.ApplicationReportManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The logarithmic damping interval.
        /// </summary>
        public double DampingLogInterval { get; private set; }

        /// <summary>
        /// The logarithmic damping minimum.
        /// </summary>
        public double DampingLogMin { get; private set; }

        /// <summary>
        /// The logarithmic damping maximum.
        /// </summary>
        public double DampingLogMax { get; private set; }

        /// <summary>
        /// The linear damping interval in seconds.
        /// </summary>
        public int DampingLinInterval { get; private set; }

        /// <summary>
        /// The linear damping minimum.
        /// </summary>
        public int DampingLinMin { get; private set; }

        /// <summary>
        /// The linear damping maximum.
        /// </summary>
        public int DampingLinMax { get; private set; }

        /// <summary>
        /// The channel filter for this measurement view model.
        /// </summary>
        public ChannelSelectionViewModel ChannelFilter { get; private set; }
        
        /// <summary>
        /// The measurement tabs.
        /// </summary>
        public ObservableCollection<ViewModelBase> MeasurementTabs
        {
            get { return m_MeasurementTabs; }
            private set
            {
                if (m_MeasurementTabs == value)
                {
                    return;
                }
                if (m_MeasurementTabs != null)
                {
                    m_MeasurementTabs.CollectionChanged -= OnMeasurementTabsCollectionChanged;
                }
                if (value != null)
                {
                    value.CollectionChanged += OnMeasurementTabsCollectionChanged;
                }
                m_MeasurementTabs = value;
                OnPropertyChanged(() => MeasurementTabs);
            }
        }

        /// <summary>
        /// The active measurement tab.
        /// </summary>
        public ViewModelBase ActiveMeasureTab
        {
            get { return m_ActiveMeasureTab; }
            set
            {
                using (new PerformanceLogger("ActiveMeasureTab", 10, false))
                {
                    if (m_ActiveMeasureTab == value)
                    {
                        return;
                    }
                    m_ActiveMeasureTab = value;
                    OnPropertyChanged(() => ActiveMeasureTab);
                    if (IsActive && !IsResetting)
                    {
                        UpdateActiveTab();
                    }
                }
            }
        }

        /// <summary>
        /// The logarithmic damping value.
        /// </summary>
        public double DampingLog
        {
            // The field may sit outside the range set in Initialize, such as a restored configured
            // value, so the getter clamps to the log range on every read.
            get { return Math.Max(DampingLogMin, Math.Min(DampingLogMax, m_DampingLog)); }
            set
            {
                if (m_DampingUpdating)
                {
                    return;
                }
                if (m_DampingLog == value)
                {
                    return;
                }
                // Stops the DampingLog and ActualDamping setters from feeding each other through
                // bindings while one update runs. The flag is cleared only in the dispatcher
                // callback queued by UpdateDamping, so until that runs, further input to either
                // setter is dropped.
                m_DampingUpdating = true;
                m_DampingLog = value;
                // -0.1 is DampingLogMin, so the lowest slider position maps to zero damping
                // instead of 10^-0.1 rounded to one interval.
                if (m_DampingLog == -0.1)
                {
                    m_DampingActual = 0;
                }
                else
                {
                    // Log to linear: the cast applies only to the rounded power, then the result
                    // is scaled by DampingLinInterval. Example: interval 2 s, log 1.0 gives
                    // (int)(10 + 0.5) = 10, times 2 = 20.
                    m_DampingActual = (int) (Math.Pow(10, m_DampingLog) + 0.5) * DampingLinInterval;
                }
                OnPropertyChanged(() => ActualDamping);
                OnPropertyChanged(() => DampingLog);
                UpdateDamping();
            }
        }

        /// <summary>
        /// The actual damping value.
        /// </summary>
        public int ActualDamping
        {
            // Clamped to the linear range on read. The raw m_DampingActual is what goes to the
            // tabs and to the configuration.
            get { return Math.Max(DampingLinMin, Math.Min(DampingLinMax, m_DampingActual)); }
            set
            {
                if (m_DampingUpdating)
                {
                    return;
                }
                if (m_DampingActual == value)
                {
                    return;
                }
                m_DampingUpdating = true;
                m_DampingActual = value;
                // Linear to log: the division is integer division before Log10. Example: interval
                // 2, actual 25 gives 25 / 2 = 12, log10(12) ≈ 1.08. A DampingLinInterval of 0
                // gives a log value of 0.
                m_DampingLog = m_DampingActual == 0 || DampingLinInterval == 0 ? 0 : Math.Log10(m_DampingActual / DampingLinInterval);
                OnPropertyChanged(() => DampingLog);
                OnPropertyChanged(() => ActualDamping);
                UpdateDamping();
            }
        }

        /// <summary>
        /// Whether the damping MinMax-filter is enabled or not. 
        /// </summary>
        public bool DampingEnabled
        {
            get
            {
                if (!HasActiveDataSet)
                {
                    return false;
                }
                if (ActiveDataSet.IsLive)
                {
                    return false;
                }
                if (m_ActiveMeasureTab == m_DataViewModel)
                {
                    return false;
                }
                if (m_ActiveMeasureTab == m_TotalizerViewModel)
                {
                    return false;
                }
                if (m_ActiveMeasureTab == m_LogicanalyserViewModel)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The measurement ViewModel used to export images and data.
        /// </summary>
        public MeasurementExportViewModel MeasurementExport { get; private set; }

        /// <summary>
        /// The command to add a new measurement tab.
        /// </summary>
        public ICommand AddTabCommand { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Updates the enabled state of the tab. This will be called if another task is set to busy.
        /// </summary>
        public override void UpdateEnabledState()
        {
            IsEnabled = HasActiveNonSetupDataSet;
        }

        /// <summary>
        /// Writes the ViewModel's settings to the configuration file structure.
        /// </summary>
        public override void WriteConfiguration()
        {
            // Nothing is written before the first initialization, so a saved configuration is not
            // overwritten with empty values.
            if (InitializationState == InitializeState.Uninitialized)
            {
                return;
            }
            using (var suspender = ConfigManager.SuspendChangeNotifications(false))
            {
                var config = CurrentConfig.MeasurementView;
                // Single tabs are written again from scratch in collection order, so their saved
                // order follows the tab order.
                config.ClearSingleMeasurementTabViewConfigs();
                config.Damping = m_DampingActual;
                config.ChannelConfig = ChannelFilter.ChannelConfig;
                // Placeholder so the setting is always written. Initialize treats it as not
                // matching any tab unless one has that display name.
                config.ActiveSingleMeasurementTab = "N/A";
                if (m_ActiveMeasureTab != null)
                {
                    config.ActiveSingleMeasurementTab = m_ActiveMeasureTab.DisplayName;
                }
                foreach (var vm in MeasurementTabs)
                {
                    var singleTab = vm as SingleMeasurementTabViewModel;
                    if (singleTab == null)
                    {
                        continue;
                    }
                    var singleTabConfig = config.AddNewSingleMeasurementTabViewConfig();
                    singleTab.WriteToConfiguration(singleTabConfig);
                }
            }
        }

        /// <summary>
        /// Resets this instance to the state before a data set was available.
        /// </summary>
        protected override void Reset()
        {
            // Goes through the setter, so this is dropped while a damping update is still pending.
            ActualDamping = 0;
            // Copied into a list first, because removing while enumerating the observable
            // collection would throw. ActiveMeasureTab is cleared before removal so no removed tab
            // stays active.
            var singleTabs = m_MeasurementTabs.OfType<SingleMeasurementTabViewModel>().ToList();
            ActiveMeasureTab = null;
            foreach (var singleTab in singleTabs)
            {
                singleTab.ResetTab();
                m_MeasurementTabs.Remove(singleTab);
            }
        }

        /// <summary>
        /// Initializes this instance when a data set becomes active. This method has to initialize all data items independently from the view visibility.
        /// </summary>
        protected override void Initialize()
        {
            // Point spacing rounded to whole seconds. Example: 0.4 s rounds to 0, which makes
            // DampingLinMax 0 and DampingLogMax 0, and the linear to log conversion then yields
            // 0.
            DampingLinInterval = (int) (ActiveDataSet.PointDistance.TotalSeconds + 0.5);
            DampingLinMin = 0;
            DampingLinMax = DampingLinInterval * ActiveDataSet.Infos.PointCount;
            OnPropertyChanged(() => DampingLinInterval);
            OnPropertyChanged(() => DampingLinMin);
            OnPropertyChanged(() => DampingLinMax);

            DampingLogInterval = 0.1;
            DampingLogMin = -0.1;
            // Number of intervals on a log scale. Example: interval 2, 500 points gives max 1000
            // and log10(500) ≈ 2.70. Zero max is special-cased because Log10(0) is negative
            // infinity.
            DampingLogMax = DampingLinMax == 0 ? 0 : Math.Log10(DampingLinMax / DampingLinInterval);
            OnPropertyChanged(() => DampingLogInterval);
            OnPropertyChanged(() => DampingLogMin);
            OnPropertyChanged(() => DampingLogMax);

            var config = CurrentConfig.MeasurementView;
            // -1 differs from any damping the configuration can hold, so the ActualDamping setter
            // below never skips on equality. m_DampingUpdating is cleared in case a previous
            // dispatcher callback has not run yet.
            m_DampingActual = -1;
            m_DampingUpdating = false;
            ActualDamping = config.Damping;

            // The channel configuration must be set before Initialize, and before the single tabs
            // are built, because they share this filter.
            ChannelFilter.ChannelConfig = config.ChannelConfig;
            ChannelFilter.Initialize();
            foreach (var configuration in config.SingleMeasurementTabViewConfigs)
            {
                var singleTab = new SingleMeasurementTabViewModel(this, MeasurementExport, ChannelFilter);
                // Added before ReadFromConfiguration, so the collection handler has already given
                // the tab the current damping.
                m_MeasurementTabs.Add(singleTab);
                singleTab.ReadFromConfiguration(configuration);
            }

            var newActiveMeasureTab = m_MeasurementTabs.FirstOrDefault(oneElem => oneElem.DisplayName == config.ActiveSingleMeasurementTab);
            // Tabs are matched by DisplayName. If nothing matches, including the "N/A" written
            // when no tab was active, the data tab is chosen.
            ActiveMeasureTab = newActiveMeasureTab ?? m_DataViewModel;
            MeasurementExport.Initialize();
        }
        
        /// <summary>
        /// Is called after the ViewModel is initialized and the tabs shows up for the first time.  This method has to initialize all data items that depend on the view visibility.
        /// </summary>
        protected override void LazyInitialize()
        {
            UpdateActiveTab();
        }

        /// <summary>
        /// Is called when the view is initialized again after it was already displayed. This method has to initialize all data items that depend on the view visibility.
        /// </summary>
        protected override void ReInitialize()
        {
            UpdateActiveTab();
        }

        /// <summary>
        /// Indicates that the selected range has been changed, when the data view model is the same.
        /// </summary>
        public override void SelectedRangeChanged()
        {
            if (!IsActive)
            {
                return;
            }
            var singleTab = m_ActiveMeasureTab as SingleMeasurementTabViewModel;
            if (singleTab == null)
            {
                return;
            }
            singleTab.CalculateStatisticsLazy();
        }

        /// <summary>
        /// Is called when this tab becomes deactivated.
        /// </summary>
        protected override void TabWasDeactivated()
        {
            m_DataViewModel.IsActive = false;
            m_TotalizerViewModel.IsActive = false;
            m_LogicanalyserViewModel.IsActive = false;
            // Without a data set there are no single tabs to reset.
            if (!HasActiveDataSet)
            {
                return;
            }
            DeactivateAllDampings();
        }

        /// <summary>
        /// Is called when the visibility of the logic analyser tab is changed.
        /// </summary>
        private void Logicanalyser_VisibilityChanged(object sender, EventArgs e)
        {
            if (m_ActiveMeasureTab != m_LogicanalyserViewModel)
            {
                return;
            }
            if (m_LogicanalyserViewModel.IsVisible)
            {
                return;
            }
            // The backing field is used so the setter's UpdateActiveTab is skipped. Only the
            // active flags of the two affected tabs are changed.
            m_ActiveMeasureTab = m_DataViewModel;
            OnPropertyChanged(() => ActiveMeasureTab);
            m_DataViewModel.IsActive = true;
            m_LogicanalyserViewModel.IsActive = false;
        }

        /// <summary>
        /// Is called when the content of the measurement tabs collection is changed.
        /// </summary>
        private void OnMeasurementTabsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only the first new item is inspected. Single Add calls raise one item per
                    // event.
                    var tab = e.NewItems[0] as SingleMeasurementTabViewModel;
                    if (tab == null)
                    {
                        break;
                    }
                    tab.SetDamping(m_DampingActual);
                    break;
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds a new measurement tab with presets entered by the user.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void OnAddTab(object parameter)
        {
            m_MeasurementTabs.Add(new SingleMeasurementTabViewModel(this, MeasurementExport, ChannelFilter));
            ActiveMeasureTab = m_MeasurementTabs[m_MeasurementTabs.Count - 1];
        }
        
        /// <summary>
        /// Returns whether a new measurement tab can be added
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private bool OnCanAddTab(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Updates the damping for the active measure tab.
        /// </summary>
        private void UpdateDamping()
        {
            // Runs at ApplicationIdle, so the tab gets the damping after pending binding updates.
            // Clearing m_DampingUpdating here re-opens both setters only after that.
            BeginInvoke(new Action(() =>
            {
                if (m_ActiveMeasureTab != null)
                {
                    var singleTab = m_ActiveMeasureTab as SingleMeasurementTabViewModel;
                    if (singleTab != null)
                    {
                        singleTab.SetDamping(m_DampingActual);
                    }
                }
                m_DampingUpdating = false;
            }), DispatcherPriority.ApplicationIdle, null);
        }
        
        /// <summary>
        /// Updates the active tab.
        /// </summary>
        private void UpdateActiveTab()
        {
            if (m_ActiveMeasureTab == null)
            {
                return;
            }

            // The saved or chosen tab may be hidden, for example the totalizer or logic analyser
            // in reader mode. The field is set directly to avoid going back through the setter,
            // and it can end up null if no tab is visible.
            if (!m_ActiveMeasureTab.IsVisible)
            {
                m_ActiveMeasureTab = m_MeasurementTabs.FirstOrDefault(t => t.IsVisible);
                OnPropertyChanged(() => ActiveMeasureTab);
            }
            OnPropertyChanged(() => DampingEnabled);
            var actual = m_DampingActual;
            // Live data sets get no damping, matching DampingEnabled, which is false for live
            // sets.
            if (ActiveDataSet.IsLive)
            {
                actual = 0;
            }
            m_DataViewModel.IsActive = m_ActiveMeasureTab == m_DataViewModel;
            m_TotalizerViewModel.IsActive = m_ActiveMeasureTab == m_TotalizerViewModel;
            m_LogicanalyserViewModel.IsActive = m_ActiveMeasureTab == m_LogicanalyserViewModel;
            // The built-in tabs show no damping, so all single tabs are reset to 0 to leave none
            // of them filtered in the background.
            if (m_DataViewModel.IsActive || m_TotalizerViewModel.IsActive || m_LogicanalyserViewModel.IsActive)
            {
                DeactivateAllDampings();
                return;
            }

            var singleTab = m_ActiveMeasureTab as SingleMeasurementTabViewModel;
            if (singleTab == null)
            {
                return;
            }
            // If LazyInitialize returns false, the tab is assumed to have been set up before, so
            // statistics are recalculated and the damping applied again.
            if (!singleTab.LazyInitialize(actual))
            {
                singleTab.CalculateStatistics();
                singleTab.SetDamping(actual);
            }
        }

        /// <summary>
        /// Deactivates all dampings and sets the damping value to 0.
        /// </summary>
        private void DeactivateAllDampings()
        {
            foreach (var tab in MeasurementTabs)
            {
                var singleTab = tab as SingleMeasurementTabViewModel;
                singleTab?.SetDamping(0);
            }
        }
        #endregion
    }
}
