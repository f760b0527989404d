/*
 * Device kinds known to the data source, with Unknown as zero.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EDeviceType
  {
    Unknown = 0,

    DeviceEvalBoard = 1,
    Device721 = 2,
    Device821 = 3,
    Device621 = 4,
    Device521 = 5,
    Device421 = 6
  }
}
