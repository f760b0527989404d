/*
 * Maps one trend diagram between its saved settings and the view model that draws it. The
 * constructor builds a DiagramConfigMeasurementViewModel in full interaction mode with a position
 * and a measurement property. ReadFromConfiguration applies saved series to the entries whose
 * property and channel match. WriteToConfiguration writes the entries back in the same shape.
 * Saved series that match no entry are kept in GhostSeries and written out again after the real
 * entries.
 */
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.TrendView
{
    public class TrendViewDiagramModel : SelectionViewModelBase
    {
        public DiagramConfigMeasurementViewModel DiagramConfig { get; private set; }
        public TrendViewDiagramModel(int position, ELoggerCol propertyloggerCol)
            : base("")
        {
            DiagramConfig = new DiagramConfigMeasurementViewModel(ChartInteractionMode.Full)
            {
                Position = position,
                Property = propertyloggerCol
            };
        }
        public void Unsubscribe()
        {
            DiagramConfig.Unsubscribe();
        }
        public void ReadFromConfiguration(ITrendViewDiagramConfig config)
        {
            if (config.Series.Count == 0)
                return;

            // The first saved series decides the diagram's measurement property, so a mixed list
            // is reduced to that one property.
            DiagramConfig.Property = (ELoggerCol)config.Series[0].PropertyLoggerColId;
            // With no entries yet, nothing can be matched, so every saved series is parked as a
            // ghost and the diagram is flagged as temporarily invisible. WriteToConfiguration ORs
            // that flag into IsVisible, so such a diagram is saved back as visible.
            if (DiagramConfig.Entries.Count == 0)
            {
                DiagramConfig.GhostSeries.AddRange(config.Series);
                DiagramConfig.IsTemporarelyInvisible = true;
                DiagramConfig.MinPixelHeight = config.MinDiagramSize;
                DiagramConfig.RelativeHeight = config.DiagramSize;
                return;
            }

            // Every entry starts hidden and without quality, so only the series named in the
            // configuration end up shown.
            foreach (DiagramEntryViewModel oneElem in DiagramConfig.Entries)
            {
                oneElem.IsVisible = false;
                oneElem.UseQuality = false;
            }

            foreach (IDiagramSeriesConfig seriesConfig in config.Series)
            {
                // An entry matches when both its measurement property id and its channel id equal
                // the saved values.
                DiagramEntryViewModel entryVisu = DiagramConfig.Entries.FirstOrDefault(oneElem => (int)oneElem.Property.MeasurementProperty == seriesConfig.PropertyLoggerColId && oneElem.Channel.ChannelId == seriesConfig.Channel);
                if (entryVisu != null)
                {
                    entryVisu.IsVisible = seriesConfig.Show;
                    entryVisu.RenderSeries.MarkerType = seriesConfig.Symbol;
                    entryVisu.RenderSeries.LineColor = seriesConfig.LineColor;
                    entryVisu.RenderSeries.MarkerColor = seriesConfig.SymbolColor;
                    entryVisu.RenderSeries.StrokeThickness = seriesConfig.LineStroke;
                    entryVisu.RenderSeries.MarkerSize = seriesConfig.SymbolSize;
                    entryVisu.SetQuality(seriesConfig.Quality);
                }
            }

            // This second pass keeps saved series with no matching entry, so a save after a load
            // does not drop them.
            foreach (IDiagramSeriesConfig seriesConfig in config.Series)
            {
                DiagramEntryViewModel entryVisu = DiagramConfig.Entries.FirstOrDefault(oneElem => (int)oneElem.Property.MeasurementProperty == seriesConfig.PropertyLoggerColId && oneElem.Channel.ChannelId == seriesConfig.Channel);
                if (entryVisu == null)
                {
                    DiagramConfig.GhostSeries.Add(seriesConfig);
                }
            }

            // Only the first entry with quality switched on after the loop above sets the
            // diagram-wide quality and its axis.
            DiagramEntryViewModel entryVisuUseQualiy = DiagramConfig.Entries.FirstOrDefault(oneElem => oneElem.UseQuality);
            if (entryVisuUseQualiy != null)
                DiagramConfig.SetQuality(entryVisuUseQualiy.Series.Quality, entryVisuUseQualiy.AxisConfig);

            DiagramConfig.MinPixelHeight = config.MinDiagramSize;
            DiagramConfig.RelativeHeight = config.DiagramSize;
            DiagramConfig.IsVisible = config.IsVisible;
        }
        public void WriteToConfiguration(ITrendViewDiagramConfig config)
        {
            foreach (DiagramEntryViewModel oneElem in DiagramConfig.Entries)
            {
                // Each entry gets its own series in the given configuration. Show comes from
                // RenderSeries.IsVisible, and AxisId is always written as "0".
                IDiagramSeriesConfig serie = config.AddNewSerie();
                serie.Channel = oneElem.Channel.ChannelId;
                serie.PropertyLoggerColId = (uint)oneElem.Property.MeasurementProperty;
                serie.AxisId = "0";
                serie.Quality = oneElem.UseQuality;
                serie.Show = oneElem.RenderSeries.IsVisible;
                serie.LineStroke = oneElem.RenderSeries.StrokeThickness;
                serie.LineColor = oneElem.RenderSeries.LineColor;
                serie.Symbol = oneElem.RenderSeries.MarkerType;
                serie.SymbolSize = oneElem.RenderSeries.MarkerSize;
                serie.SymbolColor = oneElem.RenderSeries.MarkerColor;
            }
            // Ghost series are appended after the real entries, unchanged.
            foreach (IDiagramSeriesConfig ghostSerie in DiagramConfig.GhostSeries)
            {
                config.AddNewSerie(ghostSerie);
            }
            config.MinDiagramSize = DiagramConfig.MinPixelHeight;
            config.DiagramSize = DiagramConfig.RelativeHeight;
            config.IsVisible = DiagramConfig.IsTemporarelyInvisible || DiagramConfig.IsVisible;
        }
    }
}
