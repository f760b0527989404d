/*
 * A user control whose code-behind only loads its markup in the constructor.
 */
using System.Windows.Controls;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Interaktionslogik für OverViewChartControl.xaml
    /// </summary>
    public partial class OverViewChartControl : UserControl
    {
        public OverViewChartControl()
        {
            InitializeComponent();
        }
    }
}
