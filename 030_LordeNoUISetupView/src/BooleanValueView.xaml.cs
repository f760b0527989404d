using System.Windows.Controls;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Interaction logic for BooleanValueView.xaml
    /// </summary>
    public partial class BooleanValueView : UserControl
    {
        public BooleanValueView()
        {
            // Loads the XAML markup. Named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
