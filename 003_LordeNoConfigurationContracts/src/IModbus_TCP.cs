/*
 * One Modbus TCP setup: slave id and scan rate, plus sections for TCP, timing, column mapping and
 * auto-read.
 */
namespace LordeNo.Configuration.Contracts
{
    public interface IModbus_TCP
    {
        int SlaveID { get; set; }
        int ScanRateMilliseconds { get; set; }
        ITCPConfig TCPConfig { get; }
        IModbusTimingConfig ModbusTiming { get; }
        IModbusColumnsConfig ModbusColumns { get; }
        IAutoReadSettings AutoReadSettings { get; }
        void Initialize(IModbus_TCP master);
    }
}
