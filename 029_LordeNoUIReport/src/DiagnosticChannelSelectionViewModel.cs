/*
 * Points the inherited channel selection at the diagnostic part of the compare report
 * configuration, where it reads and writes its saved channel string.
 */
using LordeNo.UI.Common;
using LordeNo.Configuration.Contracts;

namespace LordeNo.UI.Report
{
    public class DiagnosticChannelSelectionViewModel : ChannelSelectionViewModel
    {
        private ICompareReportConfig Config
        {
            get
            {
                return CurrentConfig.ReportView.CompareReportConfig;
            }
        }

        public override string ChannelConfig
        {
            get
            {
                return Config.DiagnosticActiveChannels;
            }
            set
            {
                // An equal value is not written back to the configuration.
                if (Config.DiagnosticActiveChannels == value)
                {
                    return;
                }
                Config.DiagnosticActiveChannels = value;
            }
        }
    }
}
