/*
 * A user control that can render itself to a bitmap at a scale factor. It first runs its own
 * measure and arrange pass at its natural size, so the capture does not depend on the size of a
 * host window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Interaktionslogik für ExportMeasTabTimeRangerControl.xaml
    /// </summary>
    public partial class ExportMeasTabTimeRangerControl : UserControl
    {
        public ExportMeasTabTimeRangerControl()
        {
            InitializeComponent();
        }

        public ExportMeasTabTimeRangerControl(ExportMeasTabViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        public BitmapSource GetBitmapSource(double scaling)
        {
            return ExportToBitmap(scaling);
        }

        private BitmapSource ExportToBitmap(double scaling)
        {
            // Measuring against infinite space gives the size the content wants, and Arrange then
            // uses that size as the final bounds.
            var size = new Size(double.PositiveInfinity, double.PositiveInfinity);
            Measure(size);
            UpdateLayout();
            Arrange(new Rect(0, 0, DesiredSize.Width, DesiredSize.Height));
            // Scaling multiplies both the pixel size and the DPI, so the layout stays the same but
            // the resolution rises. A desired size of 300x200 at scaling 2 gives a 600x400 bitmap
            // at 192 DPI, and the int cast truncates fractional pixel counts.
            var dpi = 96 * scaling;
            var renderBitmap = new RenderTargetBitmap((int)(DesiredSize.Width * scaling), (int)(DesiredSize.Height * scaling), dpi, dpi, PixelFormats.Default);

            renderBitmap.Render(this);

            return renderBitmap;
        }
    }
}
