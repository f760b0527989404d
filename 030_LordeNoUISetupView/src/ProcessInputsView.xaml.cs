using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for ProcessInputsView.xaml
    /// </summary>
    public partial class ProcessInputsView : UserControl
    {
        public ProcessInputsView()
        {
            // InitializeComponent loads the paired XAML; without it the control stays empty.
            this.InitializeComponent();
        }
    }
}
