/*
 * Groups the Modbus COM and Modbus TCP configurations as two get-only sections.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IModbusConfig
    {
        IModbus_COM_Config Modbus_COM_Config { get; }
        IModbus_TCP_Config Modbus_TCP_Config { get; }
        void Initialize(IModbusConfig master);
    }
}
