/*
 * Factory producing the provider that lists USB devices and raises change events.
 */
namespace LordeNo.Contracts.DataProvider
{
    public interface IDeviceProviderFactory
    {
        IUSBDeviceProvider CreateUSBFluxusDeviceProvider();
    }
}
