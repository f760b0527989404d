/*
 * Declares which report chart groups to refresh, from none through to all of them.
 */
namespace LordeNo.UI.Report
{
  public enum EReportUpdateCharts
  {
    None,
    Summary,
    Diagrams,
    CompareDiagnostics,
    All
  }
}
