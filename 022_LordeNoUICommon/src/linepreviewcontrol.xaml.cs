/*
 * A small preview of a chart line style, made of a stroke and a marker. Thickness, line colour,
 * symbol, marker size and marker colour are set through dependency properties. Each property's
 * static change callback pushes the new value straight into the named child elements stroke and
 * markerControl. Callbacks run only on a change, so the registered defaults are never pushed, and
 * until the first change the children show what their markup defines.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using LordeNo.Configuration.Contracts;



namespace LordeNo.UI.Common
{
    /// <summary>
    /// Interaction logic for LinePreviewControl.xaml
    /// </summary>
    public partial class LinePreviewControl : UserControl
    {
        #region DependencyProperties


        /// <summary>
        /// The default thickness is 1. The value is an int and is written to the stroke without
        /// conversion.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(int),
            typeof(LinePreviewControl), new UIPropertyMetadata(1, strokeThicknessChanged));
        public static readonly DependencyProperty LineColorProperty = DependencyProperty.Register("LineColor", typeof(Color),
           typeof(LinePreviewControl), new UIPropertyMetadata(Colors.Red, lineColorChanged));
        public static readonly DependencyProperty DiagrammSymbolProperty = DependencyProperty.Register("DiagrammSymbol", typeof(EDiagramSymbols),
         typeof(LinePreviewControl), new UIPropertyMetadata(EDiagramSymbols.None, diagrammSymbolChanged));
        /// <summary>
        /// The default size is 1.0. The callback applies it to both the width and the height of the
        /// marker.
        /// </summary>
        public static readonly DependencyProperty MarkerSizeProperty = DependencyProperty.Register("MarkerSize", typeof(double),
           typeof(LinePreviewControl), new UIPropertyMetadata(1.0d, markerSizeChanged));
        public static readonly DependencyProperty MarkerColorProperty = DependencyProperty.Register("MarkerColor", typeof(Color),
         typeof(LinePreviewControl), new UIPropertyMetadata(Colors.Black, markerColorChanged));


        public int StrokeThickness
        {
            get
            {
                return (int)GetValue(StrokeThicknessProperty);
            }
            set
            {
                SetValue(StrokeThicknessProperty, value);
            }
        }
        public Color LineColor
        {
            get
            {
                return (Color)GetValue(LineColorProperty);
            }
            set
            {
                SetValue(LineColorProperty, value);
            }
        }
        public EDiagramSymbols DiagrammSymbol
        {
            get
            {
                return (EDiagramSymbols)GetValue(DiagrammSymbolProperty);
            }
            set
            {
                SetValue(DiagrammSymbolProperty, value);
            }
        }
        public double MarkerSize
        {
            get
            {
                return (double)GetValue(MarkerSizeProperty);
            }
            set
            {
                SetValue(MarkerSizeProperty, value);
            }
        }
        public Color MarkerColor
        {
            get
            {
                return (Color)GetValue(MarkerColorProperty);
            }
            set
            {
                SetValue(MarkerColorProperty, value);
            }
        }



        /// <summary>
        /// Every callback first checks that the sender is this control and the new value has the
        /// expected type. Otherwise it returns silently, leaving the children unchanged.
        /// </summary>
        private static void strokeThicknessChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            if ((o == null) || !(o is LinePreviewControl))
            {
                return;
            }
            if ((args.NewValue == null) || !(args.NewValue is int))
            {
                return;
            }
            var linePreview = (LinePreviewControl)o;
            linePreview.stroke.StrokeThickness = (int)args.NewValue;
        }
        private static void lineColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            if ((o == null) || !(o is LinePreviewControl))
            {
                return;
            }
            if ((args.NewValue == null) || !(args.NewValue is Color))
            {
                return;
            }
            var linePreview = (LinePreviewControl)o;
            // A new SolidColorBrush is created on every colour change instead of altering the
            // current brush.
            linePreview.stroke.Stroke = new SolidColorBrush((Color)args.NewValue);
        }
        private static void diagrammSymbolChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            if ((o == null) || !(o is LinePreviewControl))
            {
                return;
            }
            if ((args.NewValue == null) || !(args.NewValue is EDiagramSymbols))
            {
                return;
            }
            var linePreview = (LinePreviewControl)o;
            // After the symbol switches, the current MarkerColor is copied to the marker again.
            // This keeps the marker in this control's colour even if MarkerColor itself has never
            // changed.
            linePreview.markerControl.DiagrammSymbol = (EDiagramSymbols)args.NewValue;
            linePreview.markerControl.MarkerColor = linePreview.MarkerColor;
        }
        private static void markerSizeChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            if ((o == null) || !(o is LinePreviewControl))
            {
                return;
            }
            if ((args.NewValue == null) || !(args.NewValue is double))
            {
                return;
            }
            var linePreview = (LinePreviewControl)o;
            // The marker stays square: a MarkerSize of 8 gives an 8 by 8 marker.
            double newSize = (double)args.NewValue;
            linePreview.markerControl.Width = newSize;
            linePreview.markerControl.Height = newSize;
        }
        private static void markerColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            if ((o == null) || !(o is LinePreviewControl))
            {
                return;
            }
            if ((args.NewValue == null) || !(args.NewValue is Color))
            {
                return;
            }
            var linePreview = (LinePreviewControl)o;
            // Only the marker changes colour here; the line colour comes from LineColor alone.
            linePreview.markerControl.MarkerColor = (Color)args.NewValue;
        }



        #endregion DependencyProperties




        public LinePreviewControl()
        {
            InitializeComponent();
        }
    }
}
