/*
 * Packed 100-byte totalizer snapshot: option bits, then positive and negative double totals for
 * volume, norm volume, mass and heat (64 bytes), then 32 reserved bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_CurrentTotalizers {
		internal uint InfoOptBits;
		internal double VolumePOS;
		internal double VolumeNEG;
		internal double NormVolPOS;
		internal double NormVolNEG;
		internal double MassPOS;
		internal double MassNEG;
		internal double HeatPOS;
		internal double HeatNEG;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(32))]
		internal byte[] Reserved;
	}
}
