/*
 * Serial-port parameters, using the System.IO.Ports stop-bit and parity types.
 */
using System.IO.Ports;

namespace LordeNo.Contracts.DataProvider
{
    public interface IFluxusComConfig
    {
        string Port { get; }
        int Baudrate { get; }
        StopBits StopBits { get; }
        Parity Parity { get; }
    }
}
