/*
 * Renders a simple chart, bound to a SimpleChartViewModel, into image bytes of a requested size.
 * The control and its SciChart surface are sized, laid out and exported, and ExportHelper then
 * turns the BitmapSource into bytes.
 */
using SciChart.Charting.Visuals;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals.Annotations;
using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.PointMarkers;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Data.Model;
using SciChart.Drawing.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using LordeNo.Contracts;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Interaction logic for SimpleChart.xaml
    /// </summary>
    public partial class SimpleChartControl : UserControl
    {

        [Obsolete("For WPF XAML Binding only")]
        public SimpleChartControl()
        {
            InitializeComponent();
        }

        public SimpleChartControl(SimpleChartViewModel viewModel)
        {
            InitializeComponent();
            this.DataContext = viewModel;
        }

        public byte[] GetBitmap(int widthInPixel, int heightInPixel)
        {
            BitmapSource source = ExportToBitmap(widthInPixel, heightInPixel);

            return ExportHelper.GetByteArrayFromBitmapSource(source);
        }

        private BitmapSource ExportToBitmap(int widthInPixel, int heightInPixel)
        {
            // The requested size is applied to both the control and the surface in
            // device-independent units, which equal pixels at 96 DPI.
            Height = heightInPixel;
            Width = widthInPixel;
            this.Surface.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
            this.Surface.UpdateLayout();
            this.Surface.Width = widthInPixel;
            this.Surface.Height = heightInPixel;
            BitmapSource source = this.Surface.ExportToBitmapSource();
            // The surface is disposed right after its export, so this instance's surface serves a
            // single export.
            this.Surface.Dispose();
            return source;
        }
    }
}
