/*
 * WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace LordeNo.UI.TrendView {
    
    
    /// <summary>
    /// TrendView
    /// </summary>
    public partial class TrendView : UserControl {
        
        public TrendView() {
            // Builds the child elements declared in the XAML; without it the control renders
            // empty.
            InitializeComponent();
        }
    }
}
