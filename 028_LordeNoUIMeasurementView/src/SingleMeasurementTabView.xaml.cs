/*
 * WPF user control code-behind for one measurement tab, with no logic beyond loading its
 * XAML-declared layout.
 */
using System.Windows;
using System.Windows.Controls;



using LordeNo.UI.Common;
using LordeNo.UI.Logicanalyser;
using LordeNo.UI.DataView;
using LordeNo.UI.TotalizerLog;

namespace LordeNo.UI.MeasurementView
{
    /// <summary>
    /// 個別測定結果表示画面
    /// </summary>
    public partial class SingleMeasurementTabView : System.Windows.Controls.UserControl
    {
        public SingleMeasurementTabView()
        {
            // Builds the element tree declared in the markup.
            InitializeComponent();
        }
    }
}
