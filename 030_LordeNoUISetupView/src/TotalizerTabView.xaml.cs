/*
 * Code-behind for a WPF user control whose constructor only loads its XAML content.
 */
namespace LordeNo.UI.SetupView
{
    using System.Windows.Controls;

    public partial class TotalizerTabView : UserControl
    {
        public TotalizerTabView()
        {
            this.InitializeComponent();
        }
    }
}
