using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for OtherFluidsView.xaml
    /// </summary>
    public partial class OtherFluidsView : UserControl
    {
        public OtherFluidsView()
        {
            // Loads the XAML markup. Named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
