/*
 * Binds the expert-settings tab of the configuration dialog to flags held in CurrentConfig. Each
 * property reads straight from the global, setup-view or update configuration and writes back to
 * it. Setters write the config value first, then raise PropertyChanged, then call
 * OnConfigurationChanged. The three plain toggles also set WasEdited. Turning expert settings on
 * needs a Yes to a Yes/No/Cancel question, while turning it off is applied at once.
 */
using System.Windows;

using LordeNo.Localization;
using LordeNo.UI.Common;


namespace LordeNo.UI.Configuration
{
    public class ConfigurationExpertSettingsViewModel : ConfigurationViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Hands the base class the ExpertSettings tab type and a lambda returning the localized
        /// tab title, so the text is read whenever the base calls it rather than fixed here.
        /// </summary>
        public ConfigurationExpertSettingsViewModel()
            : base(TabTypes.ExpertSettings, () => Localization.UI.UI.ConfigurationViewExpertSettings, false, false)
        {
        }
        #endregion
        #region Properties

        private const string LordeNo = "LordeNo";
        private const MessageBoxButton YesNoCancelButton = MessageBoxButton.YesNoCancel;
        /// <summary>
        /// Backing field for WasEdited; it starts false, and within this class it is only ever set
        /// to true, by the three toggle setters below.
        /// </summary>
        private bool m_WasEdited;

        public bool ActivateExpertSettings
        {
            get
            {
                return CurrentConfig.GlobalConfig.EnableExpertSettings;
            }
            set
            {
                // Only enabling asks for confirmation. Any result other than Yes (No, Cancel or
                // None) returns before the config is touched or PropertyChanged is raised, so the
                // stored flag stays as it was. Disabling skips the question.
                if (value)
                {
                    var questionText = Localization.UI.UI.ConfigurationViewExpertActivateQuestion;
                    var activateExspertSettings = MessageBoxHelper.ShowMessageBox(questionText, LordeNo, YesNoCancelButton, MessageBoxImage.Question, GetMessageBoxStyle(), MessageBoxResult.None);
                    if (activateExspertSettings != MessageBoxResult.Yes)
                    {
                        return;
                    }
                }

                // Unlike the three toggles below, this setter does not set WasEdited.
                CurrentConfig.GlobalConfig.EnableExpertSettings = value;
                OnPropertyChanged(() => ActivateExpertSettings);
                OnConfigurationChanged();
            }
        }

        public bool WasEdited
        {
            get
            {
                return m_WasEdited;
            }
            set
            {
                m_WasEdited = value;
                OnPropertyChanged(() => WasEdited);
            }
        }

        public bool EnableAdvancedFeatures
        {
            get
            {
                return CurrentConfig.GlobalConfig.EnableAdvancedFeatures;
            }
            set
            {
                CurrentConfig.GlobalConfig.EnableAdvancedFeatures = value;
                // WasEdited is set before the change is announced, so handlers of the
                // EnableAdvancedFeatures notification already see it as true; the two setters
                // below keep the same order.
                WasEdited = true;
                OnPropertyChanged(() => EnableAdvancedFeatures);
                OnConfigurationChanged();
            }
        }

        public bool EnableShowAdvancedSettings
        {
            get
            {
                return CurrentConfig.SetupView.ShowAdvancedSettings;
            }
            set
            {
                CurrentConfig.SetupView.ShowAdvancedSettings = value;
                WasEdited = true;
                OnPropertyChanged(() => EnableShowAdvancedSettings);
                OnConfigurationChanged();
            }
        }

        #endregion
        public bool EnableDownloadInternalReleases
        {
            get
            {
                return CurrentConfig.GlobalConfig.UpdateConfig.CheckForInternalReleases;
            }
            set
            {
                CurrentConfig.GlobalConfig.UpdateConfig.CheckForInternalReleases = value;
                WasEdited = true;
                OnPropertyChanged(() => EnableDownloadInternalReleases);
                OnConfigurationChanged();
            }
        }


        /// <summary>
        /// Every message box in this tab uses the same style.
        /// </summary>
        private static Style GetMessageBoxStyle()
        {
            return MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
        }
    }
}
