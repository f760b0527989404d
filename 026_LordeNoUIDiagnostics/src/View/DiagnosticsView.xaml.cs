/*
 * Code-behind of the main diagnostics view; it only loads the layout defined in XAML.
 */
namespace LordeNo.UI.Diagnostics
{
    #region USING DIRECTIVES

    using System.Windows.Controls;

    #endregion // USING DIRECTIVES

    /// <summary>
    /// Interaction logic for DiagnosticsView.xaml
    /// </summary>
    public partial class DiagnosticsView : UserControl
    {
        public DiagnosticsView()
        {
            InitializeComponent();
        }
    }
}
