/*
 * Sizes a grid row from a multi-binding of the grid's actual height and a flag: true gives half
 * the height, false gives 80 percent of it.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace LordeNo.UI.SetupView
{
    public class GridRowHeightHalfActualGridHeightConverter : IMultiValueConverter
    {
        private const double FallBackHeight = 200.0;

        public object Convert(
            object[] values,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Any other binding shape, such as a value that is not yet a double during layout,
            // falls back to a fixed 200.
            if (2 != values.Length)
                return FallBackHeight;
            if (!(values[0] is double))
                return FallBackHeight;
            if (!(values[1] is bool))
                return FallBackHeight;

            var actualSize = (double)values[0];
            var getExtended = (bool)values[1];

            // For a height of 600 this yields 300 when extended and 480 otherwise.
            var height = getExtended
                             ? (actualSize / 2.0)
                             : (actualSize * 80.0 / 100.0);
            return height;
        }

        public object[] ConvertBack(
            object value,
            Type[] targetTypes,
            object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
