/*
 * Names describing one USB device listed by IUSBDeviceProvider.
 */
namespace LordeNo.Contracts.DataProvider
{
    public interface IUSBDevice
    {
        string DeviceName { get; }
        string ProductName { get; }
    }
}
