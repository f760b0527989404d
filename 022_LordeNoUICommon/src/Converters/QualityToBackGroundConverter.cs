/*
 * Builds the background Style for a SciChart GridLinesPanel, painting each quality range as a
 * colored band across the axis span. A multi-binding supplies the axis lower limit, the upper
 * limit and the quality view model. The green, yellow and red ranges are merged, sorted and turned
 * into pairs of gradient stops on a vertical brush. The result is a new Style based on the shared
 * grid-lines style, which the static constructor loads once, and malformed input returns that base
 * style unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

using SciChart.Charting.Visuals.Axes;

namespace LordeNo.UI.Common.Converters
{
    public class QualityToBackGroundConverter : IMultiValueConverter
    {
        private static readonly Style s_GridLinesPanelBaseStyle;

        /// <summary>
        /// Loads the resource dictionary once per process. If the key holds something other than a
        /// Style, the base style is null.
        /// </summary>
        static QualityToBackGroundConverter()
        {
            var resDict = new ResourceDictionary();
            resDict.Source = new Uri("/LordeNo.UI.Common;component/View/Dictionaries/SciChartDictionary.xaml",
                UriKind.RelativeOrAbsolute);

            var styleObj = resDict["GridLinesPanelStyle"];
            s_GridLinesPanelBaseStyle = styleObj as Style;
        }

        // values[0] LowerLimit
        // values[1] UpperLimit
        // values[2] QualityViewModel
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null)
            {
                return null;
            }

            // A wrong value count or wrong value types fall back to the plain base style instead
            // of throwing.
            if (values.Length < 3)
            {
                return s_GridLinesPanelBaseStyle;
            }

            if (!(values[0] is double))
            {
                return s_GridLinesPanelBaseStyle;
            }

            if (!(values[1] is double))
            {
                return s_GridLinesPanelBaseStyle;
            }

            if (!(values[2] is QualityViewModel))
            {
                return s_GridLinesPanelBaseStyle;
            }

            double lowerLimit = (double) values[0];
            double upperLimit = (double) values[1];
            QualityViewModel qualityVm = (QualityViewModel) values[2];

            // Put all ranges into one list and sort them  
            var ranges = new List<QualityRangeViewModel>();
            ranges.AddRange(qualityVm.ChartRanges.GreenRanges);
            ranges.AddRange(qualityVm.ChartRanges.YellowRanges);
            ranges.AddRange(qualityVm.ChartRanges.RedRanges);
            // Sorting uses the ranges' own comparison, and stops are added in that order.
            ranges.Sort();

            double gradientRange = upperLimit - lowerLimit;

            var brush = new LinearGradientBrush();
            // Offset 0 is at the bottom and 1 at the top, so the lower axis limit sits at the
            // bottom of the panel.
            brush.StartPoint = new Point(0.5, 1);
            brush.EndPoint = new Point(0.5, 0);

            foreach (QualityRangeViewModel range in ranges)
            {
                // A range without a lower limit extends down to the bottom edge.
                if (!range.HasLowerLimit)
                {
                    brush.GradientStops.Add(new GradientStop(GetColorFromQualityType(range.QualityType), 0.0D));
                }
                else
                {
                    // This simplifies to (range.LowerLimit - lowerLimit) / (upperLimit -
                    // lowerLimit). For an axis from 0 to 100 and a range starting at 25 it gives
                    // 0.25. NormalizeValue clamps a range that begins below the visible axis to 0.
                    double relPosLower = (1.0D / gradientRange) * range.LowerLimit + (1.0D - upperLimit / gradientRange);
                    brush.GradientStops.Add(new GradientStop(GetColorFromQualityType(range.QualityType),
                        NormalizeValue(relPosLower)));
                }

                // Two stops of the same color per range give a solid band. The color changes only
                // between the upper stop of one range and the lower stop of the next.
                if (!range.HasUpperLimit)
                {
                    brush.GradientStops.Add(new GradientStop(GetColorFromQualityType(range.QualityType), 1.0D));
                }
                else
                {
                    // Same mapping as for the lower limit. With an axis from 0 to 100, an upper
                    // limit of 140 gives 1.4, which is clamped to 1.
                    double relPosUpper = (1.0D / gradientRange) * range.UpperLimit + (1.0D - upperLimit / gradientRange);
                    brush.GradientStops.Add(new GradientStop(GetColorFromQualityType(range.QualityType),
                        NormalizeValue(relPosUpper)));
                }
            }

            // A new Style on every call leaves the shared base style untouched.
            var backgroundStyle = new Style()
            {
                BasedOn = s_GridLinesPanelBaseStyle,
                TargetType = typeof(GridLinesPanel),
                Setters = {new Setter(GridLinesPanel.BackgroundProperty, brush)}
            };

            return backgroundStyle;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Any range type other than the three listed gets a transparent stop.
        /// </summary>
        private static Color GetColorFromQualityType(Configuration.Contracts.EQualityRangeType type)
        {
            switch (type)
            {
                case Configuration.Contracts.EQualityRangeType.Green:
                    return Color.FromArgb(255, 224, 255, 224);

                case Configuration.Contracts.EQualityRangeType.Yellow:
                    return Color.FromArgb(255, 255, 255, 224);

                case Configuration.Contracts.EQualityRangeType.Red:
                    return Color.FromArgb(255, 255, 224, 224);
            }

            return Colors.Transparent;
        }

        /// <summary>
        /// Clamps a gradient offset into the brush's 0 to 1 range.
        /// </summary>
        private static double NormalizeValue(double val)
        {
            if (val < 0)
            {
                return 0;
            }

            if (val > 1)
            {
                return 1;
            }

            return val;
        }
    }
}
