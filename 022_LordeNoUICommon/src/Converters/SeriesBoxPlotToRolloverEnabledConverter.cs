/*
 * Returns Visible or Collapsed for a box-plot point's rollover depending on whether that point is
 * valid. values[0] is the data set index and values[1] the box-plot series, which is read as a
 * DiagnosticsSeriesViewModel to get its points. The point with the matching DataSetIndex is looked
 * up; Valid gives Visible unless the parameter is "invert", which flips the result. Wrong input
 * shapes or no matching point give Collapsed.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using SciChart.Charting.Model.DataSeries;

namespace LordeNo.UI.Common.Converters
{
    public class SeriesBoxPlotToRolloverEnabledConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if ((values == null) || (values.Length != 2))
            {
                return Visibility.Collapsed;
            }
            // The index must arrive boxed as Int32; a long or a string index is not converted and
            // leads to Collapsed.
            if (!(values[0] is Int32))
            {
                return Visibility.Collapsed;
            }
            if (!(values[1] is BoxPlotDataSeries<double, double>))
            {
                return Visibility.Collapsed;
            }
            var dataSetIndex = (Int32) values[0];
            var series = (BoxPlotDataSeries<double, double>) values[1];
            var dStvm = series as DiagnosticsSeriesViewModel<double, double>;

            string invertParam = string.Empty;
            if ((parameter != null) && (parameter is string))
            {
                invertParam = ((string) parameter).ToLower();
            }

            #region Calculation

            // Only the first point with this DataSetIndex is used, should several share it.
            var bp = dStvm.Points.FirstOrDefault(p => p.DataSetIndex == dataSetIndex);
            // ReSharper disable once PossibleNullReferenceException
            if (bp == null)
            {
                return Visibility.Collapsed;
            }

            bool state = (bp.State == BoxPoint.BoxPointState.Valid);
            // Example: a Valid point with parameter "Invert" gives state true, flipped to false,
            // so Collapsed; an invalid point with "invert" becomes Visible.
            bool invert = (invertParam == "invert");
            if (invert)
            {
                state = !state;
            }

            return state ? Visibility.Visible : Visibility.Collapsed;

            #endregion
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
