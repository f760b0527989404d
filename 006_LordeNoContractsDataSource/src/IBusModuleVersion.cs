/*
 * Version data of a bus module: version, release and device revision.
 */
namespace LordeNo.Contracts.DataSource
{
  using System;

  public interface IBusModuleVersion
  {
    Version Version { get; }

    uint Release { get; }

    uint DeviceRevision { get; }
  }
}
