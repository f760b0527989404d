using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for TotalizerSettingsView.xaml
    /// </summary>
    public partial class TotalizerSettingsView : UserControl
    {
        public TotalizerSettingsView()
        {
            // Loads the XAML markup. Named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
