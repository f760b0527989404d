using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for ProcessOutputsView.xaml
    /// </summary>
    public partial class ProcessOutputsView : UserControl
    {
        public ProcessOutputsView()
        {
            // InitializeComponent loads the paired XAML; without it the control stays empty.
            this.InitializeComponent();
        }
    }
}
