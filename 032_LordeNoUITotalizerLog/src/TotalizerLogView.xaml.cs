using System.Windows.Controls;

namespace LordeNo.UI.TotalizerLog
{
    /// <summary>
    /// The totalizer tab: the totals table per total type and the chart of the flow quantity.
    /// </summary>
    public partial class TotalizerLogView : UserControl
    {
        public TotalizerLogView()
        {
            InitializeComponent();
        }
    }
}
