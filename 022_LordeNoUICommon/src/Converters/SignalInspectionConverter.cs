/*
 * Renders one piece of a bracketed list of inspected values, such as "[1.50, 2.25]", with one
 * binding per piece. The parameter chooses the piece: "[" or "]" returns that bracket, and "0" to
 * "3" returns the value at that index with two decimals. Any other parameter, an empty collection
 * or a missing index returns an empty string.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

using System.Windows.Data;

using LordeNo.Contracts.Common;

using SciChart.Charting.Model.ChartData;

namespace LordeNo.UI.Common.Converters
{
    public class SignalInspectionConverter : IValueConverter
    {
        // Returns "[value]"
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is ObservableCollection<SeriesInfo>))
            {
                return string.Empty;
            }

            if (!(parameter is string))
            {
                return string.Empty;
            }

            var values = value as ObservableCollection<SeriesInfo>;
            int countOfValues = values.Count;

            if (countOfValues == 0)
            {
                return string.Empty;
            }

            string paramString = parameter as string;
            int paramInt;
            // The brackets are returned only when there is at least one value, so an empty
            // collection shows nothing at all.
            switch (paramString)
            {
                // value == 0: valueString => "[", "]"
                // value != 0: valueString => "[value,", "value]"
                case "[":
                case "]":
                    return paramString;

                case "0":
                case "1":
                case "2":
                case "3":
                    paramInt = int.Parse(paramString);

                    // An index past the end gives nothing; with two values, the parameters "2" and
                    // "3" both return an empty string.
                    if (paramInt >= values.Count)
                    {
                        return string.Empty;
                    }
                    break;

                default:
                    return string.Empty;
            }
         
            // Every value after the first is prefixed with a comma. For example, 1.5 and 2.25 give
            // "1.50" and ", 2.25", which read as "[1.50, 2.25]" between the brackets. The number
            // is formatted with the current culture.
            string valueString = paramInt > 0 ? ", " : string.Empty;
            valueString += string.Format("{0:0.00}", values[paramInt].Value);

            return valueString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
