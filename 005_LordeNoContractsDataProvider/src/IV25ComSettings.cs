/*
 * V25 settings over a serial port, adding the port configuration.
 */
using LordeNo.Contracts.DataProvider.ConnectionSettings;

namespace LordeNo.Contracts.DataProvider
{
    public interface IV25ComSettings : IConnectionSettings
    {
        IFluxusComConfig ComConfig { get; }
    }
}
