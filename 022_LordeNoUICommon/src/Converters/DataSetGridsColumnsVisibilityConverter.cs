using System;
using System.Windows;
using System.Windows.Data;

namespace LordeNo.UI.Common.Converters
{
    /// <summary>
    /// Dieser Konverter prüft die Sichtbarkeit gewisser Informationen in Abhängigkeit (wird Series angezeigt, mehrere Serien, nur ein Kompressionsrun)
    /// </summary>
    public class DataSetGridsColumnsVisibilityConverter : IMultiValueConverter
    {
        /// <summary>
        /// Jeder Parameter ist ein bool. Untersucht wird ob die Kombination der Parameter wirklich wahr ist bzw. false.
        /// Es wird immer true zurückgegeben für den Fall, dass es keine passende Kombination gibt.
        /// </summary>
        /// <param name="values">Array von Booleans</param>
        /// <param name="targetType">TargetTyp im XAML muss bool sein</param>
        /// <param name="parameter">Nicht benötigt</param>
        /// <param name="culture">Nicht benötigt</param>
        /// <returns>True wenn Ergebnis true ist, ansonsten false</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Every malformed input makes the column visible, so a broken binding shows rather
            // than hides it.
            if (!(parameter is string))
            {
                return Visibility.Visible;
            }

            #region Check Values       
            if (values == null)
            {
                return Visibility.Visible;
            }

            // The three values are read by position: showing series, more series, buttons.
            if (values.Length != 3)
            {
                return Visibility.Visible;
            }

            if (!(values[0] is bool))
            {
                return Visibility.Visible;
            }

            if (!(values[1] is bool))
            {
                return Visibility.Visible;
            }

            if (!(values[2] is bool))
            {
                return Visibility.Visible;
            }
            #endregion 

            string checks = parameter as string;
            bool isShowingSeriesTemp = (bool)values[0];
            bool hasMoreSeriesTemp = (bool)values[1];
            bool hasButtonsTemp = (bool)values[2];

            // Date and point columns hide as soon as a series is shown or there are several
            // series.
            if (checks == "date" || checks == "points")
            {
                if (isShowingSeriesTemp || hasMoreSeriesTemp)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
            else if (checks == "buttons")
            {
                // The buttons column also hides when the third flag is set.
                if (isShowingSeriesTemp || hasMoreSeriesTemp || hasButtonsTemp)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
            else
            {
                // Unknown parameters keep the column visible.
                return Visibility.Visible;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
                                   System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
