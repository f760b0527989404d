namespace LordeNo.UI.Report
{
    /// <summary>
    /// The report tab: the previews of the report sheets, the content settings and the commands
    /// to generate or reset the report.
    /// </summary>
    public partial class ReportView : System.Windows.Controls.UserControl
    {
        public ReportView()
        {
            InitializeComponent();
        }
    }
}
