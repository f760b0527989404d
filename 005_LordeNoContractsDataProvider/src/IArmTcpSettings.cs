/*
 * ARM connection settings over TCP, adding a host and port to the scan interval.
 */
using System.IO.Ports;
using LordeNo.Contracts.DataProvider.ConnectionSettings;

namespace LordeNo.Contracts.DataProvider
{
    public interface IArmTcpSettings : IArmConnectionSettings
    {
        IFluxusTcpConfig TcpConfig { get; }
    }
}
