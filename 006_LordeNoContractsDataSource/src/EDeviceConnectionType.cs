/*
 * Kinds of link to a device: USB, TCP, serial or Bluetooth.
 */
namespace LordeNo.Contracts.DataSource
{
  using LordeNo.Contracts.Common;

  public enum EDeviceConnectionType
  {
    USB = 0,
    TCP = 1,
    Serial = 2,
    Bluetooth  = 3
  }
}
