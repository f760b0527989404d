/*
 * Decides whether a UI element for the loaded device's data is shown. The multi-binding must
 * supply exactly two values with a DeviceDataViewModel first, and the string converter parameter
 * selects which collection must be non-empty: "SetupCount" checks the setups, "DataSetCount" the
 * data sets. A failed precondition, an unknown parameter or an empty collection collapses the
 * element. The second bound value is counted but never read.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace LordeNo.UI.Common.Converters
{
    /// <summary>
    /// Plausibilitätsprüfung bestimmter Logic Daten für aktuell geladenes Gerät
    /// </summary>
    public class DeviceDataToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Erwartet wird: Plausibilitätsprüfung von parameter (Typ) erwartet 
            if (values == null || values.Length != 2 || values[0] is not DeviceDataViewModel)
            {
                return Visibility.Collapsed;
            }
            else
            {
                if (parameter == null || parameter is not string)
                {
                    return Visibility.Collapsed;
                }
            }

            var deviceData = (DeviceDataViewModel)values[0];

            string type = (string)parameter;

            // Matching is exact and case-sensitive, so for example "setupcount" reaches the final
            // Collapsed.
            switch (type)
            {
                case "SetupCount":
                    if (deviceData.Setups.Any())
                    {
                        return Visibility.Visible;
                    }
                    // An empty collection breaks out of the switch to the shared Collapsed return
                    // below.
                    break;
                case "DataSetCount":
                    if (deviceData.DataSets.Count > 0)
                    {
                        return Visibility.Visible;
                    }

                    break;
            }

            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
                                    object parameter, System.Globalization.CultureInfo culture)
        {
            // Only source-to-target conversion is possible.
            throw new NotImplementedException();
        }
    }
}
