/*
 * Fieldbus and module kinds; members up to SdCard carry explicit values.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EFieldbusType
  {
    NotAvailable = 0,
    Rs485 = 1,
    ModbusRtu = 2,
    Bacnet = 3,
    Hart = 4,
    FF = 5,
    PA = 6,
    ModbusRtuVirt = 7,
    ModbusTcp = 8,
    MBus = 9,
    BacnetVirt = 10,
    BacnetIPVirt = 11,
    SdCard = 12,
    /// <summary>
    /// From here values are implicit and continue from 12: Unknown is 13, DigitalOutputs 14, and
    /// MQTT 25.
    /// </summary>
    Unknown,
    DigitalOutputs,
    End,
    Resistor,
    SensorPlug,
    SensorPlugNonReadable,
    Profibus,
    DeviceNet,
    AnalogOutput,
    Profinet,
    ProfinetAndProfibus,
    EtherNetIp,
    MQTT,
  }
}
