/*
 * Exposes three report output flags stored in CurrentConfig.ReportView, plus HasDataSeries, which
 * is read live from the active data set. Each flag setter writes to the config and raises
 * PropertyChanged every time, with no equality check. Clear resets all three flags to true.
 */
using System.Linq;

using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    public class OtherSettingsViewModel : SelectionViewModelBase
    {
        #region constructor
        public OtherSettingsViewModel()
            : base("")
        {
        }
        #endregion

        #region public properties
        public bool ExportDataEnabled
        {
            get { return CurrentConfig.ReportView.ExportData; }
            set
            {
                CurrentConfig.ReportView.ExportData = value;
                OnPropertyChanged(() => ExportDataEnabled);
            }
        }

        public bool AutoOpenReport
        {
            get
            {
                return CurrentConfig.ReportView.AutoOpenReport;
            }
            set
            {
                CurrentConfig.ReportView.AutoOpenReport = value;
                OnPropertyChanged(() => AutoOpenReport);
            }
        }

        public bool EmbedOriginalData
        {
            get
            {
                return CurrentConfig.ReportView.EmbedOriginalData;
            }
            set
            {
                CurrentConfig.ReportView.EmbedOriginalData = value;
                OnPropertyChanged(() => EmbedOriginalData);
            }
        }

        public bool HasDataSeries
        {
            get
            {
                // Without an active data set, the result is false; otherwise it is true when the
                // data set has at least one measurement series.
                if (!this.HasActiveDataSet)
                    return false;

                return ActiveDataSet.MeasurementSeries.Any();
            }
        }
        #endregion

        #region methods (public)
        public void Initialize()
        {
            // HasDataSeries has no backing field, so a binding only re-reads it when this
            // notification is raised, for example after a data set is opened.
            OnPropertyChanged(() => HasDataSeries);
        }

        public void Clear()
        {
            // Resetting sets all three flags to true rather than false.
            ExportDataEnabled = true;
            AutoOpenReport = true;
            EmbedOriginalData = true;
        }
        #endregion
    }
}
