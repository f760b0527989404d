/*
 * A send-setup target bound to a USB device.
 */
using LordeNo.Contracts.DataProvider;

namespace LordeNo.Contracts.Logic
{
	public interface ISendSetupUsbDeviceTarget : ISendSetupTarget
	{
		IUSBDevice UsbDevice { get; }
	}
}
