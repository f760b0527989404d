/*
 * Blob layout of a header, the 516-byte tBI_ConfigProm and 60 reserved bytes, so 576 bytes follow
 * the header.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_ConfigPromFile {
		internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
		internal tBI_ConfigProm Data;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(60))]
		internal byte[] Reserved;
	}
}
