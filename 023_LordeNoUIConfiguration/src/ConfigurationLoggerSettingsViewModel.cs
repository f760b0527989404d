/*
 * Logger configuration tab: gives the base view model its tab type, a delegate returning the
 * localized title, and two false flags, with no logic of its own.
 */
using LordeNo.UI.Common;


namespace LordeNo.UI.Configuration
{
  public class ConfigurationLoggerSettingsViewModel : ConfigurationViewModelBase
  {
    #region constructor / destructor

    public ConfigurationLoggerSettingsViewModel()
      : base(TabTypes.ConfigLogger, () => global::LordeNo.Localization.UI.UI.ConfigurationViewLogger, false, linkToRestoreOnFileChange: false)
    {
    }

    #endregion constructor / destructor
  }
}
