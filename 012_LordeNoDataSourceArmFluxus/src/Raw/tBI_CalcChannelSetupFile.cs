/*
 * Blob layout that puts a tBI_ArmFlxBlobHeader first, then the calc-channel setup, then 520
 * reserved bytes, with no padding between them.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_CalcChannelSetupFile {
		internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
		internal tBI_CalcChannelSetup Data;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(520))]
		internal byte[] Reserved;
	}
}
