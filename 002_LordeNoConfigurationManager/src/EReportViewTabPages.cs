namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Tab pages of the report view, as stored in ReportViewConfig.SelectedTab (same order as
    /// EReportTab).
    /// </summary>
    public enum EReportViewTabPages
    {
        TabSummary
    }
}
