/*
 * Turns the chart's current inspection point into a display string: either its localized timestamp
 * or a fast-food note with its channel. values[1] must be the ObservableCollection of displayed
 * diagrams; values[0] is checked only to make the array length two and is never read. Diagrams are
 * scanned in order, skipping null or hidden ones, and the first SeriesInfo with a DateTime X value
 * and a data series decides the result. That series is matched back to its
 * SeriesOfMeasurementViewModel through the diagram's entries, whose fast-food time spans are then
 * searched.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using LordeNo.Localization;
using SciChart.Charting.Model.ChartData;
using SciChart.Charting.Model.DataSeries;

namespace LordeNo.UI.Common.Converters
{
    public class InspectionDataToInspectionTimeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A binding with any other number of values gets an empty string rather than an
            // exception.
            if ((values == null) || (values.Length != 2))
            {
                return string.Empty;
            }
            if (values[1] == null)
            {
                return string.Empty;
            }
            ObservableCollection<DiagramConfigWithEntriesViewModel> displayedDiagrams = values[1] as ObservableCollection<DiagramConfigWithEntriesViewModel>;
            if (displayedDiagrams == null)
            {
                return string.Empty;
            }
            // The parameter is compared lower-cased, so "FastFood" and "fastfood" both select the
            // fast-food text; a missing or non-string parameter selects the timestamp.
            string timeOrFastFood = string.Empty;
            if ((parameter != null) && (parameter is string))
            {
                timeOrFastFood = ((string) parameter).ToLower();
            }

            foreach (DiagramConfigWithEntriesViewModel diaConfigWithEntries in displayedDiagrams)
            {
                if (diaConfigWithEntries == null)
                    continue;

                if (diaConfigWithEntries.IsVisible == false)
                {
                    continue;
                }

                // The switch below returns on the first qualifying entry, so later series and
                // diagrams are never reached.
                foreach (SeriesInfo oneInfo in diaConfigWithEntries.InspectionData.SeriesInfo)
                {
                    if (oneInfo.XValue == null)
                        continue;

                    if (!(oneInfo.XValue is DateTime))
                        continue;

                    DateTime inspectionTimeDirectlyFromSciChart = (DateTime) oneInfo.XValue;

                    if (oneInfo.RenderableSeries.DataSeries == null)
                        continue;

                    // Kept as a reference to compare against each render entry's DataSeries, which
                    // is how the owning series view model is found.
                    var inspectionTimeDataSeries = (IXyDataSeries) oneInfo.RenderableSeries.DataSeries;

                    // Wir wollen nun den SeriesOfMeasurementViewModel haben
                    // Wollen wir umständlich rausfischen
                    var renderSeriesViewModels = diaConfigWithEntries.Entries.Select(e => e.RenderSeries);
                    // Flattens all render data of the diagram's entries and takes the one sharing
                    // the same data series instance.
                    var renderData = (from r in renderSeriesViewModels from d in r.RenderableSeries.RenderData select d).FirstOrDefault(d => d.DataSeries == inspectionTimeDataSeries);
                    var seriesVm = renderData.SeriesViewModel;

                    // Both ends of a span are inclusive, so a time equal to StartDate or EndDate
                    // counts as inside it.
                    var usedTimeSpan = seriesVm.TimeSpansWithFastFood.FirstOrDefault(oneElem =>
                        {
                            return (inspectionTimeDirectlyFromSciChart >= oneElem.StartDate) &&
                                   (inspectionTimeDirectlyFromSciChart <= oneElem.EndDate);
                        });

                    switch (timeOrFastFood)
                    {
                        case "fastfood":
                            if (usedTimeSpan == null)
                                return string.Empty;

                            // Produces the localized fast-food text followed by the channel in
                            // parentheses, e.g. "<fast food> (<channel> 2)".
                            return string.Format("{0} ({1} {2})",
                                Localizator.GetText(ECategory.Common, "CommonFastFood"),
                                Localizator.GetText(ECategory.Common, "CommonChannel"),
                                usedTimeSpan.Channel);

                        default:
                            // The timestamp is always shown; the last argument tells the localizer
                            // whether the time falls inside a fast-food span.
                            return Localizator.GetLocalizedDateTime(EDateTimeFormat.StandardDateTime, inspectionTimeDirectlyFromSciChart, usedTimeSpan != null);
                    }
                }
            }
            // Reached when there are no visible diagrams or no entry has a DateTime X value with a
            // data series.
            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
