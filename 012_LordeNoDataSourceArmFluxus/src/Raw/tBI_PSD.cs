/*
 * Unpadded record of a bit set, a usage enum, absolute and relative float thresholds and 19
 * reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_PSD
	{
		internal uint InfoOptBits;
		
		internal tEnumUsage Usage;
		
		internal float ThresholdAbs;
		
		internal float ThresholdRel;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 19)]
		internal byte[] Reserved;
	}
}
