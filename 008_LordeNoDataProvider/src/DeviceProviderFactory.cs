/*
 * Implements the provider factory by returning a new ArmFluxusUSBDeviceProvider on each call, with
 * no shared state.
 */
using LordeNo.DataProvider.ArmFluxus;
using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider
{
    public class DeviceProviderFactory : IDeviceProviderFactory
    {
        public IUSBDeviceProvider CreateUSBFluxusDeviceProvider()
        {
            return new ArmFluxusUSBDeviceProvider();
        }
    }
}
