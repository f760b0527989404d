/*
 * Turns doubles into display text in three ways: as a pick from a string table by rounded index,
 * as a number with a set count of decimals, or as such a number followed by a unit name. The unit
 * overload reads the decimal count and the localized unit text from an IUnit, then goes through
 * the same chain as the others. The long format is always "N" with the given number of decimals;
 * the short format's pattern comes from NumericFormatting.
 */
using System;
using LordeNo.Contracts.Common;
using LordeNo.Localization;
using LordeNo.Definitions;

namespace LordeNo.UI.Common
{
    public static class NumericFormattingHelper
    {
        public static readonly string DefaultFormat = "0.00";

        public static string GetValueAtIndex(double value, string[] values, bool longFormat)
        {
            // Convert.ToInt32 rounds to the nearest integer, with ties going to the even one, so
            // 1.6 picks index 2 and 2.5 picks index 2.
            int index = Convert.ToInt32(value);
            // Out-of-range indexes, negative ones included, give the localized unknown text rather
            // than an exception.
            if (values.Length <= index || index < 0)
            {
                return LordeNo.Localization.UI.UI.CommonUnknown;
            }
            else
            {
                string toFormat = values[index];
                // Strings longer than 9 characters are cut to their first 7 plus "...", so a
                // 12-character entry shows as 10 characters. A 9-character entry is shown
                // unchanged.
                string beautyFormat = (toFormat.Length > 9 ? toFormat.Substring(0, 7) + "..." : toFormat);
                return longFormat ? toFormat : beautyFormat;
            }
        }

        /// <summary>
        /// Formats value using unit attributes. If there is no unit, no decimal places and no unit name are used
        /// </summary>
        public static string GetFormattedValue(double value, IUnit gppUnit, bool longFormat)
        {
            // With a null unit there are 0 decimals and an empty unit text, and the value is still
            // followed by a single space.
            int displayPlaces = (gppUnit != null) ? gppUnit.DecimalPlaces : 0;
            string unitTextLoc = (gppUnit != null) ? Localizator.GetGPPUnit(gppUnit) : string.Empty;

            return GetFormattedValue(value, displayPlaces, unitTextLoc, longFormat);
        }

        /// <summary>
        /// Formats value using the given number of decimal places
        /// </summary>
        public static string GetFormattedValue(double value, int decimalPlaces, bool longFormat)
        {
            // build format and format value
            string format = "{0:" + GetFormatString(value, decimalPlaces, longFormat) + "}";

            string valueStr = String.Format(format, value);

            return valueStr;
        }

        public static string GetFormattedValue(double value, int decimalPlaces, string unitName, bool longFormat)
        {
            // Example with longFormat true: 1234.5 with 2 decimals and "bar" gives "1,234.50 bar"
            // under a culture that uses commas for grouping.
            return GetFormattedValue(value, decimalPlaces, longFormat) + " " + unitName;
        }

        public static string GetFormatString(double value, int decimalPlaces, bool longFormat)
        {
            if (!longFormat)
            {
                return NumericFormatting.GetFormatString(value, decimalPlaces);
            }

            // "N" adds group separators from the current culture; for example, 2 decimals gives
            // "N2".
            return string.Format("N{0}", decimalPlaces);
        }
    }
}
