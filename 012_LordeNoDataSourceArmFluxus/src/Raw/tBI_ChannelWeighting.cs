/*
 * Packed channel weighting record made of a usage switch, a float factor and eight reserved bytes,
 * in that order.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_ChannelWeighting {
		internal tEnumUsage Usage;
		internal float Factor;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(8))]
		internal byte[] Reserved;
	}
}
