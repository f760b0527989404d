using System;
using System.Linq;
using System.Windows.Data;
using LordeNo.Localization;

namespace LordeNo.UI.Common.Converters
{
    /// <summary>
    /// Ermittelt anhand der in den Inspektionsdaten enthaltenen Messwerte die aktuell sichtbaren Timestamps in der
    /// Diagrammansicht, um daraus das passende Zeitformat zu ermitteln, um es im Diagramm-Control darzustellen
    /// </summary>
    public class InspectionDataToDiagramTimeFormatConverter : IMultiValueConverter
    {
        /// <summary>
        /// Ermittelt aus InspectionData das entsprechende Zeitformat zur übergebenen Diagrammansicht 
        /// </summary>
        /// <param name="values">Values[0] enthält InspectionData und Values[1] enthält DiagramConfigWithEntriesViewmodel</param>
        /// <param name="targetType">Nicht benötigt</param>
        /// <param name="parameter">Nicht benötigt</param>
        /// <param name="culture">Nicht benötigt</param>
        /// <returns>Bei einem Fehler wird String.Empty zurückgegeben, ansonsten das Zeitformat</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Every rejected input yields an empty format string rather than throwing, as the
            // summary promises.
            if (values == null || values.Length != 2)
            {
                return String.Empty;
            }

            // values[0] is only checked for type; the entries actually walked below come from
            // values[1].
            var seriesInfo = values[0] as System.Collections.ObjectModel.ObservableCollection<SciChart.Charting.Model.ChartData.SeriesInfo>;

            if (seriesInfo is null)
            {
                return String.Empty;
            }

            var diagramWithEntries = values[1] as DiagramConfigWithEntriesViewModel;

            if (diagramWithEntries is null)
            {
                return String.Empty;
            }

            // Only the first entry with a DateTime X value and an XY data series decides the
            // format; later entries are never looked at.
            foreach (var oneEntryAtCursorPosition in diagramWithEntries.InspectionData.SeriesInfo)
            {
                if (oneEntryAtCursorPosition.XValue is DateTime time) // (XCoordinate)
                {
                    if (oneEntryAtCursorPosition.RenderableSeries.DataSeries is SciChart.Charting.Model.DataSeries.IXyDataSeries xySeries)
                    {
                        // Jetzt die RenderableSeriesViewmodels holen und nachsehen ob bei der RenderData  der xySeries angezeigt werden                        
                        var renderData = diagramWithEntries.Entries.Select(e => e.RenderSeries).
                                                                    Select(r => r.RenderableSeries.RenderData).SelectMany(x => x).
                                                                    Where(d => d.DataSeries == xySeries).FirstOrDefault();
                        
                        SeriesOfMeasurementViewModel? serie = renderData?.SeriesViewModel;
                        
                        // The extended format is chosen only when the cursor time lies inside one
                        // of the series' fast-food time spans, both ends inclusive.
                        DataSetTimeSpanWithFastFood? tsWithFF = serie?.TimeSpansWithFastFood.Where(oneElem => time >= oneElem.StartDate && time <= oneElem.EndDate).FirstOrDefault();

                        if (tsWithFF == null)
                        {
                            return Localizator.GetLocalizedDateTimeFormatString(EDateTimeFormat.Standard, false);
                        }
                        else
                        {
                            return Localizator.GetLocalizedDateTimeFormatString(EDateTimeFormat.Standard, true);
                        }
                    }
                }
            }

            // When no entry qualifies, the standard format without the extension is used.
            return Localizator.GetLocalizedDateTimeFormatString(EDateTimeFormat.Standard, false);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
