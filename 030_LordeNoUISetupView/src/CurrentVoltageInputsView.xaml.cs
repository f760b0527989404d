/*
 * WPF user control code-behind that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for CurrentVoltageInputsView.xaml
    /// </summary>
    public partial class CurrentVoltageInputsView : UserControl
    {
        public CurrentVoltageInputsView()
        {
            // Without this call the XAML content and named elements are never created.
            this.InitializeComponent();
        }
    }
}
