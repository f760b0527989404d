/*
 * Creates a new, empty DeviceData and hands it out through the public IDeviceData interface.
 */
using LordeNo.Contracts.DataSource;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataSource.Common
{
  public class DeviceDataFactory : IDeviceDataFactory
  {
    private static readonly Source s_Log =
      new Source("DataSource.Common.DeviceDataFactory");

    public IDeviceData Create()
    {
      return new DeviceData();
    }
  }
}
