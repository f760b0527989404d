/*
 * Packed DSP user thresholds: option bits, a usage switch, an inline tDSPThresholdsBI block and
 * seven trailing reserved bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DSPUserThresholds {
		internal uint InfoOptBits;
		internal tEnumUsage Usage;
		internal tDSPThresholdsBI Thresholds;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(7))]
		internal byte[] Reserved;
	}
}
