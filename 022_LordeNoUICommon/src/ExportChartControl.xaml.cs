/*
 * Renders one chart diagram plus the control's other content into a single bitmap of a requested
 * pixel size, either for the clipboard or as bytes. Both public methods go through ExportToBitmap,
 * which draws the diagram on an off-screen surface, places that image in SciChartImage and then
 * captures the whole control through ExportHelper.
 */
using LordeNo.Definitions;
using SciChart.Charting.Visuals;
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace LordeNo.UI.Common
{
  public partial class ExportChartControl
  {
    [Obsolete("For WPF XAML Binding only")]
    public ExportChartControl()
    {
      InitializeComponent();
    }

    public ExportChartControl(ExportChartViewModel exportChartViewModel)
    {
      InitializeComponent();
      DataContext = exportChartViewModel;
    }

    public void CopyToClipboard(int widthInPixel, int heightInPixel)
    {
      BitmapSource bmp = ExportToBitmap(widthInPixel, heightInPixel);
      Clipboard.SetImage(bmp);
    }

    public byte[] GetBitmap(int widthInPixel, int heightInPixel)
    {
      BitmapSource bmp = ExportToBitmap(widthInPixel, heightInPixel);
      return ExportHelper.GetByteArrayFromBitmapSource(bmp);
    }

    private BitmapSource ExportToBitmap(int widthInPixel, int heightInPixel)
    {
      // Clearing the old image first lets the measure pass report only the height of the other
      // content, which the chart surface then gives up.
      SciChartImage.Source = null;
      // Force the layout
      Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
      UpdateLayout();

      var viewModel = (ExportChartViewModel)DataContext;

      // Create and prepare the Surface for export. The surface has different axis for each data series
      var surface = new SurfaceMeasurementWrapper();
      surface.DataContext = viewModel.Diagram;
      surface.ChartExportSizes = viewModel.ExportSettings;
      surface.Width = widthInPixel;
      // The chart gets what is left after the control's own content: a 600 pixel request with 100
      // pixels of other content gives a 500 pixel high surface.
      surface.Height = heightInPixel - DesiredSize.Height;

      // Export SciChart to the UIElement
      var bmp = surface.ExportToBitmapSource();
      SciChartImage.Source = bmp;
      surface.Unload();
      surface.DataContext = null;

      return ExportHelper.GetBitmapFromUIElement(this);
    }
  }
}
