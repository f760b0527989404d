/*
 * Code-behind for a user control that only loads its XAML-defined content and adds no logic.
 */
using LordeNo.Contracts;
using System.Windows.Controls;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Interaction logic for DataExportControl.xaml
    /// </summary>
    public partial class DataExportControl : UserControl
    {
        public DataExportControl()
        {
            InitializeComponent();
        }
    }
}
