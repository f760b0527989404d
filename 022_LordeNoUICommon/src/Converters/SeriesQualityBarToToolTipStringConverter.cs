/*
 * Builds a three-line tooltip for a series' quality bar from the first green and first red range
 * of its Quality. Whether low or high values are good is derived by comparing the two ranges'
 * lower limits, and that choice picks which limits are shown and the direction of the comparison
 * signs. Null input, a value that is not a SeriesOfMeasurementViewModel, no quality, or a missing
 * green or red range gives an empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using LordeNo.Localization;

namespace LordeNo.UI.Common.Converters
{
    public class SeriesQualityBarToTooltipStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            var sVm = value as SeriesOfMeasurementViewModel;
            if (sVm == null)
            {
                return string.Empty;
            }
            var quality = sVm.Quality;
            if (quality == null)
            {
                return string.Empty;
            }

            // Only the first green and first red range are considered; further ranges in the lists
            // do not affect the tooltip.
            var greenRange = quality.BarRanges.GreenRanges.FirstOrDefault();
            if (greenRange == null)
            {
                return string.Empty;
            }

            var redRange = quality.BarRanges.RedRanges.FirstOrDefault();
            if (redRange == null)
            {
                return string.Empty;
            }

            // Example: green 0–20 and red 50–100 give 0 < 50, so low is good; green 50–100 and red
            // 0–20 give the opposite case.
            bool greenFine = (greenRange.LowerLimit < redRange.LowerLimit);
            var gppUnit = Localizator.GetGPPUnit(sVm.Unit);

            if (greenFine)
            {
                // Low-is-good form: red from above the red lower limit, green below the green
                // upper limit, then the "good if low" line answered yes. Limits are cast to int,
                // so 12.7 is shown as 12.
                return string.Format("{0} {1} > {2} {3}\n{4} {5} < {6} {7}\n{8} = {9}",
                                     GetText("DiagnosticsViewTableQualityToolTipLimit"),
                                     GetText("DiagnosticsViewTableQualityToolTipLimitRed"),
                                     (int)redRange.LowerLimit,
                                     gppUnit,
                                     GetText("DiagnosticsViewTableQualityToolTipLimit"),
                                     GetText("DiagnosticsViewTableQualityToolTipLimitGreen"),
                                     (int)greenRange.UpperLimit,
                                     gppUnit,
                                 GetText("DiagnosticsViewTableQualityToolTipGoodIfLow"),
                                 GetText("DiagnosticsViewTableQualityToolTipYes"));
            }

            // High-is-good form: red below the red upper limit, green above the green lower limit,
            // and "good if low" answered no.
            return string.Format("{0} {1} < {2} {3}\n{4} {5} > {6} {7}\n{8} = {9}",
                                 GetText("DiagnosticsViewTableQualityToolTipLimit"),
                                 GetText("DiagnosticsViewTableQualityToolTipLimitRed"),
                                 (int)redRange.UpperLimit,
                                 gppUnit,
                                 GetText("DiagnosticsViewTableQualityToolTipLimit"),
                                 GetText("DiagnosticsViewTableQualityToolTipLimitGreen"),
                                 (int)greenRange.LowerLimit,
                                 gppUnit,
                                 GetText("DiagnosticsViewTableQualityToolTipGoodIfLow"),
                                 GetText("DiagnosticsViewTableQualityToolTipNo"));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// All keys of this converter come from the Common category, so this wrapper keeps the
        /// format calls short.
        /// </summary>
        private static String GetText(String text)
        {
            return Localizator.GetText(ECategory.Common, text);
        }
    }
}
