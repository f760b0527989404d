/*
 * Unpadded record of a bit set, usage and mode enums, a nested intervals struct and 15 reserved
 * bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_NoiseTrek
	{
		internal uint InfoOptBits;
		
		internal tEnumUsage Usage;
		
		internal tEnumNoiseTrekMode Mode;
		
		internal tNoiseTrekIntervalsBI Intervals;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 15)]
		internal byte[] Reserved;
	}
}
