/*
 * Packed per-file entry: option bits, an Activated byte, kind and data-type enums, an 8-byte
 * DataID, three ushort length fields and a uint LenOrByteSize.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_EmbedFileItem {
		internal uint InfoOptBits;
		internal byte Activated;
		internal tEmbedFileKind EmbedFileKind;
		internal tEmbedFileDataType DataType;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(8))]
		internal byte[] DataID;
		internal ushort LenOfDescription;
		internal ushort LenOfOrgFilename;
		internal ushort LenOfReserved;
		internal uint LenOrByteSize;
	}
}
