using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for GlobalUnitsView.xaml
    /// </summary>
    public partial class GlobalUnitsView : UserControl
    {
        public GlobalUnitsView()
        {
            // Loads the XAML markup. Named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
