/*
 * Holds a serial port's baud rate, data bits, stop bits and parity, each as a property that also
 * exposes its supported values.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface ISerialInterface
    {
        IFluxusPropertyWithSupportedValues<EBaudrate> Baudrate { get; }

        IFluxusPropertyWithSupportedValues<EDataBits> DataBits { get; }

        IFluxusPropertyWithSupportedValues<EStopBits> StopBits { get; }

        IFluxusPropertyWithSupportedValues<EParity> Parity { get; }
    }
}
