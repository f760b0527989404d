/*
 * Code-behind of the diagnostics compare trend tab view; it only loads the layout defined in XAML.
 */
namespace LordeNo.UI.Diagnostics
{
    #region USING DIRECTIVES

    using System.Windows.Controls;

    #endregion // USING DIRECTIVES

    /// <summary>
    /// Interaction logic for DiagnosticsCompareTrendTabView.xaml
    /// </summary>
    public partial class DiagnosticsCompareTrendTabView : UserControl
    {
        public DiagnosticsCompareTrendTabView()
        {
            InitializeComponent();
        }
    }
}
