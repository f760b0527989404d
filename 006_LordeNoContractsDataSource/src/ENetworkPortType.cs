/*
 * Whether the network port is 50001, value 0, or a special port.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ENetworkPortType
  {
    Port50001 = 0,
    SpecialPort = 1
  }
}
