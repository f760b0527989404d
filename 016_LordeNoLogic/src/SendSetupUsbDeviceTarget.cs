/*
 * Extends a named, typed send-setup target with the USB device it refers to, exposed read-only
 * after construction.
 */
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    public class SendSetupUsbDeviceTarget : SendSetupTarget, ISendSetupUsbDeviceTarget
    {
        public SendSetupUsbDeviceTarget(IUSBDevice device, string name, ESendSetupTargetType type)
            : base(name, type)
        {
            UsbDevice = device;
        }

        public IUSBDevice UsbDevice { get; private set; }
    }
}
