/*
 * Modbus settings over TCP with the same members as the serial variant, except that a host and
 * port replace the serial-port configuration.
 */
using LordeNo.Contracts.DataProvider.ConnectionSettings;

namespace LordeNo.Contracts.DataProvider
{
    public interface IModbusTcpSettings : IConnectionSettings
    {
        int SlaveID { get; }
        int ScanRateMilliseconds { get; }
        IFluxusTcpConfig TcpConfig { get; }
        IFluxusModbusTimingConfig ModbusTiming { get; }
        IFluxusModbusColumnsConfig ModbusColumns { get; }
    }
}
