using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for DeviceSettingsTabView.xaml
    /// </summary>
    public partial class DeviceSettingsTabView : UserControl
    {
        public DeviceSettingsTabView()
        {
            // Loads the XAML markup. Named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
