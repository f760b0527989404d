using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace LordeNo.UI.TotalizerLog
{
    /// <summary>
    /// Converter Helper class to calculate the chart height in the totlizer view.
    /// </summary>
    public class TotalizerChartHeightConverter : IMultiValueConverter
	{
	    /// <summary>
	    /// The fall back height that should be used if insufficient or incorrect parameters are passed
	    /// to the converter.
	    /// </summary>
	    private const double FallBackHeight = 200;

        /// <summary>
        /// Converts arguments passed to the converter to the chart height resp. the given fall back height.
        /// </summary>
        /// <param name="values">The values to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Returns converted value or fall back if conversion fails.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
		    // The binding must supply exactly four values in this order: minimum height, parent
		    // height, totals table height and group box margin; anything else yields the fixed 200
		    // fallback instead of throwing.
		    if (values == null || values.Length != 4)
		    {
                return FallBackHeight;
		    }

		    if (!(values[0] is double))
		    {
                return FallBackHeight;
		    }

		    if (!(values[1] is double))
		    {
		        return FallBackHeight;
		    }

		    if (!(values[2] is double))
		    {
		        return FallBackHeight;
		    }

            if (!(values[3] is Thickness))
            {
                return FallBackHeight;
            }

		    double minHeight = (double) values[0];
            double parentHeight = (double)values[1];
		    double totalTableHeight = (double) values[2];
		    var groupBoxMargin = (Thickness) values[3];

		    double groupBoxMarginHeight = groupBoxMargin.Top + groupBoxMargin.Bottom;

            // The chart takes the space left below the totals table, but never less than the
            // minimum. Example: parent 600, table 250, margin 10 top and 10 bottom gives 330; with
            // a table of 500 it gives the minimum.
            double height = Math.Max(parentHeight - totalTableHeight - groupBoxMarginHeight, minHeight);

		    return height;
		}

        /// <summary>
        /// Converts values back to the source type. This method is not supported.
        /// </summary>
        /// <param name="value">The value to convert back.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>This method is not supported.</returns>
        /// <exception cref="System.NotSupportedException">This method is not supported.</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			// Height flows only from layout to the chart, so there is nothing to convert back.
			throw new NotSupportedException();
		}
	}
}
