/*
 * Packed DSP information: a DSPType_t, one reserved byte that holds FirmwareVersion at its native
 * offset, the uint firmware version and a 16-byte serial number.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System;
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DSPInfo {
		internal DSPType_t Type;
		internal byte Reserved;
		internal uint FirmwareVersion;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(16))]
		internal byte[] SerialNumber;
	}
}
