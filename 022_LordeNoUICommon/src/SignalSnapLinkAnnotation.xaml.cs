/*
 * Code-behind for a chart annotation that marks a signal snapshot; the constructor only loads the
 * XAML-defined look.
 */
using SciChart.Charting.Visuals.Axes;
using System.Windows;
using SciChart.Data.Model;

namespace LordeNo.UI.Common
{
  /// <summary>
  /// Interaction logic for SignalSnapLinkAnnotation.xaml
  /// </summary>
  public partial class SignalSnapLinkAnnotation
  {

    public SignalSnapLinkAnnotation()
    {
      InitializeComponent();
    }
  }
}
