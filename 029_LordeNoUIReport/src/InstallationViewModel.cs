/*
 * Edits the wave injector coupling text of the current report, which is stored in
 * CurrentConfig.ReportView.WICoupling, and tells listeners through InstallationChanged whenever
 * that text is set. InstallationEnytriesAvailable reports whether the active data set has a
 * physical channel with a wave injector type other than WaveInjectorNoWI. The ReportParams
 * properties supply localized labels from the ReportView category.
 */
using System;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    /// <summary>
    /// View model for filling installation infos
    /// </summary>
    public class InstallationViewModel : SelectionViewModelBase
    {
        #region constructor
        public InstallationViewModel()
            : base("")
        {
        }
        #endregion

        public string ReportParamsInstallation
        {
            get
            {
                return Localizator.GetText(ECategory.ReportView, "ReportParametersInstallation");
            }
        }

        public string ReportParamsWICoupling
        {
            get
            {
                return Localizator.GetText(ECategory.ReportView, "ReportParametersInstallationWICoupling");
            }
        }

        /// <summary>
        /// True when any physical channel's measurement point has a wave injector type other than
        /// WaveInjectorNoWI.
        /// </summary>
        public bool InstallationEnytriesAvailable
        {
            get
            {
                // Without an active data set, there is nothing to inspect, so the result is false;
                // with no channels, the loop is skipped and the result is also false.
                if (!HasActiveDataSet)
                    return false;

                foreach (var chVM in ActiveDataSet.Channels)
                {
                    // Only physical channels are considered; a channel with a null measurement
                    // point is skipped.
                    if (chVM.ChannelType == EChannelType.Physical)
                    {
                        var mp = chVM.MeasurementPoint; // if should be, it's an physical channel
                        if (mp != null && mp.MeasurementAndFluid.WaveInjectorType.Value != EExtendedWaveInjectorType.WaveInjectorNoWI)
                            return true;
                    }
                }
                return false;
            }
        }

        #region public properties

        /// <summary>
        /// sets/gets the description for the wave injector coupling of the current report
        /// </summary>
        public string InstallationWICoupling
        {
            get
            {
                return CurrentConfig.ReportView.WICoupling;
            }
            set
            {
                // The value is written and the events are raised even if it equals the current
                // text.
                CurrentConfig.ReportView.WICoupling = value;
                OnPropertyChanged(() => InstallationWICoupling);
                Changed();
            }
        }

        #endregion


        #region methods (public)

        public void Clear()
        {
            // Clearing goes through the setter, so it also raises PropertyChanged and
            // InstallationChanged.
            InstallationWICoupling = string.Empty;
        }

        #endregion

        #region events and handlers
        public event EventHandler<RequireUpdateEventArgs> InstallationChanged;
        #endregion

        #region methods (private)
        private void Changed()
        {
            if (InstallationChanged == null)
                return;
            // The arguments are the same ones the other report view models pass for a details
            // change: EReportUpdateCharts.None and true.
            InstallationChanged(this, new RequireUpdateEventArgs(EReportUpdateCharts.None, true));
        }
        #endregion

    }
}
