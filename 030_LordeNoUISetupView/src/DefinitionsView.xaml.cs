using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for DefinitionsView.xaml
    /// </summary>
    public partial class DefinitionsView : UserControl
    {
        public DefinitionsView()
        {
            // Loads the XAML markup. Named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
