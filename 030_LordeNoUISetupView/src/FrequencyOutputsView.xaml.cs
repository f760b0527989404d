using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for FrequencyOutputsView.xaml
    /// </summary>
    public partial class FrequencyOutputsView : UserControl
    {
        public FrequencyOutputsView()
        {
            // InitializeComponent loads the paired XAML; without it the control stays empty.
            this.InitializeComponent();
        }
    }
}
