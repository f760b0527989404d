/*
 * Packed DSP window correction holding option bits, a usage switch, a float factor and seven
 * reserved bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DSPWindowCorr {
		internal uint InfoOptBits;
		internal tEnumUsage Usage;
		internal float Factor;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(7))]
		internal byte[] Reserved;
	}
}
