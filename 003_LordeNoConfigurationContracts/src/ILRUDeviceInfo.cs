/*
 * Device identity for a recently used entry, held as a single serial number.
 */
namespace LordeNo.Configuration.Contracts
{
    public interface ILRUDeviceInfo
    {
        string SerialNumber { get; set; }
        void Initialize(ILRUDeviceInfo master);
    }
}
