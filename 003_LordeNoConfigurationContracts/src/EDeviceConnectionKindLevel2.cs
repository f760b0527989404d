/*
 * The six transport options for the second-level device choice, from COM to Modbus_TCP.
 */
namespace LordeNo.Configuration.Contracts
{
	public enum EDeviceConnectionKindLevel2
	{
		COM,
		Bluetooth,
		TCP,
		USB,
		Modbus_RTU,
		Modbus_TCP
	}
}
