using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for TemperatureInputsView.xaml
    /// </summary>
    public partial class TemperatureInputsView : UserControl
    {
        public TemperatureInputsView()
        {
            // InitializeComponent loads the paired XAML; without it the control stays empty.
            this.InitializeComponent();
        }
    }
}
