/*
 * Chooses a numeric format string for axis labels from the span of a DoubleRange. The narrower the
 * span, the more decimal places it gets: one for spans of 0.1 or more, up to four below 0.001. An
 * optional integer converter parameter appends that many extra zeros to the chosen pattern.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SciChart.Data.Model;

namespace LordeNo.UI.Common.Converters
{
    /// <summary>
    /// Diese Klasse konvertiert ein Objekt vom Typ <see cref="DoubleRange"/> in einen Formatierungsstring
    /// für die Double-Darstellung (async Achse)
    /// </summary>
    public class DoubleRangeToFormattingConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Int32? precision = null;
            // A parameter that is missing, not a string or not parseable leaves precision null, so
            // nothing is appended.
            if (parameter is string mayBePrecisionStr && Int32.TryParse(mayBePrecisionStr, out Int32 precisionValue))
            {
                precision = precisionValue;
            }

            // For example, parameter "2" gives "00", so a range with Diff 0.005 yields "0.000"
            // plus "00", that is "0.00000".
            string additionalFormat = precision.HasValue ? new string('0', precision.Value) : String.Empty;

            if (value is not DoubleRange range)
            {
                // A non-range value gets the same pattern as a wide range.
                return String.Concat("0.0", additionalFormat);
            }

            // The thresholds are tested from smallest up, so the first match wins. A Diff of
            // exactly 0.001 skips this branch and gets three decimals.
            if (range.Diff < 0.001)
            {
                return String.Concat("0.0000", additionalFormat);
            }

            if (range.Diff < 0.01)
            {
                return String.Concat("0.000", additionalFormat);
            }

            if (range.Diff < 0.1)
            {
                return String.Concat("0.00", additionalFormat);
            }

            return String.Concat("0.0", additionalFormat);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
