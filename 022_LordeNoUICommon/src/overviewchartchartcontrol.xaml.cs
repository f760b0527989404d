/*
 * A chart user control whose code-behind only adds a bindable SeriesNameFontSize. It is a double
 * that defaults to 12.0 and has no change callback, so it takes effect only through bindings that
 * read it.
 */
using System.Windows;
using System.Windows.Controls;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Interaktionslogik für OverViewChartChartControl.xaml
    /// </summary>
    public partial class OverViewChartChartControl : UserControl
    {
        public static readonly DependencyProperty SeriesNameFontSizeProperty = DependencyProperty.Register(
            "SeriesNameFontSize", typeof(double), typeof(OverViewChartChartControl), new PropertyMetadata(12.0));

        public double SeriesNameFontSize
        {
            get { return (double)GetValue(SeriesNameFontSizeProperty); }
            set { SetValue(SeriesNameFontSizeProperty, value); }
        }

        public OverViewChartChartControl()
        {
            InitializeComponent();
        }
    }
}
