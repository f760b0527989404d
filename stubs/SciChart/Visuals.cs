// Stand-in for SciChart (not served): the chart surface, axes, renderable series, modifiers and annotations.
// Plain: the surface keeps its axes, series, annotations and modifiers in collections and lays out an empty
// plot area; it draws no series. ExportToBitmapSource renders the surface's own visual.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SciChart.Charting.ChartModifiers;
using SciChart.Charting.Model;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Numerics.CoordinateCalculators;
using SciChart.Charting.Numerics.TickProviders;
using SciChart.Charting.Visuals;
using SciChart.Charting.Visuals.Annotations;
using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.Axes.LabelProviders;
using SciChart.Charting.Visuals.Events;
using SciChart.Charting.Visuals.PointMarkers;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Core.Framework;
using SciChart.Data.Model;
using SciChart.Drawing.Common;

[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals.Axes")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals.Axes.LabelProviders")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals.Annotations")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals.RenderableSeries")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals.PointMarkers")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.ChartModifiers")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Model.DataSeries")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Data.Model")]

namespace SciChart.Charting
{
    public enum XyDirection { XDirection }

    public enum ClipMode { ClipAtExtents }
}

namespace SciChart.Charting.Model
{
    public class AxisCollection : ObservableCollection<IAxis>
    {
        public IAxis GetAxisById(string axisId)
        {
            return this.FirstOrDefault(a => a.Id == axisId);
        }
    }
}

namespace SciChart.Drawing.Common
{
    public interface IRenderSurface2D
    {
    }

    public interface IPen2D : IDisposable
    {
    }

    public interface IBrush2D : IDisposable
    {
    }

    public interface IRenderContext2D
    {
        IPen2D CreatePen(Color color, bool antiAliasing, float strokeThickness, double opacity, double[] strokeDashArray, PenLineCap strokeEndLineCap);
        IBrush2D CreateBrush(Brush brush, double opacity);
    }
}

namespace SciChart.Drawing
{
    public static class TextureCache
    {
        public static int MaxItemsCount { get; set; }
    }
}

namespace SciChart.Drawing.HighSpeedRasterizer
{
    public class HighSpeedRenderSurface : IRenderSurface2D
    {
    }
}

namespace SciChart.Charting.Numerics.CoordinateCalculators
{
    public interface ICoordinateCalculator<T>
    {
        double GetCoordinate(T dataValue);
    }
}

namespace SciChart.Charting.Visuals.Events
{
    public class VisibleRangeChangedEventArgs : EventArgs
    {
        public VisibleRangeChangedEventArgs(IRange oldRange, IRange newRange)
        {
            OldVisibleRange = oldRange;
            NewVisibleRange = newRange;
        }

        public IRange OldVisibleRange { get; private set; }
        public IRange NewVisibleRange { get; private set; }
    }
}

namespace SciChart.Charting.Visuals
{
    public class SciChartSurface : Control, IDisposable
    {
        public static readonly DependencyProperty GridLinesPanelStyleProperty =
            DependencyProperty.Register("GridLinesPanelStyle", typeof(Style), typeof(SciChartSurface), new PropertyMetadata(null));
        public static readonly DependencyProperty XAxisProperty =
            DependencyProperty.Register("XAxis", typeof(IAxis), typeof(SciChartSurface), new PropertyMetadata(null));

        private static readonly ControlTemplate s_DefaultTemplate = CreateDefaultTemplate();

        public SciChartSurface()
        {
            // The template is set as a local value, so a Template setter in a style has no effect
            // on this surface, unlike the library's themed default template.
            Template = s_DefaultTemplate;
            YAxes = new AxisCollection();
            RenderableSeries = new ObservableCollection<IRenderableSeries>();
            Annotations = new AnnotationCollection();
            Unloaded += (s, e) => OnSciChartSurfaceUnloaded();
            SizeChanged += (s, e) => OnSciChartSurfaceSizeChanged();
        }

        public IAxis XAxis
        {
            get { return (IAxis)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }

        public AxisCollection YAxes { get; set; }
        public ObservableCollection<IRenderableSeries> RenderableSeries { get; set; }
        public AnnotationCollection Annotations { get; set; }
        public IChartModifier ChartModifier { get; set; }
        public IRenderSurface2D RenderSurface { get; set; }
        public ItemsPanelTemplate LeftAxesPanelTemplate { get; set; }

        public Style GridLinesPanelStyle
        {
            get { return (Style)GetValue(GridLinesPanelStyleProperty); }
            set { SetValue(GridLinesPanelStyleProperty, value); }
        }

        /// <summary>The root grid of the template: columns 1 and 3 hold the left and right axis areas.</summary>
        public FrameworkElement RootGrid
        {
            get { return Template == null ? null : Template.FindName("PART_RootGrid", this) as FrameworkElement; }
        }

        public IUpdateSuspender SuspendUpdates()
        {
            // The suspender here does nothing on creation or disposal; the library holds back
            // redraws until the suspender is disposed.
            return new UpdateSuspenderStandIn();
        }

        /// <summary>Renders the surface at its Width and Height.</summary>
        public BitmapSource ExportToBitmapSource()
        {
            // An unset Width or Height gives a one-pixel side, and since no series are drawn, the
            // bitmap holds only the background and the empty axis areas.
            var size = new Size(double.IsNaN(Width) ? 1 : Width, double.IsNaN(Height) ? 1 : Height);
            Measure(size);
            Arrange(new Rect(size));
            UpdateLayout();
            var bitmap = new RenderTargetBitmap(Math.Max(1, (int)size.Width), Math.Max(1, (int)size.Height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(this);
            return bitmap;
        }

        /// <summary>The stand-in needs no runtime key.</summary>
        public static void SetRuntimeLicenseKey(string key)
        {
        }

        protected virtual void OnSciChartSurfaceUnloaded()
        {
        }

        protected virtual void OnSciChartSurfaceSizeChanged()
        {
        }

        /// <summary>
        /// Does nothing here, while the library releases the surface's rendering resources.
        /// </summary>
        public void Dispose()
        {
        }

        private static ControlTemplate CreateDefaultTemplate()
        {
            var root = new FrameworkElementFactory(typeof(Grid), "PART_RootGrid");
            root.SetValue(Panel.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            for (int i = 0; i < 5; i++)
            {
                var column = new FrameworkElementFactory(typeof(ColumnDefinition));
                column.SetValue(ColumnDefinition.WidthProperty, i == 2 ? new GridLength(1, GridUnitType.Star) : GridLength.Auto);
                root.AppendChild(column);
            }
            var left = new FrameworkElementFactory(typeof(AxisArea), "PART_LeftAxisArea");
            left.SetValue(Grid.ColumnProperty, 1);
            root.AppendChild(left);
            var adorner = new FrameworkElementFactory(typeof(Canvas), "PART_ChartAdornerLayer");
            adorner.SetValue(Grid.ColumnProperty, 2);
            root.AppendChild(adorner);
            var right = new FrameworkElementFactory(typeof(AxisArea), "PART_RightAxisArea");
            right.SetValue(Grid.ColumnProperty, 3);
            root.AppendChild(right);
            var template = new ControlTemplate(typeof(SciChartSurface)) { VisualTree = root };
            template.Seal();
            return template;
        }

        private class UpdateSuspenderStandIn : IUpdateSuspender
        {
            public void Dispose()
            {
            }
        }
    }
}

namespace SciChart.Charting.Visuals.Axes
{
    public enum AutoRange { Always, Never }

    public enum AxisAlignment { Left, Right }

    public enum AxisDragModes { Scale }

    public interface IAxisParams
    {
        IRange VisibleRange { get; set; }
    }

    public interface IAxisCore : IAxisParams
    {
        string Id { get; set; }
        IRange DataRange { get; }
        event EventHandler<VisibleRangeChangedEventArgs> VisibleRangeChanged;
    }

    public interface IAxis : IAxisCore
    {
        double ActualHeight { get; }
        double ActualWidth { get; }
        AutoRange AutoRange { get; set; }
        AxisAlignment AxisAlignment { get; set; }
    }

    /// <summary>The panel behind the plot that draws the grid lines.</summary>
    public class GridLinesPanel : Canvas
    {
    }

    /// <summary>Holds the axes of one side of the surface.</summary>
    public class AxisArea : ItemsControl
    {
    }

    public abstract class AxisCore : Control, IAxis
    {
        public static readonly DependencyProperty VisibleRangeProperty =
            DependencyProperty.Register("VisibleRange", typeof(IRange), typeof(AxisCore), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnVisibleRangeChanged));

        public string Id { get; set; }
        public AutoRange AutoRange { get; set; }
        public AxisAlignment AxisAlignment { get; set; }
        public object AxisTitle { get; set; }
        public string TextFormatting { get; set; }
        public IRange GrowBy { get; set; }
        public IRange DataRange { get; set; }
        public ILabelProvider LabelProvider { get; set; }
        public ITickProvider TickProvider { get; set; }
        public bool DrawMajorGridLines { get; set; }
        public bool DrawMinorGridLines { get; set; }
        public Brush TickTextBrush { get; set; }
        public Style TitleStyle { get; set; }
        public Style TickLabelStyle { get; set; }
        public FontWeight TitleFontWeight { get; set; }
        public double TitleFontSize { get; set; }

        public IRange VisibleRange
        {
            get { return (IRange)GetValue(VisibleRangeProperty); }
            set { SetValue(VisibleRangeProperty, value); }
        }

        public event EventHandler<VisibleRangeChangedEventArgs> VisibleRangeChanged;

        private static void OnVisibleRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var axis = (AxisCore)d;
            var handler = axis.VisibleRangeChanged;
            if (handler != null && e.NewValue != null)
                handler(axis, new VisibleRangeChangedEventArgs((IRange)e.OldValue, (IRange)e.NewValue));
        }
    }

    public abstract class AxisBase : AxisCore
    {
    }

    public class NumericAxis : AxisBase
    {
        public NumericAxis()
        {
            VisibleRange = new DoubleRange(0, 10);
        }
    }

    public class DateTimeAxis : AxisBase
    {
    }
}

namespace SciChart.Charting.Visuals.Axes.LabelProviders
{
    public interface ITickLabelViewModel
    {
        string Text { get; set; }
    }

    public interface ILabelProvider
    {
        string FormatLabel(IComparable dataValue);
        ITickLabelViewModel CreateDataContext(IComparable dataValue);
        ITickLabelViewModel UpdateDataContext(ITickLabelViewModel labelDataContext, IComparable dataValue);
    }

    public class NumericTickLabelViewModel : ITickLabelViewModel
    {
        public string Text { get; set; }
    }

    /// <summary>The control that shows one tick label.</summary>
    public class DefaultTickLabel : ContentControl
    {
    }

    public class NumericLabelProvider : ILabelProvider
    {
        public virtual string FormatLabel(IComparable dataValue)
        {
            // TextFormatting on the axis is ignored here; the value is converted to double and
            // formatted with the current culture, whereas the library applies the axis format
            // string.
            return Convert.ToDouble(dataValue).ToString();
        }

        public virtual ITickLabelViewModel CreateDataContext(IComparable dataValue)
        {
            return new NumericTickLabelViewModel { Text = FormatLabel(dataValue) };
        }

        public virtual ITickLabelViewModel UpdateDataContext(ITickLabelViewModel labelDataContext, IComparable dataValue)
        {
            labelDataContext.Text = FormatLabel(dataValue);
            return labelDataContext;
        }
    }
}

namespace SciChart.Charting.Numerics.TickProviders
{
    public interface ITickProvider
    {
        void Init(IAxisCore axis);
        IList<double> GetMajorTicks(IAxisParams axis);
        IList<double> GetMinorTicks(IAxisParams axis);
    }

    public class NumericTickProvider : ITickProvider
    {
        public void Init(IAxisCore axis)
        {
        }

        public virtual IList<double> GetMajorTicks(IAxisParams axis)
        {
            // No ticks are produced here, so no grid lines or labels follow, while the library
            // derives ticks from the axis visible range.
            return new double[0];
        }

        public virtual IList<double> GetMinorTicks(IAxisParams axis)
        {
            return new double[0];
        }
    }
}

namespace SciChart.Charting.Visuals.PointMarkers
{
    public class EllipsePointMarker : FrameworkElement
    {
        public Color Fill { get; set; }
        public Color Stroke { get; set; }
        public double StrokeThickness { get; set; }
    }
}

namespace SciChart.Charting.Visuals.RenderableSeries
{
    public interface IRenderableSeries
    {
        IDataSeries DataSeries { get; set; }
        string YAxisId { get; set; }
        bool IsVisible { get; set; }
        bool IsSelected { get; set; }
    }

    public interface IRenderPassData
    {
        bool IsVerticalChart { get; }
        ICoordinateCalculator<double> XCoordinateCalculator { get; }
        ICoordinateCalculator<double> YCoordinateCalculator { get; }
        IPointSeries PointSeries { get; }
    }

    public interface ISeriesDrawingHelper
    {
        void DrawLine(Point pt1, Point pt2, IPen2D pen);
        void DrawBox(Point pt1, Point pt2, IBrush2D brush, IPen2D pen, double cornerRadius);
    }

    public static class SeriesDrawingHelpersFactory
    {
        public static ISeriesDrawingHelper GetSeriesDrawingHelper(IRenderContext2D renderContext, IRenderPassData renderPassData)
        {
            // Any custom drawing that asks for a helper throws here, while the library returns a
            // helper that draws on the given render context.
            throw new NotSupportedException("The SciChart stand-in does not draw series.");
        }
    }

    public abstract class BaseRenderableSeries : FrameworkElement, IRenderableSeries
    {
        public static readonly DependencyProperty DataSeriesProperty =
            DependencyProperty.Register("DataSeries", typeof(IDataSeries), typeof(BaseRenderableSeries), new PropertyMetadata(null));
        public static readonly new DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(BaseRenderableSeries), new PropertyMetadata(true));

        public IDataSeries DataSeries
        {
            get { return (IDataSeries)GetValue(DataSeriesProperty); }
            set { SetValue(DataSeriesProperty, value); }
        }

        public new bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        public string YAxisId { get; set; }
        public bool IsSelected { get; set; }
        public Color Stroke { get; set; }
        public int StrokeThickness { get; set; }
        public bool AntiAliasing { get; set; }
        public EllipsePointMarker PointMarker { get; set; }
        public ControlTemplate RolloverMarkerTemplate { get; set; }
        public double DataPointWidth { get; set; }
        public IRenderPassData CurrentRenderPassData { get; protected set; }

        /// <summary>
        /// The stub surface never calls this, so overrides run only if other code calls them.
        /// </summary>
        protected virtual void InternalDraw(IRenderContext2D renderContext, IRenderPassData renderPassData)
        {
        }

        protected void AssertDataPointType<TPoint>(string dataSeriesTypeName)
        {
        }

        protected int GetDatapointWidth(ICoordinateCalculator<double> xCoordinateCalculator, IPointSeries pointSeries, double widthFraction)
        {
            // Always 1 here; the library derives the width from the spacing of the points' X
            // coordinates and the given fraction.
            return 1;
        }

        protected Point TransformPoint(Point point, bool isVerticalChart)
        {
            return isVerticalChart ? new Point(point.Y, point.X) : point;
        }
    }

    public class FastLineRenderableSeries : BaseRenderableSeries
    {
        public bool IsDigitalLine { get; set; }
    }

    public class XyScatterRenderableSeries : BaseRenderableSeries
    {
    }

    public class FastBoxPlotRenderableSeries : BaseRenderableSeries
    {
        public Brush Fill { get; set; }
    }
}

namespace SciChart.Charting.Visuals.Annotations
{
    public enum LabelPlacement { Top }

    public struct AnnotationCoordinates
    {
        public double X1Coord;
        public double Y1Coord;
        public double X2Coord;
        public double Y2Coord;
    }

    public interface IAnnotation
    {
        object DataContext { get; set; }
        string YAxisId { get; set; }
        IComparable X1 { get; set; }
        IComparable X2 { get; set; }
        IComparable Y1 { get; set; }
        IComparable Y2 { get; set; }
    }

    public class AnnotationCollection : ObservableCollection<IAnnotation>
    {
    }

    public abstract class AnnotationBase : ContentControl, IAnnotation
    {
        public string YAxisId { get; set; }
        public IComparable X1 { get; set; }
        public IComparable X2 { get; set; }
        public IComparable Y1 { get; set; }
        public IComparable Y2 { get; set; }

        /// <summary>The canvas the annotation is placed on; an empty one until a surface hosts it.</summary>
        public FrameworkElement ModifierSurface { get; set; } = new Canvas();

        public event EventHandler DragStarted;
        public event EventHandler DragEnded;

        /// <summary>
        /// Never called by this stub, so overrides that position content are not run.
        /// </summary>
        protected virtual void PlaceAnnotation(AnnotationCoordinates coordinates)
        {
        }
    }

    public class AnnotationLabel : Control
    {
        public LabelPlacement LabelPlacement { get; set; }
    }

    public class BoxAnnotation : AnnotationBase
    {
    }

    public class CustomAnnotation : AnnotationBase
    {
    }

    public class VerticalLineAnnotation : AnnotationBase
    {
        public VerticalLineAnnotation()
        {
            AnnotationLabels = new ObservableCollection<AnnotationLabel>();
        }

        public bool ShowLabel { get; set; }
        public ObservableCollection<AnnotationLabel> AnnotationLabels { get; private set; }
    }
}

namespace SciChart.Charting.ChartModifiers
{
    public enum ExecuteOn { MouseRightButton, MouseDoubleClick }

    public enum SourceMode { SelectedSeries }

    public enum ShowTooltipOptions { MouseOver }

    public interface IChartModifier
    {
        bool IsEnabled { get; }
    }

    public interface IChartModifierBase : IChartModifier
    {
        object DataContext { get; set; }
    }

    public abstract class ChartModifierBase : FrameworkElement, IChartModifierBase
    {
        public bool ReceiveHandledEvents { get; set; }
        public ExecuteOn ExecuteOn { get; set; }
        public SciChartSurface ParentSurface { get; set; }

        public IAxis XAxis
        {
            // Null unless ParentSurface was set by hand, since the stub surface does not assign
            // ParentSurface when a modifier is attached, as the library does.
            get { return ParentSurface == null ? null : ParentSurface.XAxis; }
        }

        /// <summary>
        /// The stub surface routes no mouse input to modifiers, so these handlers run only when
        /// called directly.
        /// </summary>
        public virtual void OnModifierMouseDown(Core.Utility.Mouse.ModifierMouseArgs e)
        {
        }

        public virtual void OnModifierMouseUp(Core.Utility.Mouse.ModifierMouseArgs e)
        {
        }

        public virtual void OnModifierMouseMove(Core.Utility.Mouse.ModifierMouseArgs e)
        {
        }
    }

    public class ModifierGroup : ChartModifierBase
    {
        public ModifierGroup()
        {
            ChildModifiers = new ObservableCollection<IChartModifier>();
        }

        public ObservableCollection<IChartModifier> ChildModifiers { get; set; }
    }

    public class RubberBandXyZoomModifier : ChartModifierBase
    {
        public bool IsXAxisOnly { get; set; }
        public bool ZoomExtentsY { get; set; }
    }

    public class XAxisDragModifier : ChartModifierBase
    {
    }

    public class YAxisDragModifier : ChartModifierBase
    {
        public AxisDragModes DragMode { get; set; }
        public string AxisId { get; set; }
    }

    public class ZoomPanModifier : ChartModifierBase
    {
        public ClipMode ClipModeX { get; set; }
        public XyDirection XyDirection { get; set; }
        public bool ZoomExtentsY { get; set; }
    }

    public class ZoomExtentsModifier : ChartModifierBase
    {
        public XyDirection XyDirection { get; set; }

        /// <summary>
        /// Never called here, since no double-click reaches the modifier.
        /// </summary>
        protected virtual void PerformZoom()
        {
        }
    }

    public class MouseWheelZoomModifier : ChartModifierBase
    {
        public XyDirection XyDirection { get; set; }
    }

    public class CursorModifier : ChartModifierBase
    {
        public bool ShowTooltip { get; set; }
        public bool ShowAxisLabels { get; set; }
    }

    public abstract class InspectSeriesModifierBase : ChartModifierBase
    {
        public static readonly DependencyProperty SeriesDataProperty =
            DependencyProperty.Register("SeriesData", typeof(Model.ChartData.ChartDataObject), typeof(InspectSeriesModifierBase), new PropertyMetadata(null));

        public SourceMode SourceMode { get; set; }
        public bool ShowAxisLabels { get; set; }

        protected virtual bool IsEnabledAt(Point point)
        {
            return true;
        }
    }

    public class RolloverModifier : InspectSeriesModifierBase
    {
        public static readonly DependencyProperty TooltipContainerStyleProperty =
            DependencyProperty.RegisterAttached("TooltipContainerStyle", typeof(Style), typeof(RolloverModifier), new PropertyMetadata(null));
        public static readonly DependencyProperty TooltipTemplateProperty =
            DependencyProperty.RegisterAttached("TooltipTemplate", typeof(DataTemplate), typeof(RolloverModifier), new PropertyMetadata(null));

        public ShowTooltipOptions ShowTooltipOn { get; set; }
        public bool DrawVerticalLine { get; set; }
    }
}

namespace SciChart.Core.Utility.Mouse
{
    public class ModifierMouseArgs : EventArgs
    {
        public bool IsMaster { get; set; }
    }

    public static class MouseManager
    {
        public static readonly DependencyProperty MouseEventGroupProperty =
            DependencyProperty.RegisterAttached("MouseEventGroup", typeof(string), typeof(MouseManager), new PropertyMetadata(null));

        public static void SetMouseEventGroup(DependencyObject element, string groupName)
        {
            // The group name is only stored; the stub links no surfaces, while the library shares
            // mouse events among surfaces in the same group.
            element.SetValue(MouseEventGroupProperty, groupName);
        }
    }
}
