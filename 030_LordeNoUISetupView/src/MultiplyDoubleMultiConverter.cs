/*
 * Multiplies every double among the bound values and ignores the rest, so [2.0, "x", 3.5] gives
 * 7.0 and a list with no doubles gives 1.0.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace LordeNo.UI.SetupView
{
    public class MultiplyDoubleMultiConverter : IMultiValueConverter
    {
        public object Convert(
            object[] values,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            return values.OfType<double>().Aggregate(1.0, (f1, f2) => f1 * f2);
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
