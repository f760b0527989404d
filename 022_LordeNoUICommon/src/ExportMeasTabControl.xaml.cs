/*
 * Builds a measurement-tab export image from several stacked chart diagrams, an optional overview
 * chart, a time range strip and a diagnostics table, then copies it to the clipboard.
 * ExportToBitmap lays the control out and renders each diagram twice on off-screen surfaces. The
 * first pass reads the axis widths, and the second adds padding so the plot areas line up. It
 * fills the template's Image slots and the top, bottom or right placeholders, then captures the
 * whole control through ExportHelper. With no diagrams it returns null and nothing is copied.
 */
using LordeNo.Configuration.Contracts;
using SciChart.Charting.Visuals;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;

namespace LordeNo.UI.Common
{
  /// <summary>
  /// Interaction logic for ExportMeasTabControl.xaml
  /// </summary>
  public partial class ExportMeasTabControl : UserControl
  {
    public ExportMeasTabControl()
    {
      InitializeComponent();
    }

    public ExportMeasTabControl(ExportMeasTabViewModel viewModel)
    {
      InitializeComponent();
      DataContext = viewModel;
    }

    public void CopyToClipboard()
    {
      BitmapSource bmp = ExportToBitmap();
      if (bmp != null)
      {
        Clipboard.SetImage(bmp);
      }
    }

    private BitmapSource ExportToBitmap()
    {
      // Force the layout
      Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
      // The layout pass also creates the item containers that the second loop looks up by index.
      UpdateLayout();

      ExportMeasTabViewModel viewModel = DataContext as ExportMeasTabViewModel;
      if (viewModel.ExportDiagrams.Count == 0)
      {
        return null;
      }

      // First pass: each diagram is laid out at the export size only to read its left and right
      // axis widths, which are kept per chart by index along with the widest of each.
      double largestLeftAxisSize = 0;
      double largestRightAxisSize = 0;
      List<double> oldValueLeftList = new List<double>();
      List<double> oldValueRightList = new List<double>();
      // Items and ExportDiagrams are read with the same i, so both collections must hold the
      // diagrams in the same order and count.
      for (int i = 0; i < ChartItems.Items.Count; i++)
      {
        var surface = new SurfaceMeasurementWrapper();
        surface.DataContext = viewModel.ExportDiagrams[i].Diagram;
        surface.ChartExportSizes = viewModel.ExportSettings;
        surface.Width = viewModel.ExportSettings.Width;
        surface.Height = viewModel.ExportSettings.Height;
        surface.ExportToBitmapSource();

        double axisLeftSize = surface.LeftAxisAreaSize.Width;
        oldValueLeftList.Add(axisLeftSize);
        largestLeftAxisSize = Math.Max(axisLeftSize, largestLeftAxisSize);
        
        double axisRightSize = surface.RightAxisAreaSize.Width;
        oldValueRightList.Add(axisRightSize);
        largestRightAxisSize = Math.Max(axisRightSize, largestRightAxisSize);
        
        surface.Unload();
        surface.DataContext = null;
      }

      for (int i = 0; i < ChartItems.Items.Count; i++)
      {
        //Get Image control from current chart diagram collection
        UIElement element = (UIElement)ChartItems.ItemContainerGenerator.ContainerFromIndex(i);
        ContentPresenter contentPresenter = (ContentPresenter)element;
        // The Image lives inside the item's data template, so it is found by name through the
        // template of the generated ContentPresenter.
        Image sciChartImage = contentPresenter.ContentTemplate.FindName("SciChartImage", contentPresenter) as Image;

        // Create and prepare the Surface for export. The surface has different axis for each data series
        var surface = new SurfaceMeasurementWrapper();
        surface.DataContext = viewModel.ExportDiagrams[i].Diagram;
        surface.ChartExportSizes = viewModel.ExportSettings;

        //If the X axis is hidden, then adjust the margin
        var bottomMargin = viewModel.ExportDiagrams[i].Diagram.ShowXAxis ? 0 : 12;
        surface.Width = viewModel.ExportSettings.Width;
        surface.Height = viewModel.ExportSettings.Height;
        // Each chart is padded by the gap between the widest axis and its own, so all plot areas
        // start and end at the same x: left axes of 40 and 55 give the first chart 15 extra left
        // padding and the second none.
        surface.Padding = new Thickness(viewModel.ExportSettings.ChartMargin.Left + largestLeftAxisSize - oldValueLeftList[i],
            viewModel.ExportSettings.ChartMargin.Top, 
            viewModel.ExportSettings.ChartMargin.Right + largestRightAxisSize - oldValueRightList[i],
            viewModel.ExportSettings.ChartMargin.Bottom + bottomMargin);

        // Export SciChart to the UIElement
        var bmp = surface.ExportToBitmapSource();
        sciChartImage.Source = bmp;
        surface.Unload();
        surface.DataContext = null;
      }

      // Export overview chart
      if (viewModel.OverviewStyle != EMeasurementExportOverview.None)
      {
        var width = viewModel.DiagramWidth;
        // The overview strip is two fifths of the diagram height, so 500 gives 200.
        var height = (viewModel.DiagramHeight * 2) / 5;

        var control = new OverViewChartChartControl();
        control.Width = width;
        control.Height = height;
        control.DataContext = viewModel.ActiveDeviceData;
        control.SeriesNameFontSize = viewModel.ExportSettings.FontSize;

        var sciChart = control.OverviewSciChart;
        sciChart.Width = width;
        sciChart.Height = height;
        sciChart.ExportToBitmapSource();

        // Force the layout
        control.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        control.UpdateLayout();
        // Arranging at the target size is needed before rendering, because RenderTargetBitmap
        // draws the control at its arranged size and position.
        control.Arrange(new Rect(0, 0, width, height));
        control.UpdateLayout();

        // Adding 0.5 before the cast rounds the positive size to the nearest pixel, so 199.6
        // becomes 200; 96 dpi keeps one pixel per device-independent unit.
        var renderBitmap = new RenderTargetBitmap((int)(width + 0.5), (int)(height + 0.5), 96, 96, PixelFormats.Default);
        renderBitmap.Render(control);

        sciChart.Unload();
        sciChart.DataContext = null;

        // Any style other than None and Top goes to the bottom placeholder; the time range and
        // diagnostics images are placed the same either/or way.
        if (viewModel.OverviewStyle == EMeasurementExportOverview.Top)
        {
          TopOverviewChart.Source = renderBitmap;
        }
        else
        {
          BottomOverviewChart.Source = renderBitmap;
        }
      }

      if (viewModel.TimeRangeStyle != EMeasurementExportTimeRange.None)
      {
        //No dpi calculation because the time ranger is defined with a fixed size
        ExportMeasTabTimeRangerControl timeRanger = new ExportMeasTabTimeRangerControl(viewModel);
        BitmapSource bmp = timeRanger.GetBitmapSource(1d);

        if (viewModel.TimeRangeStyle == EMeasurementExportTimeRange.Top)
        {
          TopTimeRange.Source = bmp;
        }
        else
        {
          BottomTimeRange.Source = bmp;
        }
      }

      if (viewModel.DiagnosticsStyle != EMeasurementExportDiagnostics.None)
      {
        DiagnosticsTableControl diagnosticsTable = new DiagnosticsTableControl(viewModel.StatisticsTable);
        BitmapSource bmp = diagnosticsTable.GetBitmapSource(1d);

        if (viewModel.DiagnosticsStyle == EMeasurementExportDiagnostics.Right)
        {
          RightDiagnostics.Source = bmp;
        }
        else
        {
          BottomDiagnostics.Source = bmp;
        }
      }

      // The whole control, which now holds every generated image, is captured as the final bitmap.
      return ExportHelper.GetBitmapFromUIElement(this);
    }
  }
}
