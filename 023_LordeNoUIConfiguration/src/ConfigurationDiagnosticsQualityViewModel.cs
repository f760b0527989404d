/*
 * Diagnostics-quality configuration tab: hands the base view model its tab type, a localized title
 * read through a delegate, and two false flags, adding nothing else.
 */
using LordeNo.UI.Common;


namespace LordeNo.UI.Configuration
{
  public class ConfigurationDiagnosticsQualityViewModel : ConfigurationViewModelBase
  {
    #region constructor / destructor

    public ConfigurationDiagnosticsQualityViewModel()
      : base(TabTypes.ConfigDiagnosticsQuality, () => global::LordeNo.Localization.UI.UI.ConfigurationViewDiagnostics, false, linkToRestoreOnFileChange: false)
    {
    }

    #endregion constructor / destructor
  }
}
