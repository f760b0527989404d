/*
 * Code-behind for a user control whose content is defined in XAML.
 */
using System.Windows.Controls;

namespace LordeNo.UI.Logicanalyser
{
	public partial class LogicanalyserView : UserControl
	{
        public LogicanalyserView()
        {
            InitializeComponent();
        }
    }
}
