/*
 * Logger file head made of the blob header, 32 reserved bytes, then EOINumber and EOIItemSize at
 * 32 and 36 bytes past the header.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_EOILoggerFile {
		internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(32))]
		internal byte[] Reserved;
		internal uint EOINumber;
		internal uint EOIItemSize;
	}
}
