using System;
using System.Collections.ObjectModel;
using LordeNo.UI.Common;

namespace LordeNo.UI.Configuration
{
    /// <summary>
    /// The configuration tab of the main window: holds the configuration pages, passes their
    /// changes on, and shows in its title when an update is available.
    /// </summary>
    public class ConfigurationTabViewModel : ConfigurationViewModelBase
    {
        private ConfigurationViewModelBase m_SelectedPage;

        public ConfigurationTabViewModel()
            : base(TabTypes.Configuration, () => global::LordeNo.Localization.UI.UI.CommonConfiguration, false, false)
        {
            AutoUpdateSettings = new ConfigurationAutoUpdateSettingsViewModel(this);
            Pages = new ObservableCollection<ConfigurationViewModelBase>
            {
                new ConfigurationGeneralSettingsViewModel(),
                new ConfigurationUnitSettingsViewModel(),
                new ConfigurationExpertSettingsViewModel(),
                AutoUpdateSettings
            };

            foreach (var page in Pages)
            {
                page.ConfigurationChanged += Page_ConfigurationChanged;
            }

            SelectedPage = Pages[0];
        }

        public ObservableCollection<ConfigurationViewModelBase> Pages { get; private set; }

        public ConfigurationAutoUpdateSettingsViewModel AutoUpdateSettings { get; private set; }

        public ConfigurationViewModelBase SelectedPage
        {
            get { return m_SelectedPage; }
            set
            {
                if (value == m_SelectedPage)
                    return;

                if (m_SelectedPage != null)
                    m_SelectedPage.IsActive = false;
                m_SelectedPage = value;
                if (m_SelectedPage != null)
                    m_SelectedPage.IsActive = true;
                OnPropertyChanged(() => SelectedPage);
            }
        }

        /// <summary>
        /// Takes the update notification of the auto update page and shows it in the tab title.
        /// </summary>
        public void UpdateShowNotification()
        {
            ShowNotification = AutoUpdateSettings.ShowNotification;
            UpdateMainTabConfigurationDisplayName();
        }

        private void Page_ConfigurationChanged(object sender, EventArgs e)
        {
            if (sender == AutoUpdateSettings)
                UpdateShowNotification();

            OnConfigurationChanged();
        }
    }
}
