/*
 * Load outcome codes: Success is zero, and every other outcome is negative, partial successes
 * included.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ELoadDeviceDataResult
  {
    Success = 0,
    UnknownFailure = -1,
    SuccessButSnapsCorrupt = -2,
    SuccessButSomeSeriesCorrupt = -3,
  }
}
