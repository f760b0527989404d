/*
 * Code-behind of the diagnostics table tab view; it only loads the layout defined in XAML.
 */
namespace LordeNo.UI.Diagnostics
{
    #region USING DIRECTIVES

    using System.Windows.Controls;

    #endregion // USING DIRECTIVES

    /// <summary>
    /// Interaction logic for DiagnosticsTableTabView.xaml
    /// </summary>
    public partial class DiagnosticsTableTabView : UserControl
    {
        public DiagnosticsTableTabView()
        {
            InitializeComponent();
        }
    }
}
