using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for OtherMaterialsView.xaml
    /// </summary>
    public partial class OtherMaterialsView : UserControl
    {
        public OtherMaterialsView()
        {
            // Loads the XAML markup. Named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
