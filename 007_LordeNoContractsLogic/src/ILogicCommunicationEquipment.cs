/*
 * Reports the device's communication hardware: the fieldbus module type with its version and
 * revision, whether inputs via fieldbus are supported, and whether Ethernet, USB host, USB device,
 * serial and debug ports are fitted.
 */
namespace LordeNo.Contracts.Logic
{
    using DataSource;

    public interface ILogicCommunicationEquipment : IEditState
    {
        ITransmitterValue<EFieldbusType> FieldbusModule { get; }
        ITransmitterValue<string> FieldbusVersion { get; }
        ITransmitterValue<string> FieldbusRevision { get; }
        ITransmitterValue<bool> IsInputsViaFieldbusSupported { get; }
        ITransmitterValue<bool> IsEthernetEquipped { get; }
        ITransmitterValue<bool> IsUsbHostEquipped { get; }
        ITransmitterValue<bool> IsUsbDeviceEquipped { get; }
        ITransmitterValue<bool> IsSerialPortEquipped { get; }
        ITransmitterValue<bool> IsDebugPortEquipped { get; }
    }
}
