/*
 * Blob layout of a header, the device description and 264 reserved bytes, packed without padding.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DeviceDescriptionFile {
		internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
		internal tBI_DeviceDescription Data;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(264))]
		internal byte[] Reserved;
	}
}
