/*
 * Modbus settings over a serial port: slave ID, scan interval, port parameters, timing and
 * logger-column mapping. These mirror IModbusTcpSettings apart from the link.
 */
using LordeNo.Contracts.DataProvider.ConnectionSettings;

namespace LordeNo.Contracts.DataProvider
{
    public interface IModbusComSettings : IConnectionSettings
    {
        int SlaveID { get; }
        int ScanRateMilliseconds { get; }
        IFluxusComConfig ComConfig { get; }
        IFluxusModbusTimingConfig ModbusTiming { get; }
        IFluxusModbusColumnsConfig ModbusColumns { get; }
    }
}
