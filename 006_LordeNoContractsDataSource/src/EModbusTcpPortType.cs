/*
 * Whether Modbus TCP uses port 502, value 0, or a special port.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EModbusTcpPortType
  {
    Port502 = 0,
    SpecialPort = 1
  }
}
