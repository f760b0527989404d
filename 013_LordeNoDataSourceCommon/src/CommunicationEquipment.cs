/*
 * Presents a device record as a read-only view of its communication hardware: the fieldbus module
 * type, whether inputs via bus are supported, and which of Ethernet, serial debug, serial output,
 * USB device and USB host are present. The constructor reads each value once, so later changes to
 * the device do not show up here.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    internal class CommunicationEquipment : ModelBase, ICommunicationEquipment
    {
        public CommunicationEquipment(Device device, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            // A device without an interfaces block gets a new one attached, so the passed device
            // itself changes. This lets the five reads below avoid a null reference, and those
            // flags take whatever values a new block holds.
            if (device.CommInterfaces == null)
            {
                device.CommInterfaces = new DeviceCommInterfaces();
            }

            // The raw value goes through int, so EFieldbusType takes the same numeric value
            // whether or not that value is named in the enum.
            FieldbusModule = new ReadOnlyFluxusProperty<EFieldbusType>("FieldbusModule", (EFieldbusType)(int)device.FieldBus_enum);
            IsInputsViaBusSupported = new ReadOnlyFluxusProperty<bool>("IsInputsViaBusSupported", device.isInputsViaBusSupported);
            IsEthernetEquipped = new ReadOnlyFluxusProperty<bool>("IsEthernetEquipped", device.CommInterfaces.isEthernetPresent);
            IsSerialDebugEquipped = new ReadOnlyFluxusProperty<bool>("IsSerialDebugEquipped", device.CommInterfaces.isSerialDebugPresent);
            IsSerialOutputEquipped = new ReadOnlyFluxusProperty<bool>("IsSerialOutputEquipped", device.CommInterfaces.isSerialOutputPresent);
            IsUsbDeviceEquipped = new ReadOnlyFluxusProperty<bool>("IsUsbDeviceEquipped", device.CommInterfaces.isUSBDevicePresent);
            IsUsbHostEquipped = new ReadOnlyFluxusProperty<bool>("IsUsbHostEquipped", device.CommInterfaces.isUSBHostPresent);
        }

        public IReadOnlyFluxusProperty<EFieldbusType> FieldbusModule { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsInputsViaBusSupported { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsEthernetEquipped { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsSerialDebugEquipped { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsSerialOutputEquipped { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsUsbDeviceEquipped { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsUsbHostEquipped { get; private set; }
    }
}
