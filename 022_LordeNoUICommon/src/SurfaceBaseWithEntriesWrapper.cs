using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using LordeNo.Configuration.Contracts;
using SciChart.Charting.Visuals.PointMarkers;
using SciChart.Charting.Visuals.RenderableSeries;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Base of the charts that show diagram entries (measurement, logic analyzer, overview): one line
    /// series and one gap series per data set of each entry, and one box per gap of the data.
    /// </summary>
    public abstract class SurfaceBaseWithEntriesWrapper : SurfaceBaseWrapper
    {
        private readonly bool m_IsDigitalLine;
        /// <summary>
        /// One mapping per entry series on the chart, holding its line and gap series per data set.
        /// It is emptied by ClearChart and refilled by FillChart.
        /// </summary>
        private readonly List<RenderSeriesMapping> m_RenderSeriesMappings = new List<RenderSeriesMapping>();
        private ObservableCollection<DiagramEntryViewModel> m_Entries;
        private ObservableCollection<GapOverlayViewModel> m_Gaps;
        private DiagramConfigWithEntriesViewModel m_EntriesConfiguration;

        /// <param name="isDigitalLine">Draws the lines as steps, for bit series.</param>
        protected SurfaceBaseWithEntriesWrapper(bool isDigitalLine)
        {
            m_IsDigitalLine = isDigitalLine;
        }

        /// <summary>
        /// The subscriptions made here stay until DisconnectFromConfiguration is called with the
        /// same collections.
        /// </summary>
        protected void ConnectToConfiguration(DiagramConfigWithEntriesViewModel config,
            ObservableCollection<DiagramEntryViewModel> entries, ObservableCollection<GapOverlayViewModel> gaps)
        {
            ConnectToConfiguration(config);
            m_EntriesConfiguration = config;
            m_Entries = entries;
            m_Gaps = gaps;

            // Each entry's render series is subscribed too, so style and axis changes reach the
            // chart. Entries added later are subscribed in Entries_CollectionChanged.
            entries.CollectionChanged += Entries_CollectionChanged;
            gaps.CollectionChanged += Gaps_CollectionChanged;
            foreach (var entry in entries)
            {
                entry.RenderSeries.PropertyChanged += RenderSeries_PropertyChanged;
            }
        }

        /// <summary>
        /// Must be given the same collections as the connect call, or the old ones keep raising
        /// events into this wrapper.
        /// </summary>
        protected void DisconnectFromConfiguration(DiagramConfigWithEntriesViewModel config,
            ObservableCollection<DiagramEntryViewModel> entries, ObservableCollection<GapOverlayViewModel> gaps)
        {
            entries.CollectionChanged -= Entries_CollectionChanged;
            gaps.CollectionChanged -= Gaps_CollectionChanged;
            foreach (var entry in entries)
            {
                entry.RenderSeries.PropertyChanged -= RenderSeries_PropertyChanged;
            }

            DisconnectFromConfiguration(config);
            // With no configuration IsShown is false, so events that still arrive change nothing
            // on the chart.
            m_EntriesConfiguration = null;
        }

        protected override void ClearChart()
        {
            base.ClearChart();
            // Mappings are dropped together with the chart series, so none refers to a series no
            // longer on the chart.
            m_RenderSeriesMappings.Clear();
        }

        protected override void FillChart()
        {
            // The base runs first, since AddGap adds nothing while YAxes is empty.
            base.FillChart();

            foreach (var entry in m_Entries)
            {
                AddSeries(entry.RenderSeries);
            }

            foreach (var gap in m_Gaps)
            {
                AddGap(gap);
            }
        }

        private bool IsShown
        {
            get { return m_EntriesConfiguration != null && m_EntriesConfiguration.IsVisible; }
        }

        private void Entries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (DiagramEntryViewModel entry in e.OldItems)
                {
                    entry.RenderSeries.PropertyChanged -= RenderSeries_PropertyChanged;
                    // Subscriptions follow the collection even while hidden. Chart series change
                    // only when shown, because FillChart adds the rest later.
                    if (IsShown)
                        RemoveSeries(entry.RenderSeries);
                }
            }

            if (e.NewItems != null)
            {
                foreach (DiagramEntryViewModel entry in e.NewItems)
                {
                    entry.RenderSeries.PropertyChanged += RenderSeries_PropertyChanged;
                    if (IsShown)
                        AddSeries(entry.RenderSeries);
                }
            }

            // A removed or moved entry may have been the last user of an axis waiting for removal.
            RemovePendingAxis();
        }

        private void Gaps_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A hidden chart ignores gap changes. FillChart adds the current gaps when the chart
            // is filled.
            if (!IsShown)
                return;

            if (e.OldItems != null)
            {
                foreach (GapOverlayViewModel gap in e.OldItems)
                {
                    // The box is found by its Tag, which holds the gap view model it was made for.
                    // A gap without a box is skipped.
                    var annotation = Annotations.OfType<BoxAnnotationOverFullYRange>().FirstOrDefault(a => a.Tag == gap);
                    if (annotation != null)
                        RemoveAnnotationElementSafe(annotation);
                }
            }

            if (e.NewItems != null)
            {
                foreach (GapOverlayViewModel gap in e.NewItems)
                {
                    AddGap(gap);
                }
            }
        }

        private void RenderSeries_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!IsShown)
                return;

            var renderSeriesVM = (RenderableSeriesViewModel)sender;
            // Only series with a mapping are on the chart and get updated.
            var mapping = m_RenderSeriesMappings.FirstOrDefault(m => m.RenderSeriesVM == renderSeriesVM);
            if (mapping == null)
                return;

            switch (e.PropertyName)
            {
                // New series data is rebuilt from scratch, since the number of data sets may
                // differ.
                case "RenderableSeries":
                    RemoveSeries(renderSeriesVM);
                    AddSeries(renderSeriesVM);
                    break;
                case "YAxisID":
                    // Line and gap series move to the new axis together. The old axis may then be
                    // free to remove.
                    foreach (var tuple in mapping.Tuple)
                    {
                        tuple.RenderSeries.YAxisId = renderSeriesVM.YAxisID;
                        tuple.RenderSeriesGaps.YAxisId = renderSeriesVM.YAxisID;
                    }
                    RemovePendingAxis();
                    break;
                default:
                    // Any other property is treated as a style change, and the whole style is
                    // reapplied.
                    foreach (var tuple in mapping.Tuple)
                    {
                        SetSeriesStyle(tuple.RenderSeries, tuple.RenderSeriesGaps, renderSeriesVM);
                    }
                    break;
            }
        }

        private void AddSeries(RenderableSeriesViewModel renderSeriesVM)
        {
            // Without data nothing is added and no mapping is kept.
            if (renderSeriesVM.RenderableSeries == null)
                return;

            var mapping = new RenderSeriesMapping(renderSeriesVM);
            foreach (var renderData in renderSeriesVM.RenderableSeries.RenderData)
            {
                // One line series and one gap series per data set. The gap series shows gap points
                // as 10 px dots in the gap color.
                var line = new FastLineRenderableSeries
                {
                    DataSeries = renderData.DataSeries,
                    YAxisId = renderSeriesVM.YAxisID,
                    IsDigitalLine = m_IsDigitalLine,
                    DataContext = renderSeriesVM
                };
                var gaps = new XyScatterRenderableSeries
                {
                    DataSeries = renderData.DataSeriesGaps,
                    YAxisId = renderSeriesVM.YAxisID,
                    PointMarker = new EllipsePointMarker
                    {
                        Width = 10,
                        Height = 10,
                        Fill = SeriesGapColor,
                        Stroke = SeriesGapColor,
                        StrokeThickness = 0
                    }
                };
                SetSeriesStyle(line, gaps, renderSeriesVM);

                RenderableSeries.Add(line);
                RenderableSeries.Add(gaps);
                mapping.Add(line, gaps, renderData.DataSet);
            }
            m_RenderSeriesMappings.Add(mapping);
        }

        private void RemoveSeries(RenderableSeriesViewModel renderSeriesVM)
        {
            var mapping = m_RenderSeriesMappings.FirstOrDefault(m => m.RenderSeriesVM == renderSeriesVM);
            if (mapping == null)
                return;

            foreach (var tuple in mapping.Tuple)
            {
                RemoveSeriesElementSafe(tuple.RenderSeries);
                RemoveSeriesElementSafe(tuple.RenderSeriesGaps);
            }
            m_RenderSeriesMappings.Remove(mapping);
        }

        private static void SetSeriesStyle(FastLineRenderableSeries line, XyScatterRenderableSeries gaps, RenderableSeriesViewModel renderSeriesVM)
        {
            line.Stroke = renderSeriesVM.LineColor;
            // Highlighting thickens the line by one pixel, so a thickness of 2 becomes 3.
            line.StrokeThickness = renderSeriesVM.IsHighlighted ? renderSeriesVM.StrokeThickness + 1 : renderSeriesVM.StrokeThickness;
            line.IsVisible = renderSeriesVM.IsVisible;
            gaps.IsVisible = renderSeriesVM.IsVisible;
            // A new marker is made on each style change. Every marker type other than None is
            // drawn as an ellipse of MarkerSize.
            line.PointMarker = renderSeriesVM.MarkerType == EDiagramSymbols.None
                ? null
                : new EllipsePointMarker
                {
                    Width = renderSeriesVM.MarkerSize,
                    Height = renderSeriesVM.MarkerSize,
                    Fill = renderSeriesVM.MarkerColor,
                    Stroke = renderSeriesVM.MarkerColor
                };
        }

        private void AddGap(GapOverlayViewModel gap)
        {
            // Without a Y axis the box has nothing to anchor to, and the gap is not shown.
            if (YAxes.Count == 0)
                return;

            // Same color as the gap dots, with alpha 0x40 of 0xFF, about 25 % opaque. The box is
            // anchored to the first Y axis.
            var annotation = new BoxAnnotationOverFullYRange
            {
                X1 = gap.StartDate,
                X2 = gap.EndDate,
                YAxisId = YAxes.First().Id,
                Tag = gap,
                Background = new SolidColorBrush(Color.FromArgb(0x40, SeriesGapColor.R, SeriesGapColor.G, SeriesGapColor.B))
            };
            Annotations.Add(annotation);
        }

        /// <summary>
        /// An axis removed from the configuration while a series still used it is removed once no
        /// series uses it any more.
        /// </summary>
        private void RemovePendingAxis()
        {
            if (PendingAxisForDeletion == null)
                return;

            // Line and gap series both count. If any series still uses the axis, the axis is kept.
            if (RenderableSeries.Any(s => s.YAxisId == PendingAxisForDeletion.Id))
                return;

            RemoveAxisElementSafe(PendingAxisForDeletion);
            // Cleared after removal, so the axis is removed only once.
            PendingAxisForDeletion = null;
        }
    }
}
