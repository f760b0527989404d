/*
 * Packed 516-byte record: a uint of option bits followed by 512 raw ConfigProm bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_ConfigProm {
		internal uint InfoOptBits;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(512))]
		internal byte[] ConfigProm;
	}
}
