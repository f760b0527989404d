/*
 * Bluetooth V25 settings reuse the serial-port configuration type for their link.
 */
namespace LordeNo.Contracts.DataProvider.ConnectionSettings
{
    public interface IV25BluetoothSettings : IConnectionSettings
    {
        IFluxusComConfig ComConfig { get; }
    }
}
