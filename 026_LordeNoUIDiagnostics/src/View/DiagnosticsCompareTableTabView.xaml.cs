/*
 * Code-behind of the diagnostics compare table tab view; it only loads the layout defined in XAML.
 */
namespace LordeNo.UI.Diagnostics
{
    #region USING DIRECTIVES

    using System.Windows.Controls;

    #endregion // USING DIRECTIVES

    /// <summary>
    /// Interaction logic for DiagnosticsCompareTableTabView.xaml
    /// </summary>
    public partial class DiagnosticsCompareTableTabView : UserControl
    {
        public DiagnosticsCompareTableTabView()
        {
            InitializeComponent();
        }
    }
}
