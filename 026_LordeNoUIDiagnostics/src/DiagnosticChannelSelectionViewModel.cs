/*
 * Keeps the active channel string of the compare-trend diagnostics view in the current
 * configuration instead of a field of its own.
 */
namespace LordeNo.UI.Diagnostics
{
    #region USING DIRECTIVES

    using LordeNo.Configuration.Contracts;
    using LordeNo.UI.Common;

    #endregion // USING DIRECTIVES

    /// <summary>
    /// Channel choice of the compare-trend tab, stored directly in its configuration.
    /// </summary>
    public class DiagnosticChannelSelectionViewModel : ChannelSelectionViewModel
    {
        #region PROPERTIES

        /// <summary>
        /// The configuration is looked up on each access, so reads and writes go to whichever
        /// configuration is current at that moment.
        /// </summary>
        private IDiagnosticsViewCompareTrendConfig Config
        {
            get
            {
                return CurrentConfig.DiagnosticsView.DiagnosticsViewCompareTrendConfig;
            }
        }

        public override string ChannelConfig
        {
            get
            {
                return Config.ActiveChannels;
            }
            set
            {
                // Only a different value is written, so setting the same string leaves the
                // configuration untouched.
                if (Config.ActiveChannels == value)
                {
                    return;
                }
                Config.ActiveChannels = value;
            }
        }

        #endregion // PROPERTIES
    }
}
