/*
 * Packed flow cut-off setting: option bits, a usage switch, separate positive and negative float
 * thresholds, and three reserved bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_CutOffFlow {
		internal uint InfoOptBits;
		internal tEnumUsage Usage;
		internal float Positive;
		internal float Negative;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(3))]
		internal byte[] Reserved;
	}
}
