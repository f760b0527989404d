/*
 * WPF user control code-behind whose only work is building its XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;


using LordeNo.UI.Common;

namespace LordeNo.UI.MeasurementView
{
    /// <summary>
    /// 測量結果表示画面
    /// </summary>
    public partial class MeasurementView : System.Windows.Controls.UserControl
    {
        public MeasurementView()
        {
            // Creates the child elements defined in the markup.
            InitializeComponent();
        }
    }
}
