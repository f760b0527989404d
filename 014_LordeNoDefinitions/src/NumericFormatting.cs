using System;

namespace LordeNo.Definitions
{
    /// <summary>
    /// This class builds .NET custom numeric format strings that keep at most 7 digits in total.
    /// </summary>
    public static class NumericFormatting
    {
        /// <summary>
        /// Gets the maximum numeric digits for both left and right  side of the decimal delimiter combined.
        /// </summary>
        private const int MaxNumericDigits = 7;

        /// <summary>
        /// Defines the default formatstring to be used.
        /// </summary>
        private const string DefaultScientificFormatString = "0.000e+00";

        /// <summary>
        /// Gets numeric format description based on the maximum and minumum values.
        /// </summary>
        /// <param name="minVal">Minumum value.</param>
        /// <param name="maxVal">Maximum value.</param>
        /// <param name="decimalPlaces">The number of actual decimal places.</param>
        /// <returns>
        /// Numeric format string.
        /// </returns>
        public static string GetFormatString(double minVal, double maxVal, int decimalPlaces)
        {
            // The endpoint with the larger magnitude decides the format. With -500 and 20, -500 is
            // used. On equal magnitudes minVal wins, and that does not change the result.
            double value = ((Math.Abs(minVal) < Math.Abs(maxVal)) ? maxVal : minVal);

            // use directly minimum/maximum as a 'max { fabs(minimum), fabs(maximum) }'
            return GetFormatString(value, decimalPlaces);
        }
        
        /// <summary>
        /// Gets numeric format description.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="decimalPlaces">The number of actual decimal places.</param>
        /// <returns>
        /// Numeric format string.
        /// </returns>
        public static string GetFormatString(double value, int decimalPlaces)
        {
            string formatString;
            // Values below 10 in magnitude are treated as having one integer digit. Any
            // decimalPlaces above 6 is capped at 6, for example "0.000000". NaN fails this
            // comparison and goes to the else branch.
            if (Math.Abs(value) < 10)
            {
                // A negative decimalPlaces makes the loop add nothing and yields "0.", so the
                // format shows no fractional digits.
                formatString = CreateFormatStringForCommonFormat(GetMaxPossibleDecimalPlaces(1, decimalPlaces));
            }
            else
            {
                // Infinity and NaN give -1 here and so take the exponential branch.
                int maxDecimalPlaces = GetMaxPossibleDecimalPlaces(value, decimalPlaces);

                // With 7 digits total, magnitudes of 1e7 or more leave a negative number of
                // decimal places and switch to scientific notation. For example, 12345678 gives 7
                // - 7 - 1 = -1.
                if (maxDecimalPlaces < 0)
                {
                    formatString = CreateFormatStringForExponentialFormat(value);
                }
                else
                {
                    // common format can be used
                    formatString = CreateFormatStringForCommonFormat(maxDecimalPlaces);
                }
            }

            return formatString;
        }

        /// <summary>
        /// Gets the maximum possible decimal places for the given value inside rule that states that there cannot be more than 7 digits in total.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="decimalPlaces">The number of actual decimal places.</param>
        /// <returns>
        /// The maximum possible decimal places for the given value inside rule that states that there cannot be more than 7 digits in total.
        /// </returns>
        private static int GetMaxPossibleDecimalPlaces(double value, int decimalPlaces)
        {
            int maxDecimalPlaces;

            // check if value is a valid (value != NegativeInfinity and value != PositiveInfinity && value != NaN)
            if (double.IsNegativeInfinity(value) || double.IsPositiveInfinity(value) || double.IsNaN(value))
            {
                // -1 here forces the exponential path, which then returns the default scientific
                // format.
                return -1;
            }
            else
            {
                // calculate the maximum possible decimal place
                maxDecimalPlaces = MaxNumericDigits - (int)Math.Log10(Math.Abs(value)) - 1;
                
                // check if number of decimal places can be fitted inside formatting rule and use them if true
                if (maxDecimalPlaces < decimalPlaces)
                {
                    // For example, 1234.5 has a Log10 of 3, which leaves 7 - 3 - 1 = 3 decimal
                    // places. A request for 5 places is lowered to 3.
                    return maxDecimalPlaces;
                }
            }

            // return maximum decimal places possible
            return decimalPlaces;
        }
        
        
        /// <summary>
        /// Creates the format string for common format.
        /// </summary>
        /// <param name="decimalPlaces">The decimal places count.</param>
        /// <returns>
        /// Common format string for number format
        /// </returns>
        private static string CreateFormatStringForCommonFormat(int decimalPlaces)
        {
            // build decimal places format
            string formatString = "0.";
            // Zero decimal places leave just "0.", so only the integer part is shown.
            for (int i = 0; i < decimalPlaces; ++i)
            {
                formatString += "0";
            }

            // return result string
            return formatString;
        }


        /// <summary>
        /// Creates the format string for exponential format.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Exponential format string
        /// </returns>
        private static string CreateFormatStringForExponentialFormat(double value)
        {
            // double.IsInfinity already covers negative infinity, so the second check is
            // redundant.
            if (double.IsInfinity(value) || double.IsNegativeInfinity(value) || double.IsNaN(value))
            {
                return DefaultScientificFormatString;
            }

            // calculate the maximum exponent and how many digits it has
            int maxExponent = (int) Math.Log10(Math.Abs(value));
            // For example, for 1.5e12 the exponent is 12 and has 2 digits, which leaves 7 - 1 - (2
            // + 2) = 2 decimal places, giving "0.00e+00".
            int maxExponentDigits = (int) Math.Log10(Math.Abs(maxExponent)) + 1;


            // calculate the cases and build the formatstring
            int decimalPlaces = MaxNumericDigits - 1 - (maxExponentDigits + 2);   // see rule that says there cannot be more than 7 digits

            // The value of 1 used earlier for the exponent calculation would give exponent 0 and
            // Log10(0) as negative infinity, but this path is only reached for magnitudes of 1e7
            // or more, so the exponent is at least 7.
            if (decimalPlaces < 1)
            {
                return DefaultScientificFormatString;
            }
            
            // calculate the border after which has to be formatted scientific
            string formatString = CreateFormatStringForCommonFormat(decimalPlaces);
            formatString += "e";
            // The exponent here is always positive, so this always appends "+". With "e+", .NET
            // still prints a minus sign for negative exponents.
            formatString += (maxExponent > 0) ? "+" : "-";

            // add now the correct number of places before the actual exponent
            for (int i = 0; i < maxExponentDigits; ++i)
            {
                formatString += "0";
            }

            // return the resulting format string
            return formatString;
        }
    }
}
