/*
 * Packed 32-byte record of two 16-byte raw byte arrays, with SerialNumber at offset 0 and
 * FirmwareVersion at offset 16.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
	internal struct tBI_BusModuleInfo {
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(16))]
		internal byte[] SerialNumber;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(16))]
		internal byte[] FirmwareVersion;
	}
}
