/*
 * Pairs a device serial-number record with one set of Modbus COM settings.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IModbus_COM_LRUEntry
    {
        ILRUDeviceInfo LRUDeviceInfo { get; }
        IModbus_COM Modbus_COM { get; }
        void Initialize(IModbus_COM_LRUEntry master);
	}
}
