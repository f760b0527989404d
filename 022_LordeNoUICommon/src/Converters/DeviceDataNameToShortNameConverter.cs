using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;

namespace LordeNo.UI.Common.Converters
{
    /// <summary>
    /// Shortens the name of a device data: a file path becomes the file name without folder and
    /// extension; a device name stays as it is.
    /// </summary>
    public class DeviceDataNameToShortNameConverter : IValueConverter
    {
        public static string DeviceDataNameToShortName(string deviceDataName)
        {
            if (string.IsNullOrEmpty(deviceDataName))
                return string.Empty;

            if (deviceDataName.IndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }) < 0)
                return deviceDataName;

            return Path.GetFileNameWithoutExtension(deviceDataName);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DeviceDataNameToShortName(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
