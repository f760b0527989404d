/*
 * Turns a numeric value into display text for a given data series. The input is a double and the
 * series, and NaN becomes "n/a". A SeriesOfMeasurementViewModel or, failing that, a
 * DataSeriesViewModel<DateTime, float> supplies the lookup table or the unit used for formatting.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

using LordeNo.Contracts.Common;
using LordeNo.Localization;

using SciChart.Charting.Model.DataSeries;

namespace LordeNo.UI.Common.Converters
{
    public class SeriesValueToStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length != 2)
            {
                return string.Empty;
            }

            if (!(values[0] is double))
            {
                return string.Empty;
            }

            if (!(values[1] is IXyDataSeries))
            {
                return string.Empty;
            }

            double val = (double) values[0];

            if (Double.IsNaN(val))
            {
                return "n/a";
            }

            bool useLongFormat = false;
            // "Long", "LONG" and "long" all switch the long format on; any other string leaves it
            // off.
            if (parameter != null && parameter is string)
            {
                var strPam = ((string) parameter).ToLower();
                useLongFormat = strPam == "long";
            }

            SeriesOfMeasurementViewModel socmVm = values[1] as SeriesOfMeasurementViewModel;
            if (socmVm != null)
            {
                if (socmVm.CustomValueLookUpTable.Any())
                {
                    // Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5
                    // picks index 2 and 3.5 picks index 4.
                    return NumericFormattingHelper.GetValueAtIndex(System.Convert.ToInt32(val), socmVm.CustomValueLookUpTable, useLongFormat);
                }
                else
                {
                    return NumericFormattingHelper.GetFormattedValue(val, socmVm.Unit.DecimalPlaces, Localizator.GetGPPUnit(socmVm.Unit), useLongFormat);
                }
            }

            // Any series that is not a SeriesOfMeasurementViewModel must be this type, because the
            // cast throws otherwise.
            var vm = (DataSeriesViewModel<DateTime, float>) values[1];
            if (vm.CustomValueLookupTable.Any())
            {
                return NumericFormattingHelper.GetValueAtIndex(System.Convert.ToInt32(val), vm.CustomValueLookupTable, useLongFormat);
            }
            else
            {
                return NumericFormattingHelper.GetFormattedValue(val, vm.Unit.DecimalPlaces, Localizator.GetGPPUnit(vm.Unit), useLongFormat);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
