/*
 * Builds and runs the main window's state: it fixes the edition, sets up the logic layer, fills
 * the tab list to match the edition and keeps one tab selected and active. Events from the shared
 * CommonData object reach this class as dialog requests, title changes, overview refreshes and a
 * request to show a signal snap. Reading configuration sets the language and splits the window
 * between content and overview. Writing configuration stores the split, window placement and
 * connection settings; it runs when the Configuration tab opens and when the window closes.
 * Defining READER here keeps the call to ApplyReaderSetting, so the edition is set to Reader
 * before any IsReader check.
 */
#define READER

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Logic;
using LordeNo.Logic.Models;
using LordeNo.UI.Common;
using LordeNo.UI.Configuration;
using LordeNo.UI.Diagnostics;
using LordeNo.UI.SetupView;
using LordeNo.UI.SignalView;
using LordeNo.UI.TrendView;
using LordeNo.UI.DataSource;
using LordeNo.UI.MeasurementView;
using LordeNo.UI.Report;
using GardeVik.Tools.TraceLog;

namespace LordeNo.UI.Host
{
    using UI = LordeNo.Localization.UI.UI;

    public class MainWindowViewModel : SelectionViewModelBase
    {
        #region Constructor, Member Variables, Destructor

        /// <summary>
        /// One static trace source is shared by every instance and used only by SetLanguage.
        /// </summary>
        private static readonly Source s_Log = new Source("UI.Host.MainWindowViewModel");

        /// <summary>
        /// Window title text appended after the base product name; RequestUpdateWindowTitle sets
        /// it, and it stays null until then, which appends nothing.
        /// </summary>
        private string m_TitleContext;
        private readonly AboutBoxViewModel m_AboutBoxViewModel;
        private TabViewModelBase m_SelectedTabViewModel;
        private GridLength m_ContentSize;
        private GridLength m_OverviewSize;
        private bool m_IsClosedByErrorHandling;
        /// <summary>
        /// Product version read from the executing assembly's file version info; it is handed to
        /// Logic and used to tag prerelease titles.
        /// </summary>
        private readonly Version m_LordeNoVersion;

        public MainWindowViewModel(ILogic logic = null)
            : base(string.Empty)
        {
            // In the designer the constructor stops here, so the logic, tab list and commands all
            // stay null.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                return;
            }

            // This must run first: the IsOEM and IsReader checks below and the tab list depend on
            // the edition it sets.
            ApplyReaderSetting();

            if (CommonData.IsOEM)
            {
                Localizator.Replacements.Add(new Tuple<string, string>("LordeNo Reader", "DataViewer"));
                Localizator.Replacements.Add(new Tuple<string, string>("LordeNo", "DataViewer"));
            }

            m_IsClosedByErrorHandling = false;

            var executingAssembly = Assembly.GetExecutingAssembly();
            var versionString = FileVersionInfo.GetVersionInfo(executingAssembly.Location).ProductVersion;
            // Version.Parse throws on a product version that is not a plain dotted number, and
            // construction then fails.
            m_LordeNoVersion = Version.Parse(versionString);

            // Both lambdas run each time they are called, so the working mode follows the current
            // edition and the current Advanced and Expert flags.
            var workingMode = new ApplicationWorkingMode(
                () => ViewModelBase.CommonData.IsReader,
                () => ViewModelBase.CurrentConfig.GlobalConfig.EnableAdvancedFeatures && ViewModelBase.CurrentConfig.GlobalConfig.EnableExpertSettings);

            // A caller can pass its own ILogic; with null, a new Logic is built from the version
            // and working mode.
            CommonData.Initialize(logic ?? new LordeNo.Logic.Logic(m_LordeNoVersion, workingMode));

            // Subscribe to Events
            CommonData.RequestOpenDialog += CommonData_RequestOpenDialog;
            CommonData.RequestUpdateWindowTitle += CommonData_RequestUpdateWindowTitle;
            CommonData.RequestUpdateOverviewChart += CommonData_RequestUpdateOverviewChart;
            CommonData.RequestShowSnap += CommonData_RequestShowSnap;

            // Binding to page sources
            MainTabItems = new ObservableCollection<TabViewModelBase>();
            TabItemsView = CollectionViewSource.GetDefaultView(MainTabItems);
            // The handler commits pending edits in the data set views before the selection leaves
            // the Data Source tab.
            TabItemsView.CurrentChanging += TabItemsView_CurrentChanging;
            MainTabItems.Add(new DataSourceViewModel());
            // Reader builds have no Report, Trend, Diagnostics or Signal tabs, so a full build has
            // eight tabs and a Reader build has four.
            if (!CommonData.IsReader)
            {
                MainTabItems.Add(new ReportViewModel());
                MainTabItems.Add(new TrendViewModel());
            }

            MainTabItems.Add(new MeasurementViewModel());
            if (!CommonData.IsReader)
            {
                MainTabItems.Add(new DiagnosticsViewModel());
                MainTabItems.Add(new SignalViewModel());
            }

            MainTabItems.Add(new SetupViewModel());

            var configVm = new ConfigurationTabViewModel();
            // Changes saved in the Configuration tab trigger ReadFromConfiguration, which
            // reapplies language, layout and tab settings.
            configVm.ConfigurationChanged += ConfigurationViewModel_ConfigurationChanged;
            MainTabItems.Add(configVm);

            // This goes through the property setter, so the Data Source tab is activated and the
            // overview bindings refresh; no previous tab exists yet to deactivate.
            SelectedTabViewModel = MainTabItems[0];
            AutoUpdateViewModel = new AutoUpdateViewModel();
            ShowHelpCommand = new RelayCommand(OnShowHelpExecuted, Logic.ApplicationReportManager);

            // Set Menu State
            foreach (var oneTab in TabViewModelBase.AllTabs)
            {
                // This loop sets each tab's menu state before ReadFromConfiguration, which calls
                // LordeNoConfigurationChanged on each tab again.
                oneTab.LordeNoConfigurationChanged();
                oneTab.UpdateEnabledState();
            }

            ReadFromConfiguration();
            m_AboutBoxViewModel = new AboutBoxViewModel(Logic.ApplicationReportManager);
        }

        #endregion Constructor, Member Variables, Destructor

        #region Events

        public event EventHandler<RequestOpenDialogEventArgs> RequestOpenDialog;

        #endregion

        #region Properties

        public IApplicationReportManager ApplicationReportManager { get { return Logic.ApplicationReportManager; } }

        public AutoUpdateViewModel AutoUpdateViewModel { get; private set; }

        public ICollectionView TabItemsView { get; private set; }

        public ObservableCollection<TabViewModelBase> MainTabItems { get; private set; }

        public TabViewModelBase SelectedTabViewModel
        {
            get
            {
                return m_SelectedTabViewModel;
            }

            set
            {
                // The previous tab is kept so the selection can be restored if switching fails.
                var oldValue = m_SelectedTabViewModel;

                try
                {
                    // Choosing the tab that is already selected returns early, so its IsActive
                    // flag is not flipped twice.
                    if (m_SelectedTabViewModel == value)
                    {
                        return;
                    }

                    if (m_SelectedTabViewModel != null)
                    {
                        m_SelectedTabViewModel.IsActive = !m_SelectedTabViewModel.IsActive; // set internal flags for selected tab to inactiv
                    }

                    SetSelectedTabViewModel(value);
                }
                catch (Exception e)
                {
                    // A failed switch does not stop the application: it shows a crash report
                    // dialog and then rolls back.
                    var report = ApplicationReportManager.CreateCrashReport(e);
                    var errorWindowViewModel = new ErrorWindowViewModel(UI.ErrorWindowTitle, report, ApplicationReportManager);
                    var errorWindow = new ErrorWindow(errorWindowViewModel);
                    errorWindow.ShowDialog();

                    // On the first selection there is no earlier tab to go back to, so the failing
                    // selection is left in place.
                    if (oldValue == null)
                    {
                        return;
                    }

                    // The tab that failed to activate is set inactive before the old tab is
                    // selected and activated again.
                    if (m_SelectedTabViewModel != null)
                    {
                        m_SelectedTabViewModel.IsActive = false;
                    }

                    SetSelectedTabViewModel(oldValue);
                }
            }
        }

        public string WindowTitle { get { return GetLordeNoBaseTitleName() + m_TitleContext; } }

        private string GetLordeNoBaseTitleName()
        {
            if (CommonData.IsReader)
            {
                return UI.CommonLordeNoReader;
            }

            // An odd minor version marks a prerelease: 3.5.1 has Minor 5 and gives product name,
            // version and prerelease label, while 3.4.0 gives just the product name.
            return m_LordeNoVersion.Minor % 2 != 0
                ? string.Format("{0} {1} {2}", UI.CommonLordeNo, m_LordeNoVersion, UI.CommonPreRelease)
                : UI.CommonLordeNo;
        }

        /// <summary>
        /// The expanded state is stored in the global config, so it is saved with the configuration
        /// and restored on the next start.
        /// </summary>
        public bool IsGlobalTimeRangeExpanded
        {
            get
            {
                return ViewModelBase.CurrentConfig.GlobalConfig.IsTimeRangeExpanded;
            }

            set
            {
                ViewModelBase.CurrentConfig.GlobalConfig.IsTimeRangeExpanded = value;
                OnPropertyChanged(() => IsGlobalTimeRangeExpanded);
            }
        }

        public bool IsSelectSeriesExpanded
        {
            get
            {
                return ViewModelBase.CurrentConfig.GlobalConfig.IsSelectSeriesExpanded;
            }

            set
            {
                ViewModelBase.CurrentConfig.GlobalConfig.IsSelectSeriesExpanded = value;
                OnPropertyChanged(() => IsSelectSeriesExpanded);
            }
        }

        public GridLength ContentSize
        {
            get
            {
                return m_ContentSize;
            }

            set
            {
                // Equal values return early, so bindings only get notified on a real change.
                if (value == m_ContentSize)
                {
                    return;
                }

                m_ContentSize = value;
                OnPropertyChanged(() => ContentSize);
            }
        }

        public GridLength OverviewSize
        {
            get
            {
                return m_OverviewSize;
            }

            set
            {
                if (value == m_OverviewSize)
                {
                    return;
                }

                m_OverviewSize = value;
                OnPropertyChanged(() => OverviewSize);
            }
        }

        public GridLength CurrentOverviewSize
        {
            get
            {
                // Collapse the overview column when there is nothing to show, while OverviewSize
                // keeps the width to restore.
                return ShowOverview ? m_OverviewSize : new GridLength(0);
            }

            set
            {
                // A zero width from the view is not stored, so OverviewSize keeps the width that
                // is restored when the overview reappears.
                if (value.Value != 0)
                {
                    OverviewSize = value;
                }

                OnPropertyChanged(() => CurrentOverviewSize);
            }
        }

        public bool ShowOverview
        {
            get
            {
                // The overview shows only with an active data set and only on tabs that allow it.
                return HasActiveDataSet && m_SelectedTabViewModel.ShowOverview;
            }
        }

        public bool EnableCompareColumn
        {
            get
            {
                if (CommonData.IsReader)
                {
                    return false;
                }

                if (!m_SelectedTabViewModel.CanCompare)
                {
                    return false;
                }

                // Outside Reader builds and on tabs that can compare, the column is on when there
                // is no device data or when none of its data sets is live.
                return !HasActiveDeviceData ||
                    !ActiveDeviceData.DataSets.Any(ds => ds.IsLive);
            }
        }

        public bool EnableSetupSelection
        {
            get
            {
                // Setup selection is off on the Measurement, Report and Data Source tabs and on
                // for every other tab.
                return m_SelectedTabViewModel.TabTyp != TabTypes.MeasurementView &&
                       m_SelectedTabViewModel.TabTyp != TabTypes.Report &&
                       m_SelectedTabViewModel.TabTyp != TabTypes.DataSource;
            }
        }
 
        public ICommand ShowHelpCommand { get; private set; }
        
        #endregion Properties

        #region Methods

        internal AboutBoxViewModel GetAboutBoxViewModel()
        {
            return m_AboutBoxViewModel;
        }

        /// <summary>
        /// Set to true when the window closes because of an error, which skips the log dump in
        /// MainWindow_Closing.
        /// </summary>
        internal void SetErrorHandlingFlag(bool isClosedByErrorHandling)
        {
            m_IsClosedByErrorHandling = isClosedByErrorHandling;
        }

        #endregion Methods

        #region Callbacks

        public void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // showstopper: check if connections are active and the user wants to close them

            var confirmation = true;
            // Pending files are cleared before the checks below, so they are dropped even when
            // closing is cancelled.
            CommonData.PendingFilesToOpen.Clear();
            
            // A copied list is looped over so that the connection collection can change during
            // AllowDiscard.
            var connectionList = CommonData.Connections.ToList();
            foreach (var oneConnection in connectionList)
            {
                var connection = oneConnection.DeviceData;
                if (connection == null)
                {
                    continue;
                }

                // Each connection with device data is asked in turn; the first refusal stops the
                // loop and cancels closing, and later connections are not asked.
                confirmation = connection.AllowDiscard();
                if (!confirmation)
                {
                    break;
                }
            }

            e.Cancel = !confirmation;

            if (!confirmation)
            {
                return;
            }

            // After a close caused by error handling the log dump is skipped here.
            if (!m_IsClosedByErrorHandling)
            {
                ApplicationReportManager.DumpApplicationLogToFileIfItHasErrors();
            }

            // The steps run in order: deactivate the tab, let tabs and the active connection write
            // settings, save to disk, then close connections, which runs last because
            // WriteToConfiguration still reads the active connection.
            m_SelectedTabViewModel.IsActive = false;
            WriteToConfiguration();

            ConfigManager.SaveConfiguration();

            Logic.CloseAllConnections();
        }

        private void CommonData_RequestOpenDialog(object sender, RequestOpenDialogEventArgs e)
        {
            // With no subscriber the request is dropped.
            if (RequestOpenDialog == null)
            {
                return;
            }

            RequestOpenDialog(this, e);
        }

        private void CommonData_RequestUpdateWindowTitle(object sender, RequestUpdateWindowTitleArgs e)
        {
            m_TitleContext = e.NewWindowTitle;
            // WindowTitle is computed, so changing the context must raise the change for it by
            // hand.
            OnPropertyChanged(() => WindowTitle);
        }

        private void CommonData_RequestUpdateOverviewChart(object sender, EventArgs e)
        {
            UpdateOverviewInfos();
        }

        private void CommonData_RequestShowSnap(object sender, RequestSnapVisibilityEventArgs e)
        {
            // switch to signal view
            var signalViewModel = MainTabItems.FirstOrDefault(oneElem => oneElem is SignalViewModel) as SignalViewModel;
            // Reader builds have no Signal tab, so the snap request is ignored there.
            if (signalViewModel == null)
            {
                return;
            }

            if (SelectedTabViewModel != signalViewModel)
            {
                // Assigning through the property keeps the usual activation, overview refresh and
                // crash rollback.
                SelectedTabViewModel = signalViewModel;
            }

            // show snap

            signalViewModel.SetSnap(e.SingalSnapLinkVM.SignalSnapViewModel);
        }

        private void TabItemsView_CurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            if (!e.IsCancelable)
            {
                return; // we only handle cancelable changes, this is the case when the selection changes
            }

            // During CurrentChanging the view still points at the tab being left, so this checks
            // the outgoing tab.
            if (TabItemsView.CurrentItem == null)
            {
                return;
            }

            if (TabItemsView.CurrentItem is DataSourceViewModel)
            {
                if (!HasActiveDeviceData)
                {
                    return;
                }

                // Pending edits and new rows in both the active device's and the virtual
                // connection's data set views are committed before the Data Source tab is left.
                ActiveDeviceData.SelectableDataSetsView.CommitEdit();
                ActiveDeviceData.SelectableDataSetsView.CommitNew();
                CommonData.VirtualConnection.VirtualDeviceData.SelectableAllSetsView.CommitEdit();
                CommonData.VirtualConnection.VirtualDeviceData.SelectableAllSetsView.CommitNew();
            }
        }

        private void ConfigurationViewModel_ConfigurationChanged(object sender, EventArgs e)
        {
            ReadFromConfiguration();
        }

        private void SetSelectedTabViewModel(TabViewModelBase value)
        {
            if (value != null)
            {
                // The incoming tab's IsActive flag is flipped, not set, so a tab that is inactive
                // becomes active.
                value.IsActive = !value.IsActive; // set internal flags for new selection to active
            }

            m_SelectedTabViewModel = value;
            OnPropertyChanged(() => SelectedTabViewModel);
            // EnableSetupSelection depends only on the tab type, so it is raised here and not in
            // UpdateOverviewInfos.
            OnPropertyChanged(() => EnableSetupSelection);

            UpdateOverviewInfos(); // update the overview after selection change

            // Write config to file when opening ConfigTab
            if (m_SelectedTabViewModel is ConfigurationTabViewModel)
            {
                // Opening the Configuration tab first writes current tab and window settings into
                // the config, so the tab shows current values.
                WriteToConfiguration();
            }
        }

        private void ReadFromConfiguration()
        {
            // The language is set before the tabs reread their settings.
            SetLanguage();

            foreach (var oneConnection in CommonData.Connections)
            {
                oneConnection.ReadFromConfiguration();
            }

            foreach (var t in TabViewModelBase.AllTabs)
            {
                t.LordeNoConfigurationChanged();
            }

            UpdateOverviewInfos(); // update needed to initialize channel list in overview

            // The two columns share the window as star weights, so a stored overview share of 0.25
            // gives 0.75* content and 0.25* overview.
            ContentSize = new GridLength(1 - ViewModelBase.CurrentConfig.GlobalConfig.OverViewOverallSize, GridUnitType.Star);
            // The stored overview share is read as a fraction between 0 and 1; the content gets
            // the rest of one star.
            OverviewSize = new GridLength(ViewModelBase.CurrentConfig.GlobalConfig.OverViewOverallSize, GridUnitType.Star);
        }

        private void WriteToConfiguration()
        {
            foreach (var oneTab in TabViewModelBase.AllTabs)
            {
                oneTab.WriteConfiguration();
            }

            // Config change notifications are held back while several values are written, and they
            // stay held back on the early return because the using block still ends.
            using (ViewModelBase.ConfigManager.SuspendChangeNotifications(false))
            {
                // This reverses ReadFromConfiguration: content 3* and overview 1* store 1 / (3 +
                // 1) = 0.25.
                ViewModelBase.CurrentConfig.GlobalConfig.OverViewOverallSize = OverviewSize.Value / (ContentSize.Value + OverviewSize.Value);
                WindowPlacement.GetPlacement(ViewModelBase.CurrentConfig.GlobalConfig.WindowPlacementConfig);
                // Without an active connection only the tab settings, split and window placement
                // are written.
                if (!ViewModelBase.HasActiveConnection)
                {
                    return;
                }

                if (!ViewModelBase.ActiveConnection.IsVirtualConnection)
                {
                    ViewModelBase.ActiveConnection.WriteToConfiguration();
                }
                else
                {
                    // For the virtual connection, the first connection in CommonData.Connections
                    // writes its settings instead.
                    ViewModelBase.CommonData.Connections.First().WriteToConfiguration(); // there is only one virtual connection interanlly
                }
            }
        }

        private void UpdateOverviewInfos()
        {
            // All properties that depend on the active device data, data set or selected tab are
            // raised together so that overview and compare bindings read them again.
            OnPropertyChanged(() => HasActiveDeviceData);
            OnPropertyChanged(() => ActiveDeviceData);
            OnPropertyChanged(() => HasActiveDataSet);
            OnPropertyChanged(() => ActiveDataSet);
            OnPropertyChanged(() => CurrentOverviewSize);
            OnPropertyChanged(() => ShowOverview);
            OnPropertyChanged(() => EnableCompareColumn);
        }

        private void OnShowHelpExecuted()
        {
            HelpProvider.ShowHelp(CommonData.IsReader);
        }

        /// <summary>
        /// Sets the language of the current thread according to the configuration.
        /// </summary>
        private static void SetLanguage()
        {
            var config = ViewModelBase.CurrentConfig.GlobalConfig.LocalizationConfig;
            string languageCodeToSet;
            // Auto detect matches the installed UI culture to the supported cultures by two-letter
            // code, so any German region gives German if German is supported; with no match
            // English is used.
            if (config.AutoDetectLanguage)
            {
                var systemCulture = CultureInfo.InstalledUICulture;
                s_Log.LogInformation(
                    string.Format(
                        "SetLanguage - Auto Language On. System language {0} ({1}) detected.",
                        systemCulture.EnglishName,
                        systemCulture.TwoLetterISOLanguageName));

                var languageToSelect = Localizator.EnglishCulture;
                var systemLanguage =
                    Localizator.Cultures.FirstOrDefault(
                        oneElem => oneElem.TwoLetterISOLanguageName == systemCulture.TwoLetterISOLanguageName);
                if (systemLanguage != null)
                {
                    languageToSelect = systemLanguage;
                    s_Log.LogInformation("SetLanguage - Use system language: " + languageToSelect.Name);
                }
                else
                {
                    s_Log.LogInformation("SetLanguage - Unknown system language. Use " + languageToSelect.Name + " instead.");
                }

                // The detected language is written back into the config, so SelectedLanguage shows
                // the language actually in use.
                ViewModelBase.CurrentConfig.GlobalConfig.LocalizationConfig.SelectedLanguage = languageToSelect.ToString();
                languageCodeToSet = languageToSelect.Name;
            }
            else
            {
                languageCodeToSet = config.SelectedLanguage;
                s_Log.LogInformation("SetLanguage - Auto Language Off. Use language " + languageCodeToSet + " from user config.");
            }

            // Here the lookup is by full culture name, and a name from the user config that
            // matches no supported culture falls back to English with a warning.
            Localizator.CurrentCulture = Localizator.Cultures.FirstOrDefault(oneElem => oneElem.Name == languageCodeToSet);
            if (Localizator.CurrentCulture == null)
            {
                s_Log.LogWarning(string.Format("SetLanguage - Failed to set language {0}", languageCodeToSet));
                Localizator.CurrentCulture = Localizator.EnglishCulture;
            }

            // Only the current thread's formatting culture is set.
            Thread.CurrentThread.CurrentCulture = Localizator.CurrentCulture;
        }

        [Conditional("OEM")]
        private static void ApplyOemSetting()
        {
            CommonData.Edition = LordeNoEdition.OEM;
        }

        /// <summary>
        /// The call to this method is kept only where READER is defined, as it is at the top of
        /// this file.
        /// </summary>
        [Conditional("READER")]
        private static void ApplyReaderSetting()
        {
            CommonData.Edition = LordeNoEdition.Reader;
        }

        #endregion Callbacks
    }
}
