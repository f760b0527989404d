/*
 * Configures and renders up to two summary-page charts, each showing one user-chosen measurement
 * column (ELoggerCol), into a list supplied by the caller. The include flags and column choices
 * live in CurrentConfig.ReportView, not in this object. Changing one rebuilds the list through
 * Update and raises SummaryGraphsChanged with EReportUpdateCharts.Summary. Update renders a chart
 * only when it is included and the active data set has a measurement series for its column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    public class SummaryDiagramsViewModel : SelectionViewModelBase
    {
        /// <summary>
        /// Shared with the caller and cleared and refilled in place by Update.
        /// </summary>
        private readonly IList<ReportDiagram> m_SummaryCharts; 

        public event EventHandler<RequireUpdateEventArgs> SummaryGraphsChanged;

        public SummaryDiagramsViewModel(IList<ReportDiagram> summaryCharts) : base("")
        {
            m_SummaryCharts = summaryCharts;
        }

        /// <summary>
        /// The config is always written and notified. A rebuild and the event follow only when the
        /// active data set has the chosen column, because only then does the flag change what
        /// Update renders.
        /// </summary>
        public bool IncludeSummaryGraph1
        {
            get { return CurrentConfig.ReportView.IncludeSummaryChart1; }
            set
            {
                CurrentConfig.ReportView.IncludeSummaryChart1 = value;
                OnPropertyChanged(() => IncludeSummaryGraph1);
                if (!HasActiveDataSet)
                {
                    return;
                }
                if (!ActiveDataSet.MeasurementSeries.Any(oneElem => oneElem.Property.MeasurementProperty == SummaryGraph1LoggerCol))
                {
                    return;
                }

                Update();
                Changed();
            }
        }

        public bool IncludeSummaryGraph2
        {
            get { return CurrentConfig.ReportView.IncludeSummaryChart2; }
            set
            {
                CurrentConfig.ReportView.IncludeSummaryChart2 = value;
                OnPropertyChanged(() => IncludeSummaryGraph2);
                if (!HasActiveDataSet)
                {
                    return;
                }
                if (!ActiveDataSet.MeasurementSeries.Any(oneElem => oneElem.Property.MeasurementProperty == SummaryGraph2LoggerCol))
                {
                    return;
                }

                Update();
                Changed();
            }
        }

        /// <summary>
        /// Stored in the config as uint. Every set rebuilds and raises the event, even for the same
        /// value or a column the data set lacks.
        /// </summary>
        public ELoggerCol SummaryGraph1LoggerCol
        {
            get { return (ELoggerCol) CurrentConfig.ReportView.SummaryChart1LoggerCol; }
            set
            {
                CurrentConfig.ReportView.SummaryChart1LoggerCol = (uint) value;
                OnPropertyChanged(() => SummaryGraph1LoggerCol);
                Update();
                Changed();
            }
        }

        public ELoggerCol SummaryGraph2LoggerCol
        {
            get { return (ELoggerCol) CurrentConfig.ReportView.SummaryChart2LoggerCol; }
            set
            {
                CurrentConfig.ReportView.SummaryChart2LoggerCol = (uint) value;
                OnPropertyChanged(() => SummaryGraph2LoggerCol);
                Update();
                Changed();
            }
        }

        public IEnumerable<ELoggerCol> AvailableLoggerCols
        {
            get { return ActiveDataSet.MeasurementPropertiesInDataSet; }
        }

        /// <summary>
        /// Fills the localized caption's placeholder with "1", and SummaryGraph2 fills it with "2".
        /// </summary>
        public string SummaryGraph1
        {
            get { return string.Format(Localizator.GetText(ECategory.ReportDatagrid, "ReportViewSettingsSummaryGraph"), "1"); }
        }

        public string SummaryGraph2
        {
            get { return string.Format(Localizator.GetText(ECategory.ReportDatagrid, "ReportViewSettingsSummaryGraph"), "2"); }
        }

        /// <summary>
        /// Refreshes the bindings that depend on the active data set, without rendering anything.
        /// </summary>
        public void Initialize()
        {
            OnPropertyChanged(() => HasActiveNonSetupDataSet);
            OnPropertyChanged(() => AvailableLoggerCols);
            SignalPropertiesChanged();
        }

        /// <summary>
        /// Both charts share one size, derived from the active and physical channel counts. Graph 1
        /// is added before Graph 2, so when both are present the list order matches the slot
        /// numbers.
        /// </summary>
        public void Update()
        {
            if (!HasActiveDataSet)
            {
                return;
            }
            m_SummaryCharts.Clear();

            var logicSetup = ActiveDataSet.DataSet.LogicSetup;
            var width = Excel.GetPixelWidthForSummaryTabChart(logicSetup.AllActiveChannelsNames.Count(),
                logicSetup.AllActivePhysicalChannelNames.Count());
			var height = Excel.PixelHeightForSummaryTabChart;

			if (IncludeSummaryGraph1 && ActiveDataSet.MeasurementSeries.Any(oneElem => oneElem.Property.MeasurementProperty == SummaryGraph1LoggerCol))
			{
			    Add(SummaryGraph1LoggerCol, width, height);
			}
			if (IncludeSummaryGraph2 && ActiveDataSet.MeasurementSeries.Any(oneElem => oneElem.Property.MeasurementProperty == SummaryGraph2LoggerCol))
			{
			    Add(SummaryGraph2LoggerCol, width, height);
			}
		}

        /// <summary>
        /// Writes the config directly instead of through the setters, which would rebuild and raise
        /// the event four times. It then notifies the bindings and rebuilds once, without raising
        /// SummaryGraphsChanged. The defaults are FlowVelocity for chart 1 and SoundSpeed for chart
        /// 2.
        /// </summary>
        public void Clear()
        {
            CurrentConfig.ReportView.IncludeSummaryChart1 = true;
            CurrentConfig.ReportView.IncludeSummaryChart2 = true;
            CurrentConfig.ReportView.SummaryChart1LoggerCol = (uint) ELoggerCol.FlowVelocity;
            CurrentConfig.ReportView.SummaryChart2LoggerCol = (uint) ELoggerCol.SoundSpeed;
            SignalPropertiesChanged();

            Update();
        }

        private void SignalPropertiesChanged()
        {
            OnPropertyChanged(() => IncludeSummaryGraph1);
            OnPropertyChanged(() => IncludeSummaryGraph2);
            OnPropertyChanged(() => SummaryGraph1LoggerCol);
            OnPropertyChanged(() => SummaryGraph2LoggerCol);
        }

        /// <summary>
        /// Renders the column through a new DiagramViewModel and appends the result, so each call
        /// adds exactly one entry.
        /// </summary>
        private void Add(ELoggerCol loggerCol, int width, int height)
        {
            var viewModel =
                new DiagramViewModel(loggerCol, false);
            var report = viewModel.GetReportDiagram(width, height, 2);
            m_SummaryCharts.Add(report);
        }

        /// <summary>
        /// Tells listeners that only the Summary chart group needs rebuilding.
        /// </summary>
        private void Changed()
        {
            if (SummaryGraphsChanged == null)
            {
                return;
            }
            SummaryGraphsChanged(this, new RequireUpdateEventArgs(EReportUpdateCharts.Summary, false));
        }
    }
}
