/*
 * Formats the value of the series under a chart's inspection cursor as text. A multi-binding
 * supplies the renderable series and the SeriesInfo collection. The converter finds the render
 * data entry whose data series is one of the inspected series, then the matching SeriesInfo. It
 * formats that entry's Value either through the series' lookup table or with the unit's decimal
 * places and localized unit name. Input of the wrong type yields "error", and no match yields
 * "n/a".
 */
using System;
using System.Linq;
using System.Globalization;
using System.Collections.ObjectModel;

using System.Windows.Data;

using LordeNo.Contracts.Common;
using LordeNo.Localization;

using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Model.ChartData;

namespace LordeNo.UI.Common.Converters
{
    public class SeriesAndInspectionDataValueToStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length != 2)
            {
                return String.Empty;
            }

            var series = values[0] as RenderableDataSeries;
            if (series == null)
            {
                return "error";
            }

            var inspectionData = values[1] as ObservableCollection<SeriesInfo>;
            if (inspectionData == null)
            {
                return "error";
            }

            // Matching compares data series by reference.
            var yData = series.RenderData.FirstOrDefault(r => inspectionData.Any(i => i.RenderableSeries.DataSeries == r.DataSeries));

            if (yData == null)
            {
                return "n/a";
            }

            // make sure we are getting the 'real' data series and not some internal clone etc
            var yDataSeries = inspectionData.FirstOrDefault(oneElem => oneElem.RenderableSeries.DataSeries == yData.DataSeries);
            if (yDataSeries == null)
            {
                return "n/a";
            }

            var vm = yData.SeriesViewModel;

            // A non-empty lookup table takes precedence over numeric formatting. Value is passed
            // to GetValueAtIndex as is, with the long-format flag off.
            if (vm.CustomValueLookUpTable.Any())
            {
                return NumericFormattingHelper.GetValueAtIndex(yDataSeries.Value, vm.CustomValueLookUpTable, false);
            }

            var unit = vm.Unit;
            return NumericFormattingHelper.GetFormattedValue(yDataSeries.Value, unit.DecimalPlaces, Localizator.GetGPPUnit(unit), false);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
