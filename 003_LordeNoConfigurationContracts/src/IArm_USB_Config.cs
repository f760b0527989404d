/*
 * ARM USB connection settings: scan rate in milliseconds, a device serial number and auto-read
 * behaviour.
 */
namespace LordeNo.Configuration.Contracts
{
    public interface IArm_USB_Config
    {
        int ScanRateMilliseconds { get; set; }
        string SerialNumber { get; set; }
        IAutoReadSettings AutoReadSettings { get; }
        void Initialize(IArm_USB_Config master);
    }
}
