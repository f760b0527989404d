using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for DisplayAndEditsView.xaml
    /// </summary>
    public partial class DisplayAndEditsView : UserControl
    {
        public DisplayAndEditsView()
        {
            // Loads the XAML markup. Named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
