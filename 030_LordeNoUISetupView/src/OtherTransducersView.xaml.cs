using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for OtherTransducersView.xaml
    /// </summary>
    public partial class OtherTransducersView : UserControl
    {
        public OtherTransducersView()
        {
            // Loads the XAML markup. Named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
