/*
 * Backs the auto-update page of the configuration view by turning the updater's state into a
 * status message, button and hint visibility, and a list of releases to download. Outside the
 * designer it subscribes to the updater's StateChanged event and copies each reported state into
 * m_State on the dispatcher. Most display properties read m_State directly, so they refresh only
 * through the change notifications that OnAutoUpdaterStateChanged raises after every state change.
 * Download and downgrade need the DownloadAvailable state, a selected release, and complete
 * registration data. That data is kept in the global update configuration. Install and cancel
 * switch the updater between ReadyToInstall and InstallOnClose.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq.Expressions;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;

#endregion

namespace LordeNo.UI.Configuration
{
    using UI = global::LordeNo.Localization.UI;

    /// <summary>
    /// The VM for the Configuration View.
    /// </summary>
    public class ConfigurationAutoUpdateSettingsViewModel : ConfigurationViewModelBase
    {
        /// <summary>
        /// Used as the message-box caption on its own for the invalid-selection warning, and as the
        /// prefix in the "{0} - {1}" captions of the downgrade dialogs.
        /// </summary>
        const string LordeNo = "LordeNo";
        /// <summary>
        /// One log source shared by all instances; in this class it only records an invalid release
        /// selection.
        /// </summary>
        static readonly Source s_Log = new Source( "Configuration.ConfigurationAutoUpdateSettingsViewModel" );

        /// <summary>
        /// Main ctor of messages viewmodel.
        /// </summary>
        public ConfigurationAutoUpdateSettingsViewModel( ConfigurationTabViewModel tabViewModel )
            : base( TabTypes.ConfigurationAutoUpdate, () => UI.UI.ConfigurationViewAutoUpdate, false, false )
        {
            // In the designer no updater events are hooked, so m_State keeps its default value and
            // the design-mode branches of the properties supply the sample values instead.
            if ( !DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
            {
                // Every state-dependent property, the status message and the release list are
                // refreshed from this event. The handler moves the work onto the dispatcher.
                Logic.AutoUpdater.StateChanged += OnAutoUpdaterStateChanged;
            }

            // The collection must exist before FillAvailableAutoUpdateVersions runs, because that
            // method clears and refills it and then selects its first entry.
            m_ConfigurationTabViewModel = tabViewModel;
            m_AutoUpdateReleases = new ObservableCollection<AutoUpdateReleaseValue>();
            FillAvailableAutoUpdateVersions();

            // initialize commands
            CheckForUpdateNowCommand = new RelayCommand( OnCheckForUpdateNow, CheckForUpdateNowCanExecute, Logic.ApplicationReportManager );
            DownloadUpdateCommand = new RelayCommand( OnDownloadUpdateNow, DownloadUpdateNowCanExecute, Logic.ApplicationReportManager );
            // Downgrade shares the update's CanExecute, so it also needs the DownloadAvailable
            // state, a selected release and complete user data.
            DownloadDowngradeCommand = new RelayCommand( OnDownloadDowngradeNow, DownloadUpdateNowCanExecute, Logic.ApplicationReportManager );
            // Install and cancel are enabled in two different states, ReadyToInstall and
            // InstallOnClose, so at most one of them can execute at a time.
            InstallUpdateNowCommand = new RelayCommand( OnInstallUpdateNow, InstallUpdateNowCanExecute, Logic.ApplicationReportManager );
            CancelUpdateCommand = new RelayCommand( OnCancelUpdate, CancelUpdateCanExecute, Logic.ApplicationReportManager );
        }


        #region AutoUpdate

        /// <summary>
        /// Gets the command executed to check for an update now.
        /// </summary>
        public ICommand CheckForUpdateNowCommand { get; private set; }

        /// <summary>
        /// Gets the command executed to download the update now.
        /// </summary>
        public ICommand DownloadUpdateCommand { get; private set; }

        /// <summary>
        /// Gets the command executed to download the downgrade now.
        /// </summary>
        public ICommand DownloadDowngradeCommand { get; private set; }

        /// <summary>
        /// Gets the command executed install the update now.
        /// </summary>
        public ICommand InstallUpdateNowCommand { get; private set; }

        /// <summary>
        /// Gets the command executed to cancel to download.
        /// </summary>
        public ICommand CancelUpdateCommand { get; private set; }

        /// <summary>
        /// Gets the tooltip for the 'Download/Downgrade Now' button.
        /// </summary>
        public string DownloadUpdateAndDowngradeToolTip
        {
            get
            {
                // The tooltip depends only on the registration data and not on m_State. It
                // switches to the disabled text when any of the four fields is blank or the mail
                // address fails the updater's validation.
                if (!ValidateUserData())
                {
                    return UI.UI.DownloadNowButtonDisabledToolTip;
                }

                return UI.UI.DownloadNowButtonEnabledToolTip;
            }
        }

        /// <summary>
        /// Returns the versions to download.
        /// </summary>
        public ObservableCollection<AutoUpdateReleaseValue> VersionsToDownload
        {
            // The same collection instance is kept for the whole lifetime and refilled in place,
            // so bound lists see its Clear and Add notifications rather than a new object.
            get { return m_AutoUpdateReleases; }
        }

        /// <summary>
        /// Returns or sets the current version to download.
        /// </summary>
        public AutoUpdateReleaseValue SelectedVersionToDownload
        {
            get { return m_SelectedRelease; }
            set
            {
                // A null assignment is ignored and the previous selection stays. A binding that
                // clears its selection therefore never empties m_SelectedRelease.
                if ( value == null )
                    return;

                m_SelectedRelease = value;
                // The release notes, both download buttons and the tooltip all depend on the
                // selected release, so each is refreshed when it changes.
                OnPropertyChanged( () => SelectedReleaseNotes );
                OnPropertyChanged( () => IsDownloadUpdateNowButtonVisible );
                OnPropertyChanged( () => IsDownloadDowngradeNowButtonVisible );
                OnPropertyChanged( () => DownloadUpdateAndDowngradeToolTip );
            }
        }

        /// <summary>
        /// Returns or sets the state message for the 'Download Information' text block.
        /// </summary>
        public string StateMessage
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return "Feel free to check for updates now.";

                return m_StateMessage;
            }
            set
            {
                // SetStateString is the only writer in this class, and it runs on every state
                // change. This setter therefore also refreshes the other properties bound near the
                // message, including the selection and its notes.
                m_StateMessage = value;
                OnPropertyChanged( () => StateMessage );
                OnPropertyChanged( () => IsDownloadUpdateNowButtonVisible );
                OnPropertyChanged( () => IsDownloadDowngradeNowButtonVisible );
                OnPropertyChanged( () => DownloadUpdateAndDowngradeToolTip );
                OnPropertyChanged( () => CurrentVersion );
                OnPropertyChanged( () => SelectedVersionToDownload );
                OnPropertyChanged( () => SelectedReleaseNotes );
            }
        }

        /// <summary>
        /// Returns or sets the checkfor updates on startup option.
        /// </summary>
        public bool CheckForUpdatesOnStartUp
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return true;

                // Reads the persisted flag straight from the global update configuration, so any
                // other writer of that flag is reflected here.
                return CurrentConfig.GlobalConfig.UpdateConfig.CheckForUpdate;
            }
            set
            {
                CurrentConfig.GlobalConfig.UpdateConfig.CheckForUpdate = value;
                // The notification is raised only while a newer version is available and the
                // startup check is on. Turning the option off while an update is pending clears
                // it. The tab view model is then told to recompute its own notification.
                ShowNotification = ( Logic.AutoUpdater.IsNewerVersionAvailable && CheckForUpdatesOnStartUp );
                m_ConfigurationTabViewModel.UpdateShowNotification();
            }
        }

        /// <summary>
        /// Returns the current LordeNo version.
        /// </summary>
        public string CurrentVersion
        {
            get
            {
                var currentVersion = Logic.AutoUpdater.CurrentVersion;

                // An odd minor number marks an internal test release and adds a localized suffix.
                // Example: version 3.5.12 gives "3.05.12 (...)", while 3.4.12 gives "3.04.12". The
                // {1:00} format pads the minor number to two digits, and the revision is never
                // shown.
                if ( currentVersion.Minor % 2 != 0 )
                {
                    // That is a internal test realease, which we do indicate
                    return string.Format( "{0}.{1:00}.{2} ({3})",
                                             currentVersion.Major,
                                             currentVersion.Minor,
                                             currentVersion.Build,
                                             UI.UI.AutoUpdateInternalTestRelease );
                }

                return string.Format( "{0}.{1:00}.{2}",
                                         currentVersion.Major,
                                         currentVersion.Minor,
                                         currentVersion.Build );
            }
        }

        /// <summary>
        /// Returns the selected release notes.
        /// </summary>
        public string SelectedReleaseNotes
        {
            get
            {
                // With no selected release the notes are empty and no replacement is applied.
                if ( null == m_SelectedRelease )
                    return string.Empty;

                string releaseNotes = m_SelectedRelease.ReleaseNotes;
                string replacedString = ApplyLocalizatorTextReplacements( releaseNotes );

                return replacedString;
            }
        }

        private static string ApplyLocalizatorTextReplacements( string notes )
        {
            // The replacement pairs are applied one after another, each Item1 replaced by its
            // Item2, so a later pair works on the output of the earlier ones. Example: the pairs
            // (A→B) then (B→C) turn "A" into "C".
            string replacedString = Localizator.Replacements.Aggregate( notes, ( current, replacements ) => current.Replace( replacements.Item1, replacements.Item2 ) );

            return replacedString;
        }

        /// <summary>
        /// Returns the progress text.
        /// </summary>
        public string ProgressText
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return Localizator.GetText( ECategory.UI, "AutoUpdateDownloading" );

                // Progress text exists only in the two downloading states, the same states in
                // which IsProgressBarVisible is true. Every other state yields an empty string.
                if ( m_State == EUpdateState.DownloadingUpdate )
                    return UI.UI.AutoUpdateDownloading;

                if ( m_State == EUpdateState.DownloadingDowngrade )
                    return UI.UI.AutoUpdateDowngradeDownloading;

                return string.Empty;
            }
        }

        /// <summary>
        /// Indicates if the download information should be visible.
        /// </summary>
        public bool IsDownloadInformationVisible
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return true;

                // The download panel appears only in DownloadAvailable. DowngradeAvailable never
                // shows it, because downgrades are offered through the same DownloadAvailable state.
                return m_State == EUpdateState.DownloadAvailable;
            }
        }

        /// <summary>
        /// Visibility mirrors the command's CanExecute, so the button is hidden rather than just
        /// disabled while a check is blocked. In the designer it is hidden even though CanExecute
        /// returns true there.
        /// </summary>
        public bool IsCheckForUpdateNowButtonVisible
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return false;

                return CheckForUpdateNowCanExecute();
            }
        }

        /// <summary>
        /// Returns true if we are in a state where the 'Download and Install Now' should be visible.
        /// </summary>
        public bool IsDownloadUpdateNowButtonVisible
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return true;

                if ( m_SelectedRelease == null )
                    return false;

                if ( m_State != EUpdateState.DownloadAvailable )
                    return false;

                // The test is strictly greater. Because the downgrade button uses strictly less,
                // at most one of the two download buttons is visible for a given selection.
                if ( m_SelectedRelease.AutoUpdateInfo.Version > Logic.AutoUpdater.CurrentVersion )
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Returns true if we are in a state where the 'Download Downgrade Now' should be visible.
        /// </summary>
        public bool IsDownloadDowngradeNowButtonVisible
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return true;

                if ( m_SelectedRelease == null )
                    return false;

                if ( m_State != EUpdateState.DownloadAvailable )
                    return false;

                // A release equal to the current version makes neither button visible. The
                // list-filling step already drops releases that match the current version on
                // Major, Minor and Build.
                if ( m_SelectedRelease.AutoUpdateInfo.Version < Logic.AutoUpdater.CurrentVersion )
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Returns true if we are in a state where the 'Install Now' should be visible.
        /// </summary>
        public bool IsInstallUpdateNowButtonVisible
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return false;

                // The install button is visible only in ReadyToInstall. Once it is pressed the
                // state becomes InstallOnClose, which hides it and shows Cancel instead.
                return m_State == EUpdateState.ReadyToInstall;
            }
        }

        /// <summary>
        /// Returns TRUE if the 'Cancel' button should be visible.
        /// </summary>
        public bool IsCancelButtonVisible
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return false;

                // Cancel is offered only after "Install Now" has moved the updater to InstallOnClose.
                // Cancelling returns it to ReadyToInstall.
                return m_State == EUpdateState.InstallOnClose;
            }
        }

        /// <summary>
        /// Returns TRUE if the progress bar should be visible.
        /// </summary>
        public bool IsProgressBarVisible
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return false;

                // Covers both the update and the downgrade download, matching the two cases of
                // ProgressText.
                return ( m_State == EUpdateState.DownloadingUpdate || EUpdateState.DownloadingDowngrade == m_State );
            }
        }

        #region UserData

        /// <summary>
        /// Gets or sets the first name of the user.
        /// </summary>
        public string UserFirstName
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return "First";

                return CurrentConfig.GlobalConfig.UpdateConfig.FirstName;
            }
            set
            {
                // The value is written directly into the global update configuration. Only the
                // matching hint is refreshed here, not the tooltip or the download commands.
                CurrentConfig.GlobalConfig.UpdateConfig.FirstName = value;
                OnPropertyChanged( () => IsFirstNameNotificationVisible );
            }
        }

        /// <summary>
        /// Gets or sets the last name of the user.
        /// </summary>
        public string UserLastName
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return "Last";

                return CurrentConfig.GlobalConfig.UpdateConfig.LastName;
            }
            set
            {
                CurrentConfig.GlobalConfig.UpdateConfig.LastName = value;
                OnPropertyChanged( () => IsLastNameNotificationVisible );
            }
        }

        /// <summary>
        /// Gets or sets the mail address of the user.
        /// </summary>
        public string UserMailAddress
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return "First.Last@Company.com";

                return CurrentConfig.GlobalConfig.UpdateConfig.EMail;
            }
            set
            {
                CurrentConfig.GlobalConfig.UpdateConfig.EMail = value;
                OnPropertyChanged( () => IsEmailNotificationVisible );
            }
        }

        /// <summary>
        /// Gets or sets the company of the user.
        /// </summary>
        public string UserCompany
        {
            get
            {
                if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                    return "Company Inc.";

                return CurrentConfig.GlobalConfig.UpdateConfig.Company;
            }
            set
            {
                CurrentConfig.GlobalConfig.UpdateConfig.Company = value;
                OnPropertyChanged( () => IsCompanyNotificationVisible );
            }
        }

        /// <summary>
        /// Indicates if the notifications should be visible.
        /// </summary>
        public bool IsFirstNameNotificationVisible
        {
            get
            {
                // Registration hints appear only while a download button is visible, that is in
                // DownloadAvailable with a selected release that is newer or older than the
                // current version. Otherwise all four hints stay hidden.
                if ( !IsDownloadUpdateNowButtonVisible && !IsDownloadDowngradeNowButtonVisible )
                {
                    return false;
                }

                return string.IsNullOrWhiteSpace( CurrentConfig.GlobalConfig.UpdateConfig.FirstName );
            }
        }
        /// <summary>
        /// Indicates if the notifications should be visible.
        /// </summary>
        public bool IsLastNameNotificationVisible
        {
            get
            {
                if ( !IsDownloadUpdateNowButtonVisible && !IsDownloadDowngradeNowButtonVisible )
                {
                    return false;
                }

                return string.IsNullOrWhiteSpace( CurrentConfig.GlobalConfig.UpdateConfig.LastName );
            }
        }
        /// <summary>
        /// Indicates if the notifications should be visible.
        /// </summary>
        public bool IsEmailNotificationVisible
        {
            get
            {
                if ( !IsDownloadUpdateNowButtonVisible && !IsDownloadDowngradeNowButtonVisible )
                {
                    return false;
                }

                // A blank address shows the hint without calling the validator. A non-blank
                // address shows it whenever the updater's IsEmailAddressValid rejects it.
                if ( string.IsNullOrWhiteSpace( CurrentConfig.GlobalConfig.UpdateConfig.EMail ) )
                {
                    return true;
                }

                return !Logic.AutoUpdater.IsEmailAddressValid( UserMailAddress );
            }
        }
        /// <summary>
        /// Indicates if the notifications should be visible.
        /// </summary>
        public bool IsCompanyNotificationVisible
        {
            get
            {
                if ( !IsDownloadUpdateNowButtonVisible && !IsDownloadDowngradeNowButtonVisible )
                {
                    return false;
                }

                return string.IsNullOrWhiteSpace( CurrentConfig.GlobalConfig.UpdateConfig.Company );
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Shows or hides notification.
        /// </summary>
        public override void LordeNoConfigurationChanged()
        {
            // update the show notification flag here
            ShowNotification = ( Logic.AutoUpdater.IsNewerVersionAvailable && CurrentConfig.GlobalConfig.UpdateConfig.CheckForUpdate );

            // The notification flag is updated before the base handler runs, using the same rule
            // as the startup-option setter.
            base.LordeNoConfigurationChanged();
        }

        private void FillAvailableAutoUpdateVersions()
        {
            // fill supported releases
            m_AutoUpdateReleases.Clear();

            // The updater's order is kept, so its first remaining release becomes the default
            // selection.
            foreach ( IAutoUpdateInfo autoUpdateInfo in Logic.AutoUpdater.AvailableReleasesForDownload )
            {
                // We do not offer installing the same version again
                if ( autoUpdateInfo.Version.Major == Logic.AutoUpdater.CurrentVersion.Major &&
                     autoUpdateInfo.Version.Minor == Logic.AutoUpdater.CurrentVersion.Minor &&
                     autoUpdateInfo.Version.Build == Logic.AutoUpdater.CurrentVersion.Build )
                {
                    continue;
                }

                // Check if the version is newer or older
                bool isDowngrade = autoUpdateInfo.Version < Logic.AutoUpdater.CurrentVersion;
                // The downgrade flag is fixed when the entry is created, relative to the current
                // version at that moment.
                var release = new AutoUpdateReleaseValue( autoUpdateInfo, isDowngrade );
                m_AutoUpdateReleases.Add( release );
            }

            // update selection or null internal version
            SelectedVersionToDownload = m_AutoUpdateReleases.FirstOrDefault();
            // These notifications also cover VersionsToDownload and CurrentVersion, which the
            // selection setter does not raise. They are still needed when the list is empty and
            // the setter returned early on null.
            OnPropertyChanged( () => VersionsToDownload );
            OnPropertyChanged( () => SelectedVersionToDownload );
            OnPropertyChanged( () => SelectedReleaseNotes );
            OnPropertyChanged( () => CurrentVersion );
        }

        private bool CheckForUpdateNowCanExecute()
        {
            if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                return true;

            // A check is allowed only in UpToDate and in states not listed here, such as
            // Configured and NotConfigured. Every state of an ongoing or finished check, download or install
            // blocks it.
            switch ( m_State )
            {
                // Each of these states belongs to an ongoing or finished check, download or
                // install. A new check here would compete with that work.
                case EUpdateState.CheckingForUpdate:
                case EUpdateState.DownloadAvailable:
                case EUpdateState.DownloadingUpdate:
                case EUpdateState.UpdateDownloaded:
                case EUpdateState.DowngradeAvailable:
                case EUpdateState.DownloadingDowngrade:
                case EUpdateState.DowngradeDownloaded:
                case EUpdateState.ReadyToInstall:
                case EUpdateState.InstallOnClose:
                    return false;

                // UpToDate gives the same result as every state not listed.
                case EUpdateState.UpToDate:
                default:
                    return true;
            }
        }

        /// <summary>
        /// Reads through the public properties, so in the designer the sample values count as
        /// complete data. All four fields must be non-blank before the mail address is validated.
        /// </summary>
        private bool ValidateUserData()
        {
            if ( string.IsNullOrWhiteSpace( UserFirstName ) ||
                 string.IsNullOrWhiteSpace( UserLastName ) ||
                 string.IsNullOrWhiteSpace( UserMailAddress ) ||
                 string.IsNullOrWhiteSpace( UserCompany ) )
            {
                return false;
            }

            return Logic.AutoUpdater.IsEmailAddressValid( UserMailAddress );
        }

        private void OnCheckForUpdateNow()
        {
            // Only starts the check. The outcome reaches this view model later through the
            // StateChanged event.
            Logic.AutoUpdater.CheckForUpdate();
        }

        private bool DownloadUpdateNowCanExecute()
        {
            if ( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
                return true;

            if ( EUpdateState.DownloadAvailable != m_State )
                return false;

            if ( null == m_SelectedRelease )
                return false;

            // Once the state and selection checks pass, evaluating CanExecute also rewrites
            // StateMessage. Edits to the registration data therefore reach the status hint
            // whenever the command is re-queried.
            SetStateString();
            return ValidateUserData();
        }

        private void OnDownloadUpdateNow()
        {
            // Guards against a missing selection, which logs a warning and shows a message box
            // instead of starting a download.
            bool validRelease = IsSelectedReleaseValid();
            if ( !validRelease )
                return;

            Logic.AutoUpdater.DownloadUpdate( SelectedVersionToDownload.AutoUpdateInfo );
        }

        private void OnDownloadDowngradeNow()
        {
            bool validRelease = IsSelectedReleaseValid();
            if ( !validRelease )
                return;

            // The result starts as Cancel, so the downgrade continues only on an explicit OK. The
            // value is read after Invoke returns, so it counts only if the lambda has run by then;
            // otherwise nothing happens.
            MessageBoxResult result = MessageBoxResult.Cancel;
            string infoText = UI.UI.AutoUpdateDownloadDowngradeInfoText;
            Invoke( new Action( () =>
            {
                result = MessageBoxHelper.ShowMessageBox( infoText, string.Format( "{0} - {1}", LordeNo, UI.UI.ConfigurationViewAutoUpdateDownloadDowngrade ), MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxStyle.CommonMessageBoxStyle );
            } ) );

            if ( MessageBoxResult.OK != result )
            {
                return;
            }

            // A target folder is requested because DownloadDowngrade receives a folder, unlike
            // DownloadUpdate. The new-folder button lets the user create one.
            var dialog = new FolderBrowserDialogViewModel
            {
                Description = UI.UI.ConfigurationViewAutoUpdateFolderBrowseDialogDescription,
                ShowNewFolderButton = true,
            };
            OpenDialog( dialog );
            if ( !dialog.IsClosed )
            {
                return;
            }

            var selectedFolder = dialog.SelectedPath;

            // Write access is checked before the folder goes to the updater. On failure the error
            // text gets the selected path and the downgrade stops.
            if ( !HasWriteAccessToFolder( selectedFolder ) )
            {
                Invoke( new Action( () => { MessageBoxHelper.ShowMessageBox( string.Format( UI.UI.AutoUpdateDownloadDowngradeErrorText, selectedFolder ), string.Format( "{0} - {1}", LordeNo, UI.UI.ConfigurationViewAutoUpdateDownloadDowngrade ), MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxStyle.CommonMessageBoxStyle ); } ) );
                return;
            }

            Logic.AutoUpdater.DownloadDowngrade( SelectedVersionToDownload.AutoUpdateInfo, selectedFolder );
        }

        /// <summary>
        /// Reads the folder's explicit and inherited rules as security identifiers. Only rules that
        /// touch write rights for the current user or one of that user's groups count. Any matching
        /// Deny returns false at once; otherwise one matching Allow gives true. Example: Allow
        /// Write for a group plus Deny Write for the user gives false in either order. No matching
        /// rule, or any exception while reading the rules, gives false.
        /// </summary>
        private static bool HasWriteAccessToFolder( string selectedFolder )
        {
            bool result = false;

            try
            {
                AuthorizationRuleCollection accessRules = Directory.GetAccessControl( selectedFolder ).GetAccessRules( true, true, typeof( SecurityIdentifier ) );
                WindowsIdentity currentUser = WindowsIdentity.GetCurrent();
                foreach ( FileSystemAccessRule rule in accessRules )
                {
                    // FileSystemRights.Write combines several bits. A rule that grants or denies
                    // any one of them counts as a write rule.
                    if ( ( rule.FileSystemRights & FileSystemRights.Write ) == 0 ||
                         ( !rule.IdentityReference.Equals( currentUser.User ) && !currentUser.Groups.Contains( rule.IdentityReference ) ) )
                    {
                        continue;
                    }

                    if ( rule.AccessControlType == AccessControlType.Deny )
                    {
                        return false;
                    }

                    result = true;
                }
            }
            catch ( UnauthorizedAccessException )
            {
                return false;
            }
            catch ( Exception )
            {
                return false;
            }

            return result;
        }

        private bool IsSelectedReleaseValid()
        {
            // A non-null selection is the only condition checked; the release itself is not
            // compared with the list or the current version.
            if ( null != m_SelectedRelease )
                return true;

            s_Log.LogWarning( "Invalid selected release" );
            Invoke( new Action( () =>
            {
                MessageBoxHelper.ShowMessageBox( UI.UI.ConfigurationViewAutoUpdateInvalidVersionSelection, LordeNo, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxStyle.CommonMessageBoxStyle );
            } ) );

            return false;
        }

        private bool InstallUpdateNowCanExecute()
        {
            // Shares its condition with IsInstallUpdateNowButtonVisible, so the button is never
            // shown while its command is disabled.
            return ( m_State == EUpdateState.ReadyToInstall );
        }

        private void OnInstallUpdateNow()
        {
            // The state is switched before the window closes, because installation happens on
            // exit. Cancel restores ReadyToInstall before the window closes.
            Logic.AutoUpdater.ChangeState( EUpdateState.InstallOnClose );
            Application.Current.MainWindow.Close();
        }

        private bool CancelUpdateCanExecute()
        {
            return ( m_State == EUpdateState.InstallOnClose );
        }

        private void OnCancelUpdate()
        {
            // Only asks the updater to change state. The buttons and message update when the
            // resulting StateChanged event is handled.
            Logic.AutoUpdater.ChangeState( EUpdateState.ReadyToInstall );
        }

        /// <summary>
        /// Builds the status text from m_State and stores it through StateMessage, which raises the
        /// dependent notifications. It runs on every state change and whenever the download
        /// commands evaluate CanExecute.
        /// </summary>
        private void SetStateString()
        {
            string stateString;
            switch ( m_State )
            {
                case EUpdateState.Configured:
                case EUpdateState.NotConfigured:
                    // In Configured or NotConfigured, the hint is shown only when a check is actually
                    // possible. Otherwise the message is cleared.
                    stateString = ( CheckForUpdateNowCanExecute() ) ? UI.UI.ConfigurationViewAutoUpdateCanCheckForUpdates : string.Empty;
                    break;

                case EUpdateState.InstallOnClose:
                    stateString = Localizator.GetText( ECategory.UI, "ConfigurationViewAutoUpdateInstallOnClose" );
                    break;

                case EUpdateState.ReadyToInstall:
                    stateString = Localizator.GetText( ECategory.UI, "ConfigurationViewAutoUpdateReadyToInstall" );
                    break;

                case EUpdateState.DownloadAvailable:
                    // With an empty release list the method returns early, and the previous
                    // message stays unchanged.
                    if ( !m_AutoUpdateReleases.Any() )
                        return;

                    // Check if list contains releases newer then current version
                    if ( m_AutoUpdateReleases.Any( r => r.AutoUpdateInfo.Version > Logic.AutoUpdater.CurrentVersion ) )
                    {
                        stateString = UI.UI.ConfigurationViewAutoUpdateUpdateAvaiable;
                    }
                    else
                    {
                        stateString = UI.UI.AutoUpdateDowngradeAvailable;
                    }

                    if ( !ValidateUserData() )
                    {
                        // The generic Configured text is appended as the hint when registration data is
                        // incomplete or invalid.
                        stateString = string.Format( "{0} {1}", stateString, AutoUpdateStateFormatting.GetStateString( EUpdateState.Configured ) );
                    }

                    break;

                default:
                    // Every other state uses the shared formatting helper's text for that state.
                    stateString = AutoUpdateStateFormatting.GetStateString( m_State );
                    break;
            }

            StateMessage = stateString;
        }

        /// <summary>
        /// Updater events may arrive on another thread, so all work is queued onto the dispatcher
        /// with BeginInvoke. The state is stored first because the message, the release list and
        /// every visibility getter read m_State. Refilling the list selects the first release
        /// again, so the user's choice is reset on each state change.
        /// </summary>
        private void OnAutoUpdaterStateChanged( object sender, UpdateStateEventArgs args )
        {
            BeginInvoke( new Action( () =>
            {
                // This class writes m_State only here, inside the dispatcher callback, so the
                // getters and commands read it on that same thread.
                m_State = args.UpdateState;
                OnPropertyChanged( () => IsProgressBarVisible );
                OnPropertyChanged( () => ProgressText );

                SetStateString();
                ShowNotification = ( Logic.AutoUpdater.IsNewerVersionAvailable && CheckForUpdatesOnStartUp );

                FillAvailableAutoUpdateVersions();

                OnPropertyChanged( () => IsCancelButtonVisible );
                OnPropertyChanged( () => IsInstallUpdateNowButtonVisible );
                OnPropertyChanged( () => IsDownloadUpdateNowButtonVisible );
                OnPropertyChanged( () => IsDownloadDowngradeNowButtonVisible );
                OnPropertyChanged( () => IsDownloadInformationVisible );
                OnPropertyChanged( () => IsCheckForUpdateNowButtonVisible );
                OnPropertyChanged( () => IsFirstNameNotificationVisible );
                OnPropertyChanged( () => IsLastNameNotificationVisible );
                OnPropertyChanged( () => IsEmailNotificationVisible );
                OnPropertyChanged( () => IsCompanyNotificationVisible );
                OnPropertyChanged( () => DownloadUpdateAndDowngradeToolTip );
            } ) );
        }

        #region Members

        /// <summary>
        /// Told to recompute its notification whenever the startup-check option changes on this
        /// page.
        /// </summary>
        private readonly ConfigurationTabViewModel m_ConfigurationTabViewModel;

        /// <summary>
        /// Filled only by FillAvailableAutoUpdateVersions; it holds releases that differ from the
        /// current version in Major, Minor or Build.
        /// </summary>
        private readonly ObservableCollection<AutoUpdateReleaseValue> m_AutoUpdateReleases;

        /// <summary>
        /// Stays null until a non-empty list is filled. Once set it can only be replaced by another
        /// release, never cleared.
        /// </summary>
        private AutoUpdateReleaseValue m_SelectedRelease;
        /// <summary>
        /// Holds the enum's default value until the first StateChanged event arrives. In the
        /// designer no event ever arrives, so it keeps that value.
        /// </summary>
        private EUpdateState m_State;
        private string m_StateMessage;

        #endregion
    }
}
