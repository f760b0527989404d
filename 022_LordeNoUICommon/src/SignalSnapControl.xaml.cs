using System.Windows;
using System.Windows.Controls;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// The chart of one signal snap (up and down signal over time), as exported by ExportSignalControl.
    /// </summary>
    public partial class SignalSnapControl : UserControl
    {
        public static readonly DependencyProperty ExportSizesSnapProperty = DependencyProperty.Register("ExportSizesSnap",
            typeof(ChartExportSizesViewModel), typeof(SignalSnapControl), new PropertyMetadata(null));

        public SignalSnapControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The sizes used when the chart is exported as an image.
        /// </summary>
        public ChartExportSizesViewModel ExportSizesSnap
        {
            get { return (ChartExportSizesViewModel)GetValue(ExportSizesSnapProperty); }
            set { SetValue(ExportSizesSnapProperty, value); }
        }
    }
}
