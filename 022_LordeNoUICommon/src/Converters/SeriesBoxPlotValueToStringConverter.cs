/*
 * Formats one statistic of a box-plot point as text for a table or tooltip, chosen by the
 * converter parameter. values[0] is the data set index and values[1] the box-plot series, read as
 * a DiagnosticsSeriesViewModel whose points and SeriesViewModel supply the data and unit. The
 * point with the matching DataSetIndex is looked up; numeric statistics are formatted with the
 * unit's decimal places and localized unit text, counts as plain integers, and times as localized
 * dates. Wrong inputs, a missing point or an unknown parameter give an empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using LordeNo.Localization;
using SciChart.Charting.Model.DataSeries;

namespace LordeNo.UI.Common.Converters
{
    public class SeriesBoxPlotValueToStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if ((values == null) || (values.Length != 2))
            {
                return string.Empty;
            }
            if (!(values[0] is Int32))
            {
                return string.Empty;
            }
            if (!(values[1] is BoxPlotDataSeries<double, double>))
            {
                return string.Empty;
            }
            var dataSetIndex = (Int32) values[0];
            var series = (BoxPlotDataSeries<double, double>) values[1];
            var dStvm = series as DiagnosticsSeriesViewModel<double, double>;

            // A non-string parameter stops here, before the point lookup, since the parameter
            // alone picks which value to show.
            if ((parameter == null) || (!(parameter is String)))
            {
                return string.Empty;
            }

            #region Calculation

            // Uses the first point whose DataSetIndex matches values[0].
            var bp = dStvm.Points.FirstOrDefault(p => p.DataSetIndex == dataSetIndex);
            // ReSharper disable once PossibleNullReferenceException
            if (bp == null)
            {
                return string.Empty;
            }

            // The parameter is lower-cased, so "StdDev" and "stddev" select the same case.
            var value = ((string) parameter).ToLower();
            SeriesOfMeasurementViewModel seriesViewModel = dStvm.SeriesViewModel;
            var unit = seriesViewModel.Unit;

            switch (value)
            {
                case "mean":
                    // Every value-type case formats the same way: the point's number, the unit's
                    // decimal places and the localized unit text, with the trailing flag set to
                    // true.
                    return NumericFormattingHelper.GetFormattedValue(bp.Median, unit.DecimalPlaces, Localizator.GetGPPUnit(unit), true);
                case "stddev":
                    return NumericFormattingHelper.GetFormattedValue(bp.StdDev, unit.DecimalPlaces, Localizator.GetGPPUnit(unit), true);
                case "min":
                    return NumericFormattingHelper.GetFormattedValue(bp.Minimum, unit.DecimalPlaces, Localizator.GetGPPUnit(unit), true);
                case "max":
                    return NumericFormattingHelper.GetFormattedValue(bp.Maximum, unit.DecimalPlaces, Localizator.GetGPPUnit(unit), true);
                case "points":
                    // Alle vorhandene Punkte
                    int points = bp.Points;
                    return points.ToString();
                case "validpoints":
                    return bp.ValidPoints.ToString();
                case "starttime":
                    // The false flag here is passed to the localizer unconditionally for both
                    // start and end times.
                    return Localizator.GetLocalizedDateTime(EDateTimeFormat.StandardDateTime, bp.StartTime, false);
                case "endtime":
                    return Localizator.GetLocalizedDateTime(EDateTimeFormat.StandardDateTime, bp.EndTime, false);
                default:
                    return string.Empty;
            }

            #endregion
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
