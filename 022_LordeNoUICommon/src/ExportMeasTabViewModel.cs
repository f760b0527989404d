/*
 * Holds what an export control reads to render a measurement tab. That is the diagrams to export,
 * an optional statistics table, a compact legend of distinct channel and color pairs, and
 * read-only flags that mirror the measurement export configuration. CopyToClipboard switches the
 * caller's diagrams to static interaction and sets each one's x-axis visibility from the
 * configured style. It wraps the visible ones in ExportChartViewModel instances and hands this
 * view model to ExportMeasTabControl. Afterwards it puts back each diagram's original x-axis and
 * interaction settings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using LordeNo.Configuration.Contracts;
using LordeNo.Localization;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// A single compact legend entry, pairing a channel id with the line color it is drawn in.
    /// </summary>
    public class ExportCompactChartLegend
    {
        public ExportCompactChartLegend(string channel, Color color)
        {
            Channel = channel;
            Color = color;
        }

        public string Channel { get; private set; }
        public Color Color { get; private set; }
    }

    public class ExportMeasTabViewModel : SelectionViewModelBase
    {
        private ObservableCollection<ExportCompactChartLegend> m_CompactLegendInfo;
        private ObservableCollection<ExportChartViewModel> m_ExportDiagrams;
        private StatisticsTableViewModel m_StatisticsTable;

        public ObservableCollection<ExportCompactChartLegend> CompactLegendInfo
        {
            get { return m_CompactLegendInfo; }
            private set
            {
                if (value == m_CompactLegendInfo)
                    return;
                m_CompactLegendInfo = value;
                OnPropertyChanged(() => CompactLegendInfo);
            }
        }

        public ObservableCollection<ExportChartViewModel> ExportDiagrams
        {
            get { return m_ExportDiagrams; }
            private set
            {
                if (value == m_ExportDiagrams)
                    return;
                m_ExportDiagrams = value;
                OnPropertyChanged(() => ExportDiagrams);
            }
        }

        public StatisticsTableViewModel StatisticsTable
        {
            get { return m_StatisticsTable; }
            private set
            {
                if (value == m_StatisticsTable)
                    return;
                m_StatisticsTable = value;

                OnPropertyChanged(() => StatisticsTable);
            }
        }

        /// <summary>
        /// The configuration object is captured in the constructor. The style properties below read
        /// from this stored object on every get rather than copying its values.
        /// </summary>
        private IMeasurementExportConfig m_Config;
        public ChartExportSizesViewModel ExportSettings { get; set; }
        public EMeasurementExportXAxis XAxisStyle { get { return m_Config.XAxis; } }
        public EMeasurementExportOverview OverviewStyle { get { return m_Config.Overview; } }
        public EMeasurementExportDiagnostics DiagnosticsStyle { get { return m_Config.Diagnostics; } }
        public EMeasurementExportTimeRange TimeRangeStyle { get { return m_Config.TimeRange; } }
        public bool IsAutoLegend { get { return m_Config.Legend == EMeasurementExportLegend.Auto; } }
        public bool IsCompactLegend { get { return m_Config.Legend == EMeasurementExportLegend.Compact; } }
        public bool IsChannelsLegend { get { return m_Config.Legend == EMeasurementExportLegend.Channels; } }
        public bool IsQuantitiesLegend { get { return m_Config.Legend == EMeasurementExportLegend.Quantities; } }
        public bool IsNoneLegend { get { return m_Config.Legend == EMeasurementExportLegend.None; } }
        /// <summary>
        /// True for Auto, Channels or Quantities, and false for Compact and None.
        /// </summary>
        public bool IsSingleChartLegend { get { return IsAutoLegend || IsChannelsLegend || IsQuantitiesLegend; } }
        public bool IsTopOverview { get { return m_Config.Overview == EMeasurementExportOverview.Top; } }
        public bool IsBottomOverview { get { return m_Config.Overview == EMeasurementExportOverview.Bottom; } }
        public bool IsTopTimeRange { get { return m_Config.TimeRange == EMeasurementExportTimeRange.Top; } }
        public bool IsBottomTimeRange { get { return m_Config.TimeRange == EMeasurementExportTimeRange.Bottom; } }
        public bool IsRightDiagnostics { get { return m_Config.Diagnostics == EMeasurementExportDiagnostics.Right; } }
        public bool IsBottomDiagnostics { get { return m_Config.Diagnostics == EMeasurementExportDiagnostics.Bottom; } }
        public int DiagramWidth { get { return m_Config.DiagramWidth; } }
        public int DiagramHeight { get { return m_Config.DiagramHeight; } }
        /// <summary>
        /// Both dates are formatted again from the active device's selected range each time they
        /// are read.
        /// </summary>
        public string StartDateTime { get { return Localizator.GetLocalizedDateTime(EDateTimeFormat.FullDateTime, ActiveDeviceData.SelectedRange.StartTime, false); } }
        public string EndDateTime { get { return Localizator.GetLocalizedDateTime(EDateTimeFormat.FullDateTime, ActiveDeviceData.SelectedRange.EndTime, false); } }

        public ExportMeasTabViewModel()
            : base(string.Empty)
        {
            ExportDiagrams = new ObservableCollection<ExportChartViewModel>();
            CompactLegendInfo = new ObservableCollection<ExportCompactChartLegend>();
            m_Config = CurrentConfig.MeasurementView.MeasurementExportConfig;
            // Starts with no table. CopyToClipboard sets it only when at least one diagram is
            // exported.
            StatisticsTable = null;
            ExportSettings = new ChartExportSizesViewModel();
            // Export sizes come from the configured diagram width and height at construction.
            ExportSettings.Calculate(DiagramWidth, DiagramHeight);
        }

        public void CopyToClipboard(IEnumerable<DiagramConfigMeasurementViewModel> diagrams, StatisticsTableViewModel tableViewModel)
        {
            // The queues hold the original values in enumeration order, so the finally block can
            // restore them by walking the same sequence again. This relies on diagrams yielding
            // the same items in the same order each time it is enumerated.
            var cachedShowXAxisProperty = new Queue<bool>();
            var cachedInteractionModeProperty = new Queue<ChartInteractionMode>();
            foreach (var diagram in diagrams)
            {
                cachedShowXAxisProperty.Enqueue(diagram.ShowXAxis);
                cachedInteractionModeProperty.Enqueue(diagram.InteractionMode);
                // Every diagram, visible or not, is made static before the export starts.
                diagram.InteractionMode = ChartInteractionMode.Static;
            }

            try
            {
                // Export diagrams from an earlier copy are dropped, so each copy starts from an
                // empty list.
                m_ExportDiagrams.Clear();
                foreach (var diagram in diagrams)
                {
                    if (diagram.IsVisible)
                    {
                        bool showXAxis = false;
                        // Last() is taken over all diagrams, hidden ones included. For example,
                        // with LastDiagram and three diagrams only the third gets an x-axis, and
                        // if the third is hidden no exported diagram shows one. AllDiagrams gives
                        // every visible diagram an axis, and any other style leaves all axes off.
                        if ((XAxisStyle == EMeasurementExportXAxis.LastDiagram && diagram == diagrams.Last()) || XAxisStyle == EMeasurementExportXAxis.AllDiagrams)
                        {
                            showXAxis = true;
                        }

                        diagram.ShowXAxis = showXAxis;
                        // Each export chart shares this view model's ExportSettings and gets no
                        // image context entries.
                        ExportChartViewModel exportChartViewModel = new ExportChartViewModel(diagram, ExportSettings, Enumerable.Empty<ImageContext>());
                        m_ExportDiagrams.Add(exportChartViewModel);
                    }
                }

                // With no visible diagrams nothing is copied, and the statistics table and legend
                // keep the values from the previous copy.
                if (m_ExportDiagrams.Count > 0)
                {
                    StatisticsTable = tableViewModel;
                    // The legend is cleared even when the style is not compact, so entries from an
                    // earlier copy do not carry over.
                    CompactLegendInfo.Clear();
                    if (IsCompactLegend)
                    {
                        CompileCompactLegendInfo();
                    }
                    // The control is given this view model and reads the diagrams, table and
                    // legend set above.
                    var c = new ExportMeasTabControl(this);
                    c.CopyToClipboard();
                }
            }
            finally
            {
                // Restores in the same order the values were queued, also when the copy above
                // throws, so the diagrams never stay static.
                foreach (var diagram in diagrams)
                {
                    diagram.ShowXAxis = cachedShowXAxisProperty.Dequeue();
                    diagram.InteractionMode = cachedInteractionModeProperty.Dequeue();
                }
            }
        }

        /// <summary>
        /// Collects one entry per distinct channel id and color pair across the entries of all
        /// exported diagrams, in first-seen order. The same channel drawn in another color gets its
        /// own entry. The Any check scans the whole legend for each entry.
        /// </summary>
        private void CompileCompactLegendInfo()
        {
            foreach (ExportChartViewModel diagram in ExportDiagrams)
            {
                foreach (DiagramEntryViewModel diagramEntryViewModel in diagram.Diagram.Entries)
                {
                    string channel = diagramEntryViewModel.Channel.ChannelId;
                    Color color = diagramEntryViewModel.RenderSeries.LineColor;
                    if (!CompactLegendInfo.Any(oneElem => oneElem.Channel == channel && oneElem.Color == color))
                    {
                        ExportCompactChartLegend newElem = new ExportCompactChartLegend(channel, color);
                        m_CompactLegendInfo.Add(newElem);
                    }
                }
            }
        }
    }
}
