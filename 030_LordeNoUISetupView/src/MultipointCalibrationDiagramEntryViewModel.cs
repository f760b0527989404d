/*
 * Holds the duty, reference and secondary values of one calibration diagram entry; its setters
 * raise no change notification.
 */
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class MultipointCalibrationDiagramEntryViewModel : NotifyBase
    {
        public double Duty { get; set; }
        public double Reference { get; set; }
        public double Secondary { get; set; }
    }
}
