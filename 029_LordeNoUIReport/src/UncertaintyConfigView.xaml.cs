/*
 * Declares a WPF user control whose constructor only loads the layout defined in its XAML markup.
 */
namespace LordeNo.UI.Report {
    
    
    /// <summary>
    /// UncertaintyConfigView
    /// </summary>
    public partial class UncertaintyConfigView : System.Windows.Controls.UserControl {
        
        public UncertaintyConfigView() {
            InitializeComponent();
        }
    }
}
