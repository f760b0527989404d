using System;
using LordeNo.UI.Common;

namespace LordeNo.UI.Configuration
{
    public abstract class ConfigurationViewModelBase : TabViewModelBase
    {
        /// <summary>
        /// Configuration tabs always pass TabUpdateType.NoUpdate and false as the last base argument;
        /// only the localization, overview and compare settings vary.
        /// </summary>
        protected ConfigurationViewModelBase(
            TabTypes type,
            Func<string> getLocalization,
            bool showOverView,
            bool canCompare = false,
            bool linkToRestoreOnFileChange = false)
            : base(type, TabUpdateType.NoUpdate, getLocalization, showOverView, canCompare, false)
        {
        }

        /// <summary>
        /// This event is raised by OnConfigurationChanged for derived views, and only when there
        /// are subscribers.
        /// </summary>
        public event EventHandler<EventArgs> ConfigurationChanged;

        protected void OnConfigurationChanged()
        {
            if (ConfigurationChanged != null)
            {
                ConfigurationChanged(this, EventArgs.Empty);
            }
        }
    }
}
