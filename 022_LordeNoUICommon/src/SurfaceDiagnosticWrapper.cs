/*
 * Shows the diagnostic box plots of a configuration view model, given as the DataContext, in a
 * chart, with one box plot series and one gap scatter series per entry. Changing the DataContext
 * disconnects the old configuration and connects the new one, and the chart is filled only while
 * the configuration is visible. Collection and entry change events then add, remove or rebind
 * series through a shared list of mappings. After the template is applied, the size changes, the
 * chart is filled, XRange is set or the entries change, one routine widens the x range and scales
 * the box width so that boxes stay within a pixel limit.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using SciChart.Charting.ChartModifiers;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.PointMarkers;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Core.Framework;
using SciChart.Data.Model;
using LordeNo.Definitions;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Hosts the box plots on a numeric x axis whose labels and ticks come from the diagnostics
    /// providers, and keeps the visible x range under its own control.
    /// </summary>
    public class SurfaceDiagnosticWrapper: SurfaceBaseWrapper
    {
        /// <summary>
        /// Setting a non-null range only triggers a recalculation: the range actually applied is
        /// read from the configuration's XVisibleRange, not from this property.
        /// </summary>
        public static readonly DependencyProperty XRangeProperty =
            DependencyProperty.Register("XRange", typeof (DoubleRange), typeof (SurfaceDiagnosticWrapper),
                                        new PropertyMetadata(null, XRangePropertyChanged));

        private static void XRangePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            ((SurfaceDiagnosticWrapper) o).OnXRangePropertyChanged((DoubleRange) args.OldValue, (DoubleRange) args.NewValue);
        }

        /// <summary>
        /// Upper limit, in pixels, for the drawn width of one box plot.
        /// </summary>
        private const double MaxBoxPlotPixelWidth = 40;
        /// <summary>
        /// Pixels granted per x-axis unit when working out how wide the visible range must be to
        /// fit every box.
        /// </summary>
        private const double MaxBoxPlotDistance = 160;
        private static readonly Style s_XAxisStyle;

        /// <summary>
        /// Pairs each entry view model with its box plot series and its gap series. It is searched
        /// with == on the entry, so there is at most one mapping per entry.
        /// </summary>
        private readonly List<DiagnosticSeriesMapping> m_RenderSeriesMappings;

        private readonly DiagnosticsXAxisLabelProvider m_LabelProvider;
        private readonly DiagnosticsXAxisTickProvider m_TickProvider;

        private static readonly Style s_TooltipContainerStyle;
        private static readonly DataTemplate s_TooltipDataTemplate;
        private static readonly ControlTemplate s_RolloverMarkerTemplate;

        public DoubleRange XRange
        {
            get { return (DoubleRange) GetValue(XRangeProperty); }
            set { SetValue(XRangeProperty, value); }
        }

        /// <summary>
        /// Each resource is read once for all instances and cast with "as", so a resource of the
        /// wrong type leaves its field null.
        /// </summary>
        static SurfaceDiagnosticWrapper()
        {
            object tmp;
            tmp = SciChartResourceDictionary["MyTooltipContainerStyle"];
            s_TooltipContainerStyle = tmp as Style;
            tmp = SciChartResourceDictionary["XyTooltipDiagnosticsBoxPlotsTemplate"];
            s_TooltipDataTemplate = tmp as DataTemplate;
            tmp = SciChartResourceDictionary["RolloverMarkerDiagnosticsBoxPlotsTemplate"];
            s_RolloverMarkerTemplate = tmp as ControlTemplate;
            tmp = SciChartResourceDictionary["DiagnosticsXAxisStyle"];
            s_XAxisStyle = tmp as Style;
        }

        public SurfaceDiagnosticWrapper()
        {
            Style = SciChartSurfaceStyle;
            m_RenderSeriesMappings = new List<DiagnosticSeriesMapping>();

            SetQualityGridLinesPanel();

            m_LabelProvider = new DiagnosticsXAxisLabelProvider();
            m_TickProvider = new DiagnosticsXAxisTickProvider();

            NumericAxis xAxis = new NumericAxis();
            XAxis = xAxis;
            xAxis.Style = s_XAxisStyle;
            // Auto ranging is off, so the visible range is set only by
            // AdjustXAxisRangeAndBoxPlotWidth.
            xAxis.AutoRange = SciChart.Charting.Visuals.Axes.AutoRange.Never;
            xAxis.LabelProvider = m_LabelProvider;
            xAxis.TickProvider = m_TickProvider;

            // The surface starts empty. Series appear only when a configuration view model arrives
            // through the DataContext.
            DataContextChanged += DataContextChangedHandler;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The adornment canvas that gives the pixel width may exist only after the template is
            // applied, so the range is recalculated here.
            AdjustXAxisRangeAndBoxPlotWidth();
        }

        protected override void OnSciChartSurfaceSizeChanged()
        {
            base.OnSciChartSurfaceSizeChanged();
            AdjustXAxisRangeAndBoxPlotWidth();
        }

        protected override void UnloadInternal()
        {
            // Nothing is connected without a configuration, so unloading has nothing to undo.
            if (DiagnosticConfiguration == null)
            {
                return;
            }
            DisconnectFromConfigurationViewModel(DiagnosticConfiguration);
        }

        protected override void ClearChart()
        {
            base.ClearChart();
            // The mappings refer to series that the base class has just cleared, so they are
            // dropped as well to stay in step.
            m_RenderSeriesMappings.Clear();
        }

        protected override void FillChart()
        {
            // Updates are suspended while every series is added, and disposing the suspender in
            // finally resumes drawing even if adding a series throws.
            IUpdateSuspender updateSuspend = SuspendUpdates();
            try
            {
                base.FillChart();

                foreach (DiagramEntryDiagnosticViewModel diagramEntry in DiagnosticConfiguration.Entries)
                {
                    AddSeries(diagramEntry);
                }

                // The box widths are set only after all series exist, because the loop at the end
                // of the adjustment changes only mapped series.
                AdjustXAxisRangeAndBoxPlotWidth();
            }
            finally
            {
                if (updateSuspend != null)
                {
                    updateSuspend.Dispose();
                }
            }
        }

        protected override void ChartExportEnabled()
        {
            base.ChartExportEnabled();
            SetSurfaceExportLook();
        }

        /// <summary>
        /// A null range is ignored, for example when the property is cleared.
        /// </summary>
        private void OnXRangePropertyChanged(DoubleRange oldRange, DoubleRange newRange)
        {
            if (newRange == null)
            {
                return;
            }
            AdjustXAxisRangeAndBoxPlotWidth();
        }

        private DiagramConfigDiagnosticViewModel DiagnosticConfiguration
        {
            get { return DataContext as DiagramConfigDiagnosticViewModel; }
        }

        private void DataContextChangedHandler(object sender, DependencyPropertyChangedEventArgs e)
        {
            DiagramConfigDiagnosticViewModel oldConfigVM;
            // The old configuration is released first, so its handlers and series are gone before
            // the new one is attached. A DataContext of any other type is neither disconnected nor
            // connected.
            if (e.OldValue != null)
            {
                oldConfigVM = e.OldValue as DiagramConfigDiagnosticViewModel;
                if (oldConfigVM != null)
                {
                    DisconnectFromConfigurationViewModel(oldConfigVM);
                }
            }
            if (e.NewValue == null)
            {
                return;
            }
            DiagramConfigDiagnosticViewModel newConfigVM = e.NewValue as DiagramConfigDiagnosticViewModel;
            if (newConfigVM == null)
            {
                return;
            }
            ConnectToConfigurationViewModel(newConfigVM);
        }

        private void DisconnectFromConfigurationViewModel(DiagramConfigDiagnosticViewModel configVM)
        {
            // The entry and collection handlers are removed even while hidden, because connecting
            // attached them regardless of visibility.
            DisconnectFromConfiguration(configVM);

            foreach (DiagramEntryDiagnosticViewModel diagramEntry in configVM.Entries)
            {
                diagramEntry.PropertyChanged -= Entry_PropertyChanged;
            }
            configVM.Entries.CollectionChanged -= Entries_CollectionChanged;

            // A hidden configuration never filled the chart, so there is nothing to clear.
            if (!configVM.IsVisible)
            {
                return;
            }
            ClearChart();
        }

        private void ConnectToConfigurationViewModel(DiagramConfigDiagnosticViewModel configVM)
        {
            ConnectToConfiguration(configVM);
            // The handlers are attached even while hidden, so changes made while hidden are still
            // tracked.
            configVM.Entries.CollectionChanged += Entries_CollectionChanged;

            foreach (DiagramEntryDiagnosticViewModel diagramEntry in configVM.Entries)
            {
                diagramEntry.PropertyChanged += Entry_PropertyChanged;
            }

            if (!configVM.IsVisible)
            {
                return;
            }
            // The label and tick providers are set before the fill, because the fill ends by
            // computing the range from which they draw.
            m_LabelProvider.SetLabelInfos(configVM.LabelInfos);
            // One tick is set up per active, non-compare set.
            m_TickProvider.SetCount = configVM.ActiveAndNonCompareSetsSorted.Count();
            FillChart();
        }

        private void Entries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // While hidden only the entry handlers are kept in step. A later fill rebuilds the
            // chart.
            if (!DiagnosticConfiguration.IsVisible)
            {
                // Only Add and Remove change which entries are watched. Other actions are ignored
                // here.
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (DiagramEntryDiagnosticViewModel newDiagram in e.NewItems)
                    {
                        newDiagram.PropertyChanged += Entry_PropertyChanged;
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (DiagramEntryDiagnosticViewModel oldDiagram in e.OldItems)
                    {
                        oldDiagram.PropertyChanged -= Entry_PropertyChanged;
                    }
                }
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (DiagramEntryDiagnosticViewModel newDiagram in e.NewItems)
                    {
                        newDiagram.PropertyChanged += Entry_PropertyChanged;
                        AddSeries(newDiagram);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:

                    // Each removed entry loses its handler, and if it has a mapping, both of its
                    // series and the mapping are removed. An entry without a mapping is only
                    // unhooked.
                    foreach (object item in e.OldItems)
                    {
                        DiagramEntryDiagnosticViewModel entryVM = (DiagramEntryDiagnosticViewModel)item;
                        entryVM.PropertyChanged -= Entry_PropertyChanged;
                        DiagnosticSeriesMapping seriesMapping =
                            m_RenderSeriesMappings.FirstOrDefault(oneElem => oneElem.EntryVM == entryVM);
                        if (seriesMapping != null)
                        {
                            RemoveSeriesElementSafe(seriesMapping.RenderSeries);
                            RemoveSeriesElementSafe(seriesMapping.RenderSeriesGaps);
                            m_RenderSeriesMappings.Remove(seriesMapping);
                        }
                    }
                    break;

                // Replace, Move and Reset change no series and go straight to the range adjustment
                // below.
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                default:
                    break;
            }

            // Adding or removing series changes how many boxes must fit, so the range and width
            // are recalculated.
            AdjustXAxisRangeAndBoxPlotWidth();
        }

        private void Entry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // While hidden, changes are ignored, and a later fill reads the entry's current series
            // anyway.
            if (!DiagnosticConfiguration.IsVisible)
            {
                //panel is currently not visible
                return;
            }
            DiagramEntryDiagnosticViewModel entryVM = (DiagramEntryDiagnosticViewModel)sender;
            DiagnosticSeriesMapping seriesMapping =
                m_RenderSeriesMappings.FirstOrDefault(oneElem => oneElem.EntryVM == entryVM);
            if (seriesMapping == null)
            {
                return;
            }
            // Only the data and gap series are rebound in place. "UseQuality" and any other
            // property name leave the chart unchanged.
            switch (e.PropertyName)
            {
                case "DataSeries":
                    seriesMapping.RenderSeries.DataSeries = entryVM.DataSeries;
                    break;
                case "GapsSeries":
                    seriesMapping.RenderSeriesGaps.DataSeries = entryVM.GapsSeries;
                    break;
                case "UseQuality":
                    break;
            }
        }

        private void AddSeries(DiagramEntryDiagnosticViewModel entry)
        {
            // A second mapping for the same entry would add duplicate series, so an entry that
            // already has one is skipped.
            if (m_RenderSeriesMappings.Any(m => m.EntryVM == entry))
            {
                //series exist already for this entry, should not happen
                return;
            }

            // The box plot starts selected exactly when the entry is visible, and its fill is
            // white with the entry's line colour as the outline.
            DiagnosticsBoxPlotRenderableSeries rs = new DiagnosticsBoxPlotRenderableSeries
                                                        {
                                                            YAxisId = DiagnosticConfiguration.AxisConfig.ID,
                                                            DataSeries = entry.DataSeries,

                                                            IsVisible = entry.IsVisible,
                                                            IsSelected = entry.IsVisible,

                                                            Stroke = entry.LineColor,
                                                            StrokeThickness = 1,
                                                            Fill = new SolidColorBrush(Colors.White),

                                                            RolloverMarkerTemplate = s_RolloverMarkerTemplate
                                                        };
            // The tooltip style and template are attached through bindings whose source is the
            // shared static resource.
            Binding tooltipContainerStyle = new Binding();
            tooltipContainerStyle.Source = s_TooltipContainerStyle;
            rs.SetBinding(RolloverModifier.TooltipContainerStyleProperty, tooltipContainerStyle);

            Binding tooltipTemplate = new Binding();
            tooltipTemplate.Source = s_TooltipDataTemplate;
            rs.SetBinding(RolloverModifier.TooltipTemplateProperty, tooltipTemplate);

            RenderableSeries.Add(rs);

            // The gap series draws each point of the entry's gap data as a 10 by 10 filled circle
            // in the gap colour on the same y axis.
            XyScatterRenderableSeries rsGaps = new XyScatterRenderableSeries
                                                   {
                                                       YAxisId = DiagnosticConfiguration.AxisConfig.ID,
                                                       DataSeries = entry.GapsSeries,

                                                       IsVisible = entry.IsVisible
                                                   };
            EllipsePointMarker pointMarkerGaps = new EllipsePointMarker
                                                     {
                                                         Width = 10,
                                                         Height = 10,
                                                         Fill = SeriesGapColor,
                                                         Stroke = SeriesGapColor,
                                                         StrokeThickness = 0
                                                     };
            rsGaps.PointMarker = pointMarkerGaps;

            RenderableSeries.Add(rsGaps);

            // The mapping is recorded only after both series have been added to the surface, so
            // Remove and PropertyChanged always find both series.
            DiagnosticSeriesMapping map = new DiagnosticSeriesMapping(entry, rs, rsGaps);
            m_RenderSeriesMappings.Add(map);
        }

        private void AdjustXAxisRangeAndBoxPlotWidth()
        {
            // The calculation needs a visible configuration and a measured canvas. Without either,
            // the current range and widths stay as they are.
            if (DiagnosticConfiguration == null)
            {
                return;
            }
            if (!DiagnosticConfiguration.IsVisible)
            {
                return;
            }
            if (ChartAdornerCanvas == null)
            {
                return;
            }

            // For example, with a canvas 800 pixels wide and an old range of 0 to 3, the fit range
            // is 800 / 160 + 0 = 5, so the new range is 0 to 5.
            DoubleRange xOldRange = DiagnosticConfiguration.XVisibleRange;
            double innerWidth = ChartAdornerCanvas.ActualWidth;

            //the box plot have a constant size in 'chart-space'. The chart-space units are not known.
            //max size of a box plot in pixels divided by the max box plot distance (from box-plot definiton) gives a nice 
            //distance for showing all the box plots and respecting the max box plot size
            double maxFitRange = innerWidth / MaxBoxPlotDistance + xOldRange.Min;
            // The range is only ever widened. If the old maximum already exceeds the fit value, it
            // is kept and the zoom factor is 1.
            double newRangeMax = Math.Max(maxFitRange, xOldRange.Max);
            XAxis.VisibleRange = new DoubleRange(xOldRange.Min, newRangeMax);
            //new chart range divided by old chart range gives the zoom factor of the range-control
            double zoomFactor = (newRangeMax - xOldRange.Min) / (xOldRange.Max - xOldRange.Min);

            // relative size for the box plot width in chart-space (relative to max chart size it is 1)
            double relWidth = DiagnosticConfiguration.RelativeBoxToChartWidth;
            //enlarge the relative size -> because of the zoom the range control will show a smaller area later
            double relWidthZoomEnlarged = relWidth / zoomFactor;
            //enlarged relative size, times visible (adjusted) pixel width -> is pixel size visible in UI
            double visibleWidthPixelEnlarged = relWidthZoomEnlarged * innerWidth;

            // With a relative width of 0.1, the enlarged width is 0.06 and the pixel width is 48.
            // Because 48 exceeds 40, a BoxWidth of 0.6 is scaled by 40 / 48 to 0.5.
            double width = DiagnosticConfiguration.BoxWidth;
            if (visibleWidthPixelEnlarged > MaxBoxPlotPixelWidth)
            {
                //calculate an adjustment for MaxBoxPlotPixelWidth
                //visibleWidthPixelEnlarged is larger than this max size and should be corrected
                width *= MaxBoxPlotPixelWidth / visibleWidthPixelEnlarged;
            }
            // In the example, with no non-setup compare sets, the width becomes 0.5 / 5 = 0.1 in
            // axis units.
            if (!DiagnosticConfiguration.NonSetupCompareSets.Any())
            {
                //without non-setup compare sets the box plot width is scaled to the new visible range
                width /= (newRangeMax - xOldRange.Min);
            }
            // Every mapped box plot gets the same width. Gap series are left unchanged.
            foreach (DiagnosticSeriesMapping item in m_RenderSeriesMappings)
            {
                item.RenderSeries.DataPointWidth = width;
            }
        }
    }
}
