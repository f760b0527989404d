/*
 * Renders a table control bound to a statistics view model into a bitmap at a chosen scale. The
 * result goes to the clipboard, to the caller as a BitmapSource, or to bytes via ExportHelper. All
 * three exports share one private render path, which first lays the control out at its natural
 * size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Interaction logic for DiagnosticsTableControl.xaml
    /// </summary>
    public partial class DiagnosticsTableControl : UserControl
    {

        public DiagnosticsTableControl()
        {
            InitializeComponent();
        }

        public DiagnosticsTableControl(StatisticsTableViewModel tableViewModel)
        {
            InitializeComponent();
            this.DataContext = tableViewModel;
        }

        public void CopyToClipboard(double scaling)
        {
            BitmapSource source = ExportToBitmap(scaling);
            System.Windows.Clipboard.SetImage(source);
        }

        public BitmapSource GetBitmapSource(double scaling)
        {
            return ExportToBitmap(scaling);
        }

        public byte[] GetBitmap(double scaling)
        {
            BitmapSource source = ExportToBitmap(scaling);
            return ExportHelper.GetByteArrayFromBitmapSource(source);
        }

        private BitmapSource ExportToBitmap(double scaling)
        {

            // Measuring with infinite space lets the control report its full unclipped size, so
            // content beyond any visible area is included.
            this.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
            this.UpdateLayout();
            this.Arrange(new Rect(0, 0, this.DesiredSize.Width, this.DesiredSize.Height));

            // Pixel size and DPI scale together, so the logical size stays the same: a scaling of
            // 2 gives twice the pixels at 192 DPI.
            RenderTargetBitmap bmp = new RenderTargetBitmap((int)(DesiredSize.Width * scaling), (int)(DesiredSize.Height * scaling), 96 * scaling, 96 * scaling, System.Windows.Media.PixelFormats.Default);
            bmp.Render(this);

            return bmp;
        }
    }
}
