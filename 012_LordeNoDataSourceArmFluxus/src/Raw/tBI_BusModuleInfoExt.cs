/*
 * Packed 17-byte native record. Pack = 1 places FirmwareVersion, Abilities, DeviceRevision and
 * Reserved at offsets 0, 4, 6 and 7, with no alignment padding.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_BusModuleInfoExt {
		internal uint FirmwareVersion;
		internal ushort Abilities;
		internal byte DeviceRevision;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(10))]
		internal byte[] Reserved;
	}
}
