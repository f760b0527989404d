using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for DeviceDisplayTabView.xaml
    /// </summary>
    public partial class DeviceDisplayTabView : UserControl
    {
        public DeviceDisplayTabView()
        {
            // Loads the XAML markup. Named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
