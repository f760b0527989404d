/*
 * One named serial interface whose baud rate, data bits, stop bits and parity are each transmitter
 * values typed by their own enum.
 */
namespace LordeNo.Contracts.Logic
{
    using System;
    using DataSource;

    public interface ILogicDeviceSerialInterface : IEditState
    {
        String Name { get; }
        ITransmitterValue<EBaudrate> Baudrate { get; }
        ITransmitterValue<EDataBits> DataBits { get; }
        ITransmitterValue<EStopBits> StopBits { get; }
        ITransmitterValue<EParity> Parity { get; }
    }

}
