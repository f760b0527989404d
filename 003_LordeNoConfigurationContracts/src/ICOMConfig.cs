/*
 * Serial-port settings: port name and baud rate, plus the System.IO.Ports StopBits and Parity
 * types.
 */
using System.IO.Ports;

namespace LordeNo.Configuration.Contracts
{
	public interface ICOMConfig
    {
        string Port { get; set; }
        int Baudrate { get; set; }
        StopBits StopBits { get; set; }
        Parity Parity { get; set; }
        void Initialize(ICOMConfig master);
	}
}
