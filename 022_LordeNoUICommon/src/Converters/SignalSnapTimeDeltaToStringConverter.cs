/*
 * Shows the time difference between the inspection cursor's snapped position and a reference time
 * as "dt = … µs". A multi-binding supplies the SeriesInfo collection and the reference value, and
 * the X value of the first entry is taken as the snap time. A wrong value count, wrong types or an
 * empty collection give an empty string.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Globalization;

using System.Windows.Data;

using LordeNo.Contracts.Common;

using SciChart.Charting.Model.ChartData;

namespace LordeNo.UI.Common.Converters
{
    public class SignalSnapTimeDeltaToStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length != 2)
            {
                return string.Empty;
            }

            if (!(values[0] is ObservableCollection<SeriesInfo>))
            {
                return string.Empty;
            }

            if (!(values[1] is double))
            {
                return string.Empty;
            }

            var seriesInfoList = values[0] as ObservableCollection<SeriesInfo>;
            if (!seriesInfoList.Any())
            {
                return string.Empty;
            }

            var snapTimeInMicroSeconds = (double)seriesInfoList[0].XValue;
            var deltaInMicroSeconds = (double) values[1];
            // Snapping at 150.0 with a reference of 100.0 gives "dt = 50.00 µs". A reference later
            // than the snap gives a negative value.
            var finalDeltaInMicroSeconds = snapTimeInMicroSeconds - deltaInMicroSeconds;

            return string.Format("dt = {0:0.00} µs", finalDeltaInMicroSeconds);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
