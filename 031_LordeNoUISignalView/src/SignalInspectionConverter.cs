using System;
using System.Windows.Data;
using System.Windows;
using SciChart.Charting.Model.ChartData;
using SciChart.Data.Model;

namespace LordeNo.UI.SignalView
{
    /// <summary>
    /// Generates the concatenated string of the series values at the current mouse position.
    /// </summary>
    public class SignalInspectionConverter : IMultiValueConverter
    {
        /// <summary>
        /// Performs the concatenation of the parameter <see cref="String"/>, the <see cref="double"/> value and the list of <see cref="ISeriesInfo"/> objects.
        /// The matching between parameter and series data is performed using their relative position.
        /// </summary>
        /// <param name="values">The array of two objects, first is the x-axis value, the second is the rendered series data.</param>
        /// <param name="targetType">The type of the target of the binding.</param>
        /// <param name="parameter">The parameter of the converter.</param>
        /// <param name="culture">The culture of the converter, unused here.</param>
        /// <returns>The text to display in the annotation, or an empty string if the arguments are not valid.</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // workaround for annotations
            if (values == null || values.Length != 2)
            {
                // Any binding that does not supply exactly the x value and the chart data returns
                // an empty string, so the annotation shows nothing instead of throwing.
                return string.Empty;
            }

            if (!(values[0] is double))
            {
                return string.Empty;
            }

            if (!(values[1] is ChartDataObject))
            {
                return string.Empty;
            }

            if (!(parameter is string))
            {
                return string.Empty;
            }

            // The type checks above guarantee this cast and the parameter cast succeed.
            ChartDataObject chartDataObject = (ChartDataObject)values[1];
            int seriesInfoCount = chartDataObject.SeriesInfo.Count;
            if (seriesInfoCount == 0)
            {
                return string.Empty;
            }

            string curParam = (string)parameter;
            int index;

            switch (curParam)
            {
                // special case
                case "[":
                // Brackets pass through unchanged so the markup can wrap the value list. They are
                // reached only when at least one series exists, so an empty chart shows no
                // brackets either.
                case "]":
                {
                    return curParam;
                }

                // no need to include param in the string to return
                case "0":
                // The parameter picks a series by position. Only "0" to "3" are accepted, so at
                // most four values are shown.
                case "1":
                case "2":
                case "3":
                    {
                        index = int.Parse(curParam);
                        // A position beyond the rendered series yields an empty string rather than
                        // an index error.
                        if (index >= chartDataObject.SeriesInfo.Count)
                        {
                            return string.Empty;
                        }
                        break;
                    }
                default:
                {
                    return string.Empty;
                }
            }
            
            // Only position 0 has no leading separator, so parts joined in order read "a, b". For
            // values 1.234 and 5.678 the parts are "1.23" and ", 5.68". The format uses the
            // current thread culture, not the culture argument.
            string separator = (index > 0) ? ", " : string.Empty;
            // create the string
            string result = separator + string.Format("{0:0.00}", chartDataObject.SeriesInfo[index].Value);
            return result;
        }

        /// <summary>
        /// Unused.
        /// </summary>
        /// <param name="value">Unused.</param>
        /// <param name="targetTypes">Unused.</param>
        /// <param name="parameter">Unused.</param>
        /// <param name="culture">Unused.</param>
        /// <returns>Unused.</returns> 
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
