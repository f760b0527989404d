using System.Windows.Controls;

namespace LordeNo.UI.SignalView
{
    /// <summary>
    /// The signal tab: snap list, parameters, display flags and the chart of the selected snap.
    /// </summary>
    public partial class SignalView : UserControl
    {
        public SignalView()
        {
            InitializeComponent();
        }
    }
}
