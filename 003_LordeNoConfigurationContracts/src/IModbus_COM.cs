/*
 * One Modbus serial setup: slave id and scan rate, plus sections for the serial port, timing,
 * column mapping and auto-read.
 */
namespace LordeNo.Configuration.Contracts
{
    public interface IModbus_COM
    {
        int SlaveID { get; set; }
        int ScanRateMilliseconds { get; set; }
        ICOMConfig COMConfig { get; }
        IModbusTimingConfig ModbusTiming { get; }
        IModbusColumnsConfig ModbusColumns { get; }
        IAutoReadSettings AutoReadSettings { get; }
        void Initialize(IModbus_COM master);
    }
}
