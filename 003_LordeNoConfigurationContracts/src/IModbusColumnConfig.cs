/*
 * Maps one channel name to a logger column number for Modbus.
 */
namespace LordeNo.Configuration.Contracts
{
    public interface IModbusColumnConfig
    {
        string Channel { get; set; }
        uint LoggerCol { get; set; }
        void Initialize(IModbusColumnConfig master);
    }
}
