/*
 * Shows a statistics table for the active data set in a diagnostics tab, with commands to copy it
 * as text or image and to export it to a file. The expander states and table settings are loaded
 * from the table config in LazyInitialize and saved in WriteConfiguration. Selection range changes
 * go through a one-shot 300 ms timer, so a burst of changes leads to a single recalculation. The
 * table is marked invalid until that recalculation runs back through Invoke.
 */
namespace LordeNo.UI.Diagnostics
{
    #region USING DIRECTIVES

    using LordeNo.UI.Common;
    using LordeNo.Configuration.Contracts;
    using LordeNo.Contracts;
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.Logic;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Localization.UI;

    #endregion // USING DIRECTIVES

    public class DiagnosticsTableTabViewModel : DiagnosticsTabViewModelBase, IDisposable
    {
        #region MEMBERS

        /// <summary>
        /// One-shot timer for the pending recalculation. It is replaced on every selection change
        /// and released in Dispose.
        /// </summary>
        private Timer m_TriggerUpdateTimer;

        /// <summary>
        /// Held locally and copied from and to the table config, unlike the compare-trend tab,
        /// which reads the config directly.
        /// </summary>
        private Boolean m_IsConfigurationExpanded;
        private Boolean m_IsExportExpanded;
        #endregion // MEMBERS

        #region PROPERTIES

        public Boolean IsConfigurationExpanded
        {
            get
            {
                return m_IsConfigurationExpanded;
            }
            set
            {
                if (value != m_IsConfigurationExpanded)
                {
                    m_IsConfigurationExpanded = value;
                    OnPropertyChanged(() => IsConfigurationExpanded);
                }
            }
        }

        public Boolean IsExportExpanded
        {
            get
            {
                return m_IsExportExpanded;
            }
            set
            {
                if (value == m_IsExportExpanded)
                {
                    return;
                }

                m_IsExportExpanded = value;
                OnPropertyChanged(() => IsExportExpanded);
            }
        }

        public StatisticsTableViewModel StatisticsTable
        {
            get;
            private set;
        }

        public DataExportViewModel DataExport
        {
            get;
            private set;
        }

        public ICommand CopyDiagnosticsAsTextCommand
        {
            get;
            private set;
        }
        public ICommand CopyDiagnosticsAsImageCommand
        {
            get;
            private set;
        }

        #endregion // PROPERTIES

        #region INTERFACE

        public DiagnosticsTableTabViewModel()
            : base(TabTypes.DiagnosticsViewTable, delegate { return UI.DiagnosticsViewTable; }, 
                true, true)
        {
            CopyDiagnosticsAsTextCommand = new RelayCommand(this.OnCopyDiagnosticsAsText, Logic.ApplicationReportManager);
            CopyDiagnosticsAsImageCommand = new RelayCommand(this.OnCopyDiagnosticsAsImage, Logic.ApplicationReportManager);

            StatisticsTable = new StatisticsTableViewModel();
            DataExport = new DataExportViewModel();
            DataExport.ExportData += DataExport_Export;
        }

        /// <summary>
        /// The tab title follows the statistics table's title rather than a fixed caption.
        /// </summary>
        public override String DisplayName
        {
            get
            {
                return StatisticsTable.Title;
            }
        }

        #endregion // INTERFACE

        #region DISPOSE

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the pending update timer needs releasing.
        /// </summary>
        private void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (m_TriggerUpdateTimer != null)
                {
                    m_TriggerUpdateTimer.Dispose();
                }
            }
        }

        #endregion // DISPOSE

        #region VIRTUAL

        public override void WriteConfiguration()
        {
            // Before lazy initialization the local flags and table have not been read from config,
            // so nothing is written.
            if (InitializationState != InitializeState.LazyInitialized)
            {
                return;
            }

            IDiagnosticsViewTableConfig config = CurrentConfig.DiagnosticsView.DiagnosticsViewTableConfig;
            config.IsConfigurationExpanded = IsConfigurationExpanded;
            config.IsExportDataExpanded = IsExportExpanded;
            StatisticsTable.WriteToConfiguration(config);
        }

        protected override void Reset()
        {
            StatisticsTable.Clear();
        }

        protected override void LazyInitialize()
        {
            IDiagnosticsViewTableConfig config = CurrentConfig.DiagnosticsView.DiagnosticsViewTableConfig;
            IsConfigurationExpanded = config.IsConfigurationExpanded;
            IsExportExpanded = config.IsExportDataExpanded;
            StatisticsTable.ReadFromConfiguration(config);

            CalculateStatistics();
        }

        /// <summary>
        /// Recalculates the statistics without rereading the expander states or table settings from
        /// config.
        /// </summary>
        protected override void ReInitialize()
        {
            CalculateStatistics();
        }

        public override void SelectedRangeChanged()
        {
            // Selection changes are ignored without a data set or while the tab is inactive.
            if (!HasActiveDataSet)
            {
                return;
            }
            if (!IsActive)
            {
                return;
            }

            CalculateStatisticsLazy();
        }
        #endregion // VIRTUAL

        #region METHODS

        private void CalculateStatistics()
        {
            // Cleared first, so the table stays empty when there is no data set or no statistics.
            StatisticsTable.Clear();

            if (!HasActiveDataSet)
            {
                return;
            }

            IEnumerable<Statistics> statistic = ActiveDataSet.DataSet.Statistics.Get(null);
            if (statistic == null)
            {
                return;
            }

            // The data set name is shown only in a compare mode. Otherwise the name is empty.
            StatisticsTable.Name = CompareMode == ELogicConnectionCompareMode.None ?
                String.Empty : ActiveDeviceData.GetDataSetName(ActiveDataSet, SelectionNameLength.Long);
            StatisticsTable.Add(statistic);
        }

        private void CalculateStatisticsLazy()
        {
            // In case there are mutiple selection changes while we update the results.
            if (m_TriggerUpdateTimer != null)
            {
                // Disposing the pending timer restarts the delay. For example, three changes 100
                // ms apart give one recalculation 300 ms after the last change.
                m_TriggerUpdateTimer.Dispose();
            }

            // Is disposed in Dispose()
            m_TriggerUpdateTimer = new Timer(this.TriggerUpdate_TimerCallback, null,
                300 /*dueTime*/, Timeout.Infinite/*period*/
             );

            // Marks the shown values as stale until the timer callback recalculates.
            StatisticsTable.IsStatisticValid = false;
        }

        private void TriggerUpdate_TimerCallback(object state)
        {
            // The timer fires on a thread-pool thread, so the table update is handed to the base
            // class's Invoke.
            Invoke(new Action(delegate 
            {
                CalculateStatistics();
                StatisticsTable.IsStatisticValid = true;
            }));
        }

        void DataExport_Export(object sender, ExportDataEventArgs e)
        {
            // Writes the active data set's statistics to the file chosen in the export panel.
            ActiveDataSet.WriteStatistics(e.FileName, null);
        }

        private void OnCopyDiagnosticsAsText()
        {
            ActiveDataSet.CopyStatisticsToClipboard(null);
        }
        private void OnCopyDiagnosticsAsImage()
        {
            DiagnosticsTableControl dignosticsViewTable = new DiagnosticsTableControl(StatisticsTable);
            // Copy the statistic to the clipboard with double DPI resolution.
            dignosticsViewTable.CopyToClipboard(2);
        }

        #endregion // METHODS
    }
}
