/*
 * Produces a display name for a box plot data series that is also a DiagnosticsSeriesViewModel,
 * taking the names from its SeriesViewModel. The parameter, in any letter case, picks the form.
 * "short" gives SeriesName and "long" gives LongSeriesName. "channel" and "longchannel" prefix the
 * matching name with the channel id, as in "3: name".
 */
using System;
using System.Globalization; 
using System.Windows.Data;

using SciChart.Charting.Model.DataSeries;

namespace LordeNo.UI.Common.Converters
{
    public class XyBoxPlotSeriesToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {   
            if (!(value is BoxPlotDataSeries<double, double>))
            {
                return string.Empty;
            }

            var boxPds = (BoxPlotDataSeries<double, double>)value;

            var diagVm = boxPds as DiagnosticsSeriesViewModel<double, double>;
            SeriesOfMeasurementViewModel socVm = diagVm.SeriesViewModel;

            string toProcess = string.Empty;
            
            if (parameter != null && parameter is string)
            {
                toProcess = ((string)parameter).ToLower();
            }

            // No parameter or an unrecognized one falls back to the short series name.
            switch (toProcess)
            {
                case "short":
                    return socVm.SeriesName;

                case "long":
                    return socVm.LongSeriesName;

                case "longchannel":
                    return string.Format("{0}: {1}", socVm.Channel.ChannelId, socVm.LongSeriesName);

                case "channel":
                    return string.Format("{0}: {1}", socVm.Channel.ChannelId, socVm.SeriesName);

                default:
                    return socVm.SeriesName;
            }      
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
