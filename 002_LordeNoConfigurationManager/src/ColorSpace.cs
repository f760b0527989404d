using System;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Colour space conversion for the CSV colour import.
    /// </summary>
    internal static class ColorSpace
    {
        /// <summary>
        /// HSV to RGB: hue in degrees, saturation and value from 0 to 1; red, green and blue from
        /// 0 to 255.
        /// </summary>
        public static void HsvToRgb2(double h, double s, double v, out int r, out int g, out int b)
        {
            double sector = (h % 360.0) / 60.0;
            int i = (int)Math.Floor(sector);
            double f = sector - i;
            double p = v * (1.0 - s);
            double q = v * (1.0 - s * f);
            double t = v * (1.0 - s * (1.0 - f));

            double red, green, blue;
            switch (i)
            {
                case 0: red = v; green = t; blue = p; break;
                case 1: red = q; green = v; blue = p; break;
                case 2: red = p; green = v; blue = t; break;
                case 3: red = p; green = q; blue = v; break;
                case 4: red = t; green = p; blue = v; break;
                default: red = v; green = p; blue = q; break;
            }

            r = (int)Math.Round(red * 255.0);
            g = (int)Math.Round(green * 255.0);
            b = (int)Math.Round(blue * 255.0);
        }
    }
}
