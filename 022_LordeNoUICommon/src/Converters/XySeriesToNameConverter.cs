/*
 * Produces a display name for an XY data series that is a DataSeriesViewModel<DateTime, float>. A
 * lower-cased string parameter picks the form. "short", no parameter or any unknown value gives
 * the short name, and "long" gives the long name. "channel" and "longchannel" give the same names
 * prefixed with the channel id and a colon.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

using SciChart.Charting.Model.DataSeries;

namespace LordeNo.UI.Common.Converters
{
    public class XySeriesToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is IXyDataSeries))
            {
                return string.Empty;
            }

            var xyDs = (IXyDataSeries)value;            

            var vm = xyDs as DataSeriesViewModel<DateTime, float>;
            string toProcess = string.Empty;

            if (parameter != null && parameter is string)
            {
                toProcess = ((string) parameter).ToLower();
            }

            // "LongChannel" with channel id 2 and long name "A" becomes "2: A".
            switch (toProcess)
            {
                case "short":
                    return vm.SeriesViewModelName;

                case "long":
                    return vm.SeriesViewModelLongName;

                case "longchannel":
                    return string.Format("{0}: {1}", vm.SeriesChannelId, vm.SeriesViewModelLongName);

                case "channel":
                    return string.Format("{0}: {1}", vm.SeriesChannelId, vm.SeriesViewModelName);

                default:
                    return vm.SeriesViewModelName;
            }      
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
