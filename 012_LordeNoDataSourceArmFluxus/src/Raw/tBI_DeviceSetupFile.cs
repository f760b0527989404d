/*
 * Blob layout of a header, the device setup and 992 reserved bytes, packed without padding.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DeviceSetupFile {
		internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
		internal tBI_DeviceSetup Data;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(992))]
		internal byte[] Reserved;
	}
}
