/*
 * V25 settings over TCP, adding the host and port configuration.
 */
using System.IO.Ports;

namespace LordeNo.Contracts.DataProvider
{
    public interface IV25TcpSettings : ConnectionSettings.IConnectionSettings
    {
        IFluxusTcpConfig TcpConfig { get; }
    }
}
