/*
 * Maps a channel identifier to a WPF Color for one-way bindings. The bound value is compared with
 * a fixed set of single letters, and each letter yields its own fully opaque colour. Any other
 * string, and any value that is not a string, yields black.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace LordeNo.UI.Common.Converters
{
    /// <summary>
    /// Converter wandelt ChannelID in Farbe um
    /// </summary>
    public class ChannelIDToColorConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The as cast gives null for a null binding or for any non-string value, so both end
            // up black.
            string? channelID = value as string;

            if (channelID is null)
            {
                return Colors.Black;
            }

            // Upper-casing lets "a" and "A" pick the same colour.
            switch (channelID.ToUpper())
            {
                case "A":
                    return Color.FromArgb(255, 0, 38, 255);
                case "B":
                    return Color.FromArgb(255, 0, 89, 0);
                case "C":
                    return Color.FromArgb(255, 0, 178, 255);
                case "D":
                    return Color.FromArgb(255, 0, 153, 0);
                case "Y":
                    return Color.FromArgb(255, 0, 0, 0);
                case "Z":
                    return Color.FromArgb(255, 107, 107, 107);
                case "S":
                    return Color.FromArgb(255, 119, 53, 0);
                default:
                    return Colors.Black;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A binding that writes back to its source would hit this exception.
            throw new NotImplementedException();
        }

        #endregion
    }
}
