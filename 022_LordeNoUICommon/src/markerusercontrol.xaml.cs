/*
 * A user control that draws one chart marker symbol. Its markup holds one shape per symbol.
 * Setting DiagrammSymbol hides all of them and shows only the matching one. Setting MarkerColor
 * paints every shape with the same brush, filling solid shapes and stroking outlined ones. A
 * SizeChanged handler copies height into width and width into height to keep the marker square.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using LordeNo.Configuration.Contracts;


namespace LordeNo.UI.Common
{
    /// <summary>
    /// Interaction logic for MarkerUserControl.xaml
    /// </summary>
    public partial class MarkerUserControl : UserControl
    {
        /// <summary>
        /// Set by the SizeChanged handler before it writes Width and Height, because those writes
        /// cause further size changes.
        /// </summary>
        private bool m_sizeChangedInProgress = false;


        #region DependencyProperties



        /// <summary>
        /// The default is None. As with every callback here, the shapes are updated only when the
        /// value changes, not for the default.
        /// </summary>
        public static readonly DependencyProperty DiagrammSymbolProperty = DependencyProperty.Register("DiagrammSymbol", typeof(EDiagramSymbols),
          typeof(MarkerUserControl), new UIPropertyMetadata(EDiagramSymbols.None, diagrammSymbolChanged));

        /// <summary>
        /// The default is dark red and, like the symbol, it is applied only once the value changes.
        /// </summary>
        public static readonly DependencyProperty MarkerColorProperty = DependencyProperty.Register(
       "MarkerColor",
       typeof(Color),
       typeof(MarkerUserControl),

       new UIPropertyMetadata(Colors.DarkRed, markerColorChanged)
    );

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




        private static void diagrammSymbolChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            if ((o == null) || !(o is MarkerUserControl))
            {
                return;
            }
            if ((args.NewValue == null) || !(args.NewValue is EDiagramSymbols))
            {
                return;
            }
            var markerControl = (MarkerUserControl)o;
            markerControl.changeVisibilty((EDiagramSymbols)args.NewValue);
        }
        /// <summary>
        /// A null value is ignored. A Color value is wrapped in a new SolidColorBrush before it is
        /// painted onto the shapes.
        /// </summary>
        private static void markerColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            if ((o == null) || !(o is MarkerUserControl))
            {
                return;
            }
            if ((args.NewValue == null))
            {
                return;
            }
            var markerControl = (MarkerUserControl)o;
            if (args.NewValue is Brush)
            {
                markerControl.changeColor((Brush)args.NewValue);
            }
            else if (args.NewValue is Color)
            {
                markerControl.changeColor(new SolidColorBrush((Color)args.NewValue));
            }
        }



        #endregion DependencyProperties




        public MarkerUserControl()
        {
            InitializeComponent();

        }


        #region Methods

        private void changeVisibilty(EDiagramSymbols symbol)
        {
            // All shapes are hidden first, so switching symbols never leaves the previous one
            // visible.
            Square.Visibility = Visibility.Hidden;
            SquareUnfilled.Visibility = Visibility.Hidden;
            Circle.Visibility = Visibility.Hidden;
            CircleUnfilled.Visibility = Visibility.Hidden;
            Cross.Visibility = Visibility.Hidden;
            Plus.Visibility = Visibility.Hidden;
            Rhombi.Visibility = Visibility.Hidden;
            RhombiUnfilled.Visibility = Visibility.Hidden;
            TriangleBox.Visibility = Visibility.Hidden;
            TriangleBoxUnfilled.Visibility = Visibility.Hidden;

            switch (symbol)
            {
                case EDiagramSymbols.Square:
                    Square.Visibility = Visibility.Visible;
                    break;
                case EDiagramSymbols.SquareUnfilled:
                    SquareUnfilled.Visibility = Visibility.Visible;
                    break;
                case EDiagramSymbols.Circle:
                    Circle.Visibility = Visibility.Visible;
                    break;
                case EDiagramSymbols.CircleUnfilled:
                    CircleUnfilled.Visibility = Visibility.Visible;
                    break;
                case EDiagramSymbols.Cross:
                    Cross.Visibility = Visibility.Visible;
                    break;
                case EDiagramSymbols.Plus:
                    Plus.Visibility = Visibility.Visible;
                    break;
                case EDiagramSymbols.Rhombi:
                    Rhombi.Visibility = Visibility.Visible;
                    break;
                case EDiagramSymbols.RhombiUnfilled:
                    RhombiUnfilled.Visibility = Visibility.Visible;
                    break;
                case EDiagramSymbols.Triangle:
                    TriangleBox.Visibility = Visibility.Visible;
                    break;
                case EDiagramSymbols.TriangleUnfilled:
                    TriangleBoxUnfilled.Visibility = Visibility.Visible;
                    break;
                // None, and any value not listed above, leaves every shape hidden.
                default:
                    break;
            }


        }

        private void changeColor(Brush newColor)
        {
            // Filled shapes take the brush as Fill, and unfilled shapes take it as Stroke.
            Square.Fill = newColor;
            SquareUnfilled.Stroke = newColor;
            Circle.Fill = newColor;
            CircleUnfilled.Stroke = newColor;

            // Cross and plus are each built from two parts, and each part gets the brush as both
            // stroke and fill.
            cross1.Stroke = cross1.Fill = newColor;
            cross2.Stroke = cross2.Fill = newColor;
            plus1.Stroke = plus1.Fill = newColor;
            plus2.Stroke = plus2.Fill = newColor;

            Rhombi.Fill = newColor;
            RhombiUnfilled.Stroke = newColor;
            Triangle.Fill = newColor;
            TriangleUnfilled.Stroke = newColor;
        }



        #endregion Methods





        /// <summary>
        /// Each new dimension is copied into the other one. For example, when only the height
        /// changes to 12, Width is set to 12.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The flag is checked before anything is assigned, so size changes raised while it is
            // set are ignored.
            if (m_sizeChangedInProgress) return;
            m_sizeChangedInProgress = true;
            if (e.HeightChanged)
                this.Width = e.NewSize.Height;
            if (e.WidthChanged)
                this.Height = e.NewSize.Width;
        }
    }
}
