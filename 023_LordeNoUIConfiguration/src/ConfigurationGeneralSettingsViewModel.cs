/*
 * Provides the general-settings tab of the configuration dialog, plus a small wrapper that turns
 * an auto-update release into display text. The tab view model exposes the language choice and
 * seven commands. Those commands export, import or reset the configuration and the color scheme
 * through ConfigManager, and each reports success or failure in a message box. Language state is
 * cached in two backing fields that SetLanguageFromConfig refills from CurrentConfig. That refill
 * runs in the constructor, after each language change, and after a configuration import or reset,
 * so the displayed language follows whichever configuration is active. Most file commands remember
 * the chosen folder in the storage config for the next dialog.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using LordeNo.Localization;
using LordeNo.UI.Common;


namespace LordeNo.UI.Configuration
{
    /// <summary>
    /// Read-only display wrapper for one update release: all four properties are filled once in the
    /// constructor and have private setters.
    /// </summary>
    public class AutoUpdateReleaseValue : ViewModelBase
    {
        /// <summary>
        /// autoUpdateInfo must be non-null because its members are read at once. isDowngradeVersion
        /// is stored as given and is not computed here.
        /// </summary>
        public AutoUpdateReleaseValue(Contracts.Logic.IAutoUpdateInfo autoUpdateInfo, bool isDowngradeVersion)
            : base(string.Empty)
        {
            AutoUpdateInfo = autoUpdateInfo;

            // For a test release the localized internal-test label is appended in parentheses, so
            // version 2.1 reads "2.1 (label)"; otherwise the plain version string is used.
            if (AutoUpdateInfo.IsTestRelease)
            {
                VersionString = string.Format("{0} ({1})", autoUpdateInfo.Version, Localization.UI.UI.AutoUpdateInternalTestRelease);
            }
            else
            {
                VersionString = autoUpdateInfo.Version.ToString();
            }

            ReleaseNotes = autoUpdateInfo.ReleaseNotes;
            IsDowngradeVersion = isDowngradeVersion;
        }

        public Contracts.Logic.IAutoUpdateInfo AutoUpdateInfo { get; private set; }
        public string VersionString { get; private set; }
        public string ReleaseNotes { get; private set; }
        public bool IsDowngradeVersion { get; private set; }
    }

    public class ConfigurationGeneralSettingsViewModel : ConfigurationViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Each command wraps one private handler below, and all are built with the same
        /// Logic.ApplicationReportManager argument; the handlers ignore their parameter. The
        /// constructor ends with SetLanguageFromConfig, which writes the backing fields directly
        /// rather than through the setters, so building the tab writes nothing to the configuration
        /// and does not call OnConfigurationChanged.
        /// </summary>
        public ConfigurationGeneralSettingsViewModel()
            : base(TabTypes.General, () => Localization.UI.UI.ConfigurationViewGeneral, false, false)
        {
            ExportConfigCommand = new RelayCommandWithParameter(OnExportConfig, Logic.ApplicationReportManager);
            ImportConfigCommand = new RelayCommandWithParameter(OnImportConfig, Logic.ApplicationReportManager);
            ResetDiagramsConfigCommand = new RelayCommandWithParameter(OnResetDiagramsConfig, Logic.ApplicationReportManager);
            ResetConfigCommand = new RelayCommandWithParameter(OnResetConfig, Logic.ApplicationReportManager);
            ExportColorCommand = new RelayCommandWithParameter(OnExportColor, Logic.ApplicationReportManager);
            ImportColorCommand = new RelayCommandWithParameter(OnImportColor, Logic.ApplicationReportManager);
            ImportColorCSVCommand = new RelayCommandWithParameter(OnImportColorCSV, Logic.ApplicationReportManager);

            // Now refresh from configuration
            SetLanguageFromConfig();
        }
        #endregion
        #region Properties

        public ICommand ExportConfigCommand { get; private set; }
        public ICommand ImportConfigCommand { get; private set; }
        public ICommand ResetDiagramsConfigCommand { get; private set; }
        public ICommand ResetConfigCommand { get; private set; }
        public ICommand ExportColorCommand { get; private set; }
        public ICommand ImportColorCommand { get; private set; }
        public ICommand ImportColorCSVCommand { get; private set; }

        /// <summary>
        /// Caption used for every message box in this tab.
        /// </summary>
        private const string LordeNo = "LordeNo";
        private const MessageBoxButton YesNoCancelButton = MessageBoxButton.YesNoCancel;

        /// <summary>
        /// Cached copy of LocalizationConfig.AutoDetectLanguage. The setter never assigns it
        /// directly; it changes only through SetLanguageFromConfig after the config has been
        /// written.
        /// </summary>
        private bool m_LanguageAutoDetect;
        public bool LanguageAutoDetect
        {
            get
            {
                return m_LanguageAutoDetect;
            }
            set
            {
                // The comparison is against the cached field, so assigning the current value
                // writes nothing and raises no notification.
                if (m_LanguageAutoDetect == value)
                {
                    return;
                }

                var localizationConfig = CurrentConfig.GlobalConfig.LocalizationConfig;

                // Avoid event storm for every changed value
                using (ConfigManager.SuspendChangeNotifications(localizationConfig))
                {
                    localizationConfig.AutoDetectLanguage = value;
                    // Switching auto-detect off only clears the flag; the selected language stays
                    // whatever it was.
                    if (value)
                    {
                        var systemCulture = CultureInfo.InstalledUICulture;

                        // auto = system language if available, otherwise the default language
                        var configCulture = Localizator.EnglishCulture;

                        // Matching uses only the two-letter ISO code. A system culture such as
                        // de-AT picks the first listed culture whose code is de. If no listed
                        // culture shares the code, for example fi with no Finnish entry, the
                        // English culture's name is stored instead.
                        var activeCulture = Localizator.Cultures.FirstOrDefault(oneElem => oneElem.TwoLetterISOLanguageName == systemCulture.TwoLetterISOLanguageName);
                        if (activeCulture != null)
                        {
                            configCulture = activeCulture;
                        }
                        localizationConfig.SelectedLanguage = configCulture.Name;
                    }
                    // Reloads both cached fields from the values just written and raises
                    // PropertyChanged for them, so SelectedLanguage shows the detected language.
                    SetLanguageFromConfig();
                }

                // This runs outside the suspension scope, after both localization values have been
                // written.
                OnConfigurationChanged();
            }
        }

        /// <summary>
        /// Holds a culture's NativeName, not its culture name; this is the form the view binds to
        /// and the form LanguageList offers.
        /// </summary>
        private string m_SelectedLanguage;
        public string SelectedLanguage
        {
            get
            {
                return m_SelectedLanguage;
            }
            set
            {
                if (m_SelectedLanguage == value)
                {
                    return;
                }

                var localizationConfig = CurrentConfig.GlobalConfig.LocalizationConfig;

                // Avoid event storm for every changed value
                using (ConfigManager.SuspendChangeNotifications(localizationConfig))
                {
                    // Maps the displayed native name back to a culture and stores that culture's
                    // name. Picking a language by hand always turns auto-detect off, and
                    // SetLanguageFromConfig then refreshes the LanguageAutoDetect binding to
                    // match.
                    var culture = Localizator.Cultures.FirstOrDefault(oneElem => oneElem.NativeName == value);
                    localizationConfig.SelectedLanguage = culture.Name;
                    localizationConfig.AutoDetectLanguage = false;
                    SetLanguageFromConfig();
                }

                OnConfigurationChanged();
            }
        }

        /// <summary>
        /// Builds a new list on every read, in the order of Localizator.Cultures. It holds native
        /// names such as Deutsch, which are the strings SelectedLanguage matches on.
        /// </summary>
        public IEnumerable<string> LanguageList
        {
            get
            {
                var retList = new List<string>();
                foreach (var oneCulture in Localizator.Cultures)
                {
                    retList.Add(oneCulture.NativeName);
                }

                return retList;
            }
        }
        #endregion
        /// <summary>
        /// Export of the active configuration to an xml file
        /// </summary>
        private void OnExportConfig(object parameter)
        {
            // The suggested file name is the current local time formatted as
            // year_month_day_hour_minute, so exports made in different minutes get different
            // names.
            var saveDlg = new FileSaveDialogViewModel
                              {
                                  DefaultExt = ".LordeNoConfig.xml",
                                  Filter =
                                      Localizator.GetText(ECategory.Common, "CommonFilesConfigLordeNoFiles") +
                                      " (*.LordeNoConfig.xml)|*.LordeNoConfig.xml|" +
                                      Localizator.GetText(ECategory.Common, "CommonFilesAllFiles") + " (*.*)|*.*",
                                  Title =
                                      Localizator.GetText(ECategory.Common, "ConfigurationViewGeneralConfigExportTitle"),
                                  InitialDirectory =
                                      CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles,
                                  FileName = string.Format("{0:yyyy_MM_dd_HH_mm}", DateTime.Now)
                              };

            OpenDialog(saveDlg);
            // Continues only when the dialog reports IsClosed; otherwise nothing is saved and the
            // remembered folder is unchanged.
            if (!saveDlg.IsClosed)
            {
                return;
            }

            var newFile = saveDlg.FileName;

            // The folder is remembered before saving, so it is kept even if SaveConfiguration
            // fails. Configuration and color export and import share this one setting.
            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles = Path.GetDirectoryName(newFile);
            var bSuccess = ConfigManager.SaveConfiguration(newFile);
            if (bSuccess)
            {
                string questionText = Localizator.GetText(ECategory.Common, "CommonConfigExportSuccess");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Asterisk, GetMessageBoxStyle(), MessageBoxResult.None);
            }
            else
            {
                string questionText = Localizator.GetText(ECategory.Common, "CommonConfigExportFailed");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Error, GetMessageBoxStyle(), MessageBoxResult.None);
            }
        }

        /// <summary>
        /// Import of the active configuration from an xml file
        /// </summary>
        private void OnImportConfig(object parameter)
        {
            // Uses the same filter, default extension and remembered folder as export, so the
            // dialog opens where the last export or import was made.
            var loadDlg = new FileOpenDialogViewModel
                              {
                                  DefaultExt = ".LordeNoConfig.xml",
                                  Filter =
                                      Localizator.GetText(ECategory.Common, "CommonFilesConfigLordeNoFiles") +
                                      " (*.LordeNoConfig.xml)|*.LordeNoConfig.xml|" +
                                      Localizator.GetText(ECategory.Common, "CommonFilesAllFiles") + " (*.*)|*.*",
                                  Title =
                                      Localizator.GetText(ECategory.Common, "ConfigurationViewGeneralConfigImportTitle"),
                                  InitialDirectory =
                                      CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles
                              };

            OpenDialog(loadDlg);
            if (!loadDlg.IsClosed)
            {
                return;
            }

            var newFile = loadDlg.FileName;

            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles = Path.GetDirectoryName(newFile);
            var bSuccess = ConfigManager.LoadConfiguration(newFile);
            if (bSuccess)
            {
                // A loaded configuration may carry a different language setting, so
                // SignalConfigurationChanged both reports the change and reloads the cached
                // language fields. On failure neither step runs.
                SignalConfigurationChanged();

                string questionText = Localizator.GetText(ECategory.Common, "CommonConfigImportSuccess");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Asterisk, GetMessageBoxStyle(), MessageBoxResult.None);
            }
            else
            {
                string questionText = Localizator.GetText(ECategory.Common, "CommonConfigImportFailed");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Error, GetMessageBoxStyle(), MessageBoxResult.None);
            }
        }

        /// <summary>
        /// Reset of the diagram configuration to default
        /// </summary>
        private void OnResetDiagramsConfig(object parameter)
        {
            var questionText = Localization.UI.UI.ConfigurationViewGeneralDiagramConfigResetReally;
            var result = MessageBoxHelper.ShowMessageBox(questionText, LordeNo, YesNoCancelButton, MessageBoxImage.Question, GetMessageBoxStyle(), MessageBoxResult.None);
            // Only an explicit Yes goes on; No, Cancel or None leaves the configuration untouched.
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            // Calls ResetViewConfiguration, where OnResetConfig below calls ResetConfiguration.
            // Apart from the question text and this call, the two handlers are identical, down to
            // the result messages.
            var bSuccess = ConfigManager.ResetViewConfiguration();
            if (bSuccess)
            {
                // The language fields are reloaded here as well, just as after an import.
                SignalConfigurationChanged();

                questionText = Localizator.GetText(ECategory.Common, "ConfigurationViewGeneralConfigResetSuccess");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Asterisk, GetMessageBoxStyle(), MessageBoxResult.None);
            }
            else
            {
                questionText = Localizator.GetText(ECategory.Common, "ConfigurationViewGeneralConfigResetFailure");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Error, GetMessageBoxStyle(), MessageBoxResult.None);
            }
        }

        /// <summary>
        /// Reset of the configuration to default
        /// </summary>
        private void OnResetConfig(object parameter)
        {
            var questionText = Localization.UI.UI.ConfigurationViewGeneralConfigResetReally;
            var result = MessageBoxHelper.ShowMessageBox(questionText, LordeNo, YesNoCancelButton, MessageBoxImage.Question, GetMessageBoxStyle(), MessageBoxResult.None);
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            var bSuccess = ConfigManager.ResetConfiguration();
            if (bSuccess)
            {
                SignalConfigurationChanged();

                questionText = Localizator.GetText(ECategory.Common, "ConfigurationViewGeneralConfigResetSuccess");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Asterisk, GetMessageBoxStyle(), MessageBoxResult.None);
            }
            else
            {
                questionText = Localizator.GetText(ECategory.Common, "ConfigurationViewGeneralConfigResetFailure");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Error, GetMessageBoxStyle(), MessageBoxResult.None);
            }
        }

        /// <summary>
        /// Export of the color scheme to an xml file
        /// </summary>
        private void OnExportColor(object parameter)
        {
            // Mirrors OnExportConfig, but with the color-scheme extension and filter and with
            // ConfigManager.SaveColorScheme; the folder setting is shared with configuration
            // files.
            var saveDlg = new FileSaveDialogViewModel
                              {
                                  DefaultExt = ".ColorConfig.xml",
                                  Filter =
                                      Localizator.GetText(ECategory.Common, "CommonFilesConfigColorSchemeFiles") +
                                      " (*.ColorConfig.xml)|*.ColorConfig.xml|" +
                                      Localizator.GetText(ECategory.Common, "CommonFilesAllFiles") + " (*.*)|*.*",
                                  Title =
                                      Localizator.GetText(ECategory.Common, "ConfigurationViewGeneralColorExportTitle"),
                                  InitialDirectory =
                                      CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles,
                                  FileName = string.Format("{0:yyyy_MM_dd_HH_mm}", DateTime.Now)
                              };

            OpenDialog(saveDlg);
            if (!saveDlg.IsClosed)
            {
                return;
            }

            var newFile = saveDlg.FileName;

            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles = Path.GetDirectoryName(newFile);
            var bSuccess = ConfigManager.SaveColorScheme(newFile);
            if (bSuccess)
            {
                string questionText = Localizator.GetText(ECategory.Common, "CommonConfigExportSuccess");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Asterisk, GetMessageBoxStyle(), MessageBoxResult.None);
            }
            else
            {
                string questionText = Localizator.GetText(ECategory.Common, "CommonConfigExportFailed");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Error, GetMessageBoxStyle(), MessageBoxResult.None);
            }
        }

        /// <summary>
        /// Import of the color scheme from an xml file
        /// </summary>
        private void OnImportColor(object parameter)
        {
            var loadDlg = new FileOpenDialogViewModel
                              {
                                  DefaultExt = ".ColorConfig.xml",
                                  Filter =
                                      Localizator.GetText(ECategory.Common, "CommonFilesConfigColorSchemeFiles") +
                                      " (*.ColorConfig.xml)|*.ColorConfig.xml|" +
                                      Localizator.GetText(ECategory.Common, "CommonFilesAllFiles") + " (*.*)|*.*",
                                  Title =
                                      Localizator.GetText(ECategory.Common, "ConfigurationViewGeneralColorImportTitle"),
                                  InitialDirectory =
                                      CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles
                              };

            OpenDialog(loadDlg);
            if (!loadDlg.IsClosed)
            {
                return;
            }

            var newFile = loadDlg.FileName;

            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles = Path.GetDirectoryName(newFile);
            var bSuccess = ConfigManager.LoadColorScheme(newFile);
            if (bSuccess)
            {
                // After a color import only OnConfigurationChanged runs, not
                // SignalConfigurationChanged, so the cached language fields are not reloaded.
                OnConfigurationChanged();

                string questionText = Localizator.GetText(ECategory.Common, "CommonConfigImportSuccess");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Asterisk, GetMessageBoxStyle(), MessageBoxResult.None);
            }
            else
            {
                string questionText = Localizator.GetText(ECategory.Common, "CommonConfigImportFailed");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Error, GetMessageBoxStyle(), MessageBoxResult.None);
            }
        }

        private void OnImportColorCSV(object paramter)
        {
            // Reads a CSV color scheme through LoadColorSchemeFromCSV, with the same confirmation
            // and messages as the XML color import.
            var loadDlg = new FileOpenDialogViewModel
            {
                DefaultExt = ".xml",
                Filter =
                    Localizator.GetText(ECategory.Common, "CommonFilesConfigColorSchemeFilesCSV") +
                    " (*.csv)|*.csv|" +
                    Localizator.GetText(ECategory.Common, "CommonFilesAllFiles") + " (*.*)|*.*",
                Title =
                    Localizator.GetText(ECategory.Common, "ConfigurationViewGeneralColorImportCSVTitle"),
                InitialDirectory =
                    CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles
            };

            OpenDialog(loadDlg);
            if (!loadDlg.IsClosed)
            {
                return;
            }

            // Unlike the other file handlers, this one leaves LastDirectoryForConfigurationFiles
            // unchanged, so the next dialog still opens in the previously remembered folder.
            var newFile = loadDlg.FileName;

            var bSuccess = ConfigManager.LoadColorSchemeFromCSV(newFile);
            if (bSuccess)
            {
                OnConfigurationChanged();

                string questionText = Localizator.GetText(ECategory.Common, "CommonConfigImportSuccess");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Asterisk, GetMessageBoxStyle(), MessageBoxResult.None);
            }
            else
            {
                string questionText = Localizator.GetText(ECategory.Common, "CommonConfigImportFailed");
                MessageBoxHelper.ShowMessageBox(questionText, LordeNo, MessageBoxButton.OK, MessageBoxImage.Error, GetMessageBoxStyle(), MessageBoxResult.None);
            }
        }

        /// <summary>
        /// Used after a whole configuration has been replaced by an import or either reset. It
        /// announces the change first, then re-reads the language state from the new configuration.
        /// </summary>
        private void SignalConfigurationChanged()
        {
            OnConfigurationChanged();
            SetLanguageFromConfig();
        }

        /// <summary>
        /// Helper method to get the current language state from the configuration state
        /// </summary>
        private void SetLanguageFromConfig()
        {
            // Writes both backing fields directly, bypassing the setters and their config writes,
            // then raises PropertyChanged for each.
            var localizationConfig = CurrentConfig.GlobalConfig.LocalizationConfig;
            m_LanguageAutoDetect = localizationConfig.AutoDetectLanguage;
            OnPropertyChanged(() => LanguageAutoDetect);
            // The lookup uses the culture Name stored in the config. If that name matches no
            // listed culture, SelectedLanguage becomes an empty string rather than null.
            var currentCulture = Localizator.Cultures.FirstOrDefault(oneElem => oneElem.Name == localizationConfig.SelectedLanguage);
            m_SelectedLanguage = currentCulture != null ? currentCulture.NativeName : string.Empty;
            OnPropertyChanged(() => SelectedLanguage);
        }

        /// <summary>
        /// The same style is used for every box in this tab, OK-only ones included.
        /// </summary>
        private static Style GetMessageBoxStyle()
        {
            return MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
        }
    }
}
