/*
 * Renders a WPF user control into an image and encodes it as PNG bytes. A caller passes the
 * control to GetBitmapFromUIElement, which lays it out at its natural size and draws it over a
 * white background, then gives the resulting BitmapSource to GetByteArrayFromBitmapSource for
 * encoding.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace LordeNo.UI.Common
{
    internal static class ExportHelper
    {
        public static BitmapSource GetBitmapFromUIElement(UserControl element)
        {
            // Measuring with infinite space yields the control's natural size, which then sets its
            // arranged bounds and the bitmap size.
            element.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            element.UpdateLayout();
            element.Arrange(new Rect(0, 0, element.DesiredSize.Width, element.DesiredSize.Height));
            element.UpdateLayout();

            // Adding 0.5 before truncating rounds the size, so 120.6 becomes 121 pixels.
            var bitmap = new RenderTargetBitmap((int) (element.DesiredSize.Width     + 0.5),
                                                (int) (element.DesiredSize.Height    + 0.5),
                                                96, 96, PixelFormats.Default);

            // The white rectangle is rendered first so that transparent areas of the control come
            // out white.
            var tempRectangle = new Rectangle {Width = bitmap.Width, Height = bitmap.Height, Fill = Brushes.White};
            tempRectangle.Measure (new Size(bitmap.Width, bitmap.Height));
            tempRectangle.Arrange (new Rect(0, 0, bitmap.Width, bitmap.Height));
            bitmap.Render(tempRectangle);
            
            bitmap.Render(element);

            return bitmap;
        }

        public static byte[] GetByteArrayFromBitmapSource(BitmapSource bitmap)
        {
            byte[] data;
            var pngEncoder = new PngBitmapEncoder();
            pngEncoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var memoryStream = new MemoryStream())
            {
                pngEncoder.Save(memoryStream);
                // ToArray copies the encoded PNG out before the stream is disposed.
                data = memoryStream.ToArray();
            }
            return data;
        }
    }
}
