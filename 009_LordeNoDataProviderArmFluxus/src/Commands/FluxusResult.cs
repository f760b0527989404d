/*
 * Byte result codes of a device exchange, in two ranges: zero to eight, where zero is Success, and
 * 100 to 114, which hold the Tcp-, Dll- and Usb-named codes.
 */
namespace LordeNo.DataProvider.ArmFluxus.Commands {
	internal enum FluxusResult : byte {
		Success = 0,
		UnspecifiedError = 1,
		FormatError = 2,
		UnknownDeviceCommand = 3,
		InvalidParameters = 4,
		CannotDoThis = 5,
		InternalError = 6,
		ResourceLocked = 7,
		DeviceLocked = 8,
		UnknownCommand = 100,
		InvalidData = 101,
		InvalidDataSizeSend = 102,
		InvalidDataSizeReceive = 103,
		ErrorOnInitialPingPong = 104,
		CommandSharing = 105,
		TcpNoConnection = 106,
		TcpInvalidSend = 107,
		TcpTimeoutAnswer = 108,
		TcpWrongHeader = 109,
		TcpServerBusy = 110,
		TcpInvalidDataSize = 111,
		TcpInvalidReceive = 112,
		DllOutputBufferTooSmall = 113,
		UsbDeviceNotConnected = 114
	}
}
