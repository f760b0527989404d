/*
 * Turns an auto updater state into its display text through a single switch, keeping no state
 * between calls.
 */
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    using UI = global::LordeNo.Localization.UI.UI;

    /// <summary>
    /// The text shown for a state of the auto updater; states without a text of their own show
    /// their name.
    /// </summary>
    public static class AutoUpdateStateFormatting
    {
        /// <summary>
        /// The result depends only on the argument, and each listed state reads a property of the
        /// localized UI resources, so the text follows the current UI culture.
        /// </summary>
        public static string GetStateString(EUpdateState state)
        {
            switch (state)
            {
                case EUpdateState.Configured:
                    return UI.ConfigurationViewAutoUpdateCanCheckForUpdates;
                case EUpdateState.DownloadAvailable:
                    return UI.ConfigurationViewAutoUpdateUpdateAvaiable;
                case EUpdateState.DowngradeAvailable:
                    return UI.AutoUpdateDowngradeAvailable;
                case EUpdateState.DownloadingUpdate:
                    return UI.AutoUpdateDownloading;
                // Downgrade states have texts of their own rather than sharing the update texts.
                case EUpdateState.DownloadingDowngrade:
                    return UI.AutoUpdateDowngradeDownloading;
                case EUpdateState.DowngradeDownloaded:
                    return UI.AutoUpdateDowngradeDownloaded;
                case EUpdateState.ReadyToInstall:
                    return UI.ConfigurationViewAutoUpdateReadyToInstall;
                case EUpdateState.InstallOnClose:
                    return UI.ConfigurationViewAutoUpdateInstallOnClose;
                default:
                    // An undefined numeric value shows as its digits, so a new state needs a case
                    // above to get localized text.
                    return state.ToString();
            }
        }
    }
}
