/*
 * Produces an image of a diagnostic chart together with the surrounding content of this control,
 * for the clipboard or as bytes. A temporary SurfaceDiagnosticWrapper, bound to the view model's
 * diagram and export settings, draws the chart off screen. Its picture is placed into
 * SciChartImage, and then the whole control is captured through ExportHelper. The DataContext must
 * be an ExportDiagnosticChartViewModel, as the second constructor sets it.
 */
using SciChart.Charting.Visuals;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.PointMarkers;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Data.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using LordeNo.Contracts;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Interaction logic for ExportDiagnosticChartControl.xaml
    /// </summary>
    public partial class ExportDiagnosticChartControl : UserControl
    {

        /// <summary>
        /// This constructor leaves DataContext unset, so an export fails at the cast in
        /// ExportToBitmap unless a DataContext of that type is supplied some other way.
        /// </summary>
        [Obsolete("For WPF XAML Binding only")]
        public ExportDiagnosticChartControl()
        {
            InitializeComponent();
        }

        public ExportDiagnosticChartControl(ExportDiagnosticChartViewModel exportChartViewModel)
        {
            InitializeComponent();
            this.DataContext = exportChartViewModel;
        }

        public void CopyToClipboard(int widthInPixel, int heightInPixel)
        {
            BitmapSource source = ExportToBitmap(widthInPixel, heightInPixel);

            System.Windows.Clipboard.SetImage(source);
        }

        public byte[] GetBitmap(int widthInPixel, int heightInPixel)
        {
            BitmapSource source = ExportToBitmap(widthInPixel, heightInPixel);

            return ExportHelper.GetByteArrayFromBitmapSource(source);
        }

        private BitmapSource ExportToBitmap(int widthInPixel, int heightInPixel)
        {
            this.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
            this.UpdateLayout();
            ExportDiagnosticChartViewModel viewModel = (ExportDiagnosticChartViewModel)this.DataContext;
            SurfaceDiagnosticWrapper exportSurface = new SurfaceDiagnosticWrapper();
            exportSurface.DataContext = viewModel.Diagram;
            exportSurface.ChartExportSizes = viewModel.ExportSettings;
            exportSurface.Width = widthInPixel;
            // The chart gets the requested height minus the control's measured height, leaving
            // room for the other content; for example, 600 requested with 100 measured gives the
            // chart 500.
            exportSurface.Height = heightInPixel - DesiredSize.Height;

            BitmapSource source = exportSurface.ExportToBitmapSource();
            SciChartImage.Source = source;
            // The temporary surface is unloaded and detached from the diagram once its image has
            // been taken.
            exportSurface.Unload();
            exportSurface.DataContext = null;
            return ExportHelper.GetBitmapFromUIElement(this);
        }
    }
}
