namespace LordeNo.Contracts.DataSource
{
  /// <summary>
  /// What kind of change a device data notification reports.
  /// </summary>
  public enum EDeviceDataChangeAction
  {
    ChangedCurrentSetup = 0,
    ReplacedCurrentSetup = 1,
    ReplacedFactorySetup = 2,
    ReplacedSignalSnaps = 3,
    AddedDataSets = 4,
    RemovedDataSet = 5,
    RemovedDataSetPoints = 6,
    MonitoredDataSet = 7,
    // Points or series added to a data set.
    AddedDataSetPoints = 8,
  }
}
