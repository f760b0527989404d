/*
 * Head of an embedded-files blob. After the header come an isUTF8Coding byte at +0, a signed
 * CountOfFiles at +1 and 27 reserved bytes, 32 bytes in all.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_EmbedFilesFile {
		internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
		internal byte isUTF8Coding;
		internal int CountOfFiles;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(27))]
		internal byte[] ReservedHeader;
	}
}
