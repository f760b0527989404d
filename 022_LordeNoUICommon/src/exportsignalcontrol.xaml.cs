/*
 * A user control that turns a signal chart into an image, either put on the clipboard or returned
 * as bytes. Each export builds a fresh SignalSnapControl from the ExportSignalSnapViewModel in
 * DataContext. It sizes that control's chart so the chart and this control's other content
 * together fill the requested pixels, and renders the chart into this control's SciChartImage.
 * Finally it captures this whole control as the result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using SciChart.Charting.Visuals;
using System.Windows.Threading;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Interaction logic for ExportSignalControl.xaml
    /// </summary>
    public partial class ExportSignalControl : UserControl
    {
        public ExportSignalControl()
        {
            InitializeComponent();
        }

        public ExportSignalControl(ExportSignalSnapViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        public void CopyToClipboard(int widthInPixel, int heightInPixel)
        {
            var bmp = ExportToBitmap(widthInPixel, heightInPixel);
            System.Windows.Clipboard.SetImage(bmp);
        }

        public byte[] GetBitmap(int widthInPixel, int heightInPixel)
        {
            var bmp = ExportToBitmap(widthInPixel, heightInPixel);
            return ExportHelper.GetByteArrayFromBitmapSource(bmp);
        }

        private BitmapSource ExportToBitmap(int widthInPixel, int heightInPixel)
        {
            // DataContext must be an ExportSignalSnapViewModel; with any other value vm is null
            // and the ExportSettings access below throws.
            var vm = DataContext as ExportSignalSnapViewModel;

            var signalSnap = new LordeNo.UI.Common.SignalSnapControl();

            signalSnap.DataContext = vm;

            signalSnap.ExportSizesSnap = vm.ExportSettings;

            var sciChart = signalSnap.SignalSciChart;

            // The measure pass runs twice before DesiredSize is read, and the chart height below
            // depends on that value.
            InvalidateMeasure();
            Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            UpdateLayout();

            InvalidateMeasure();
            Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            UpdateLayout();

            //Partial decive layouts causes trouble in the export. (Mixing hardcoded size values with automatic layouts)
            sciChart.Width = widthInPixel;
            // The chart gets the height that is left after this control's own desired height. A
            // request of 800x600 with a desired height of 100 gives an 800x500 chart.
            sciChart.Height = heightInPixel - DesiredSize.Height;

            var renderBitmap = sciChart.ExportToBitmapSource();

            SciChartImage.Source = renderBitmap;

            // The chart is disposed once its image is taken, and only the image stays in this
            // control.
            sciChart.Dispose();

            return ExportHelper.GetBitmapFromUIElement(this);
        }
    }
}
