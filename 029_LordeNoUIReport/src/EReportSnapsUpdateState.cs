/*
 * Declares three update states for the report signal snaps, from up to date to forced.
 */
namespace LordeNo.UI.Report
{
  public enum EReportSnapsUpdateState
  {
    UpToDate,
    Update,
    ForceUpdate
  }
}
