/*
 * Pairs a device serial-number record with one set of Modbus TCP settings.
 */
namespace LordeNo.Configuration.Contracts
{
    public interface IModbus_TCP_LRUEntry
    {
        ILRUDeviceInfo LRUDeviceInfo { get; }
        IModbus_TCP Modbus_TCP { get; }
        void Initialize(IModbus_TCP_LRUEntry master);
    }
}
