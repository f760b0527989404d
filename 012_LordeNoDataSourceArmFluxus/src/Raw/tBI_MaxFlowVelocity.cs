/*
 * Unpadded record of a bit set, a usage enum, two floats for the positive and negative values and
 * 3 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_MaxFlowVelocity
	{
		internal uint InfoOptBits;
		
		internal tEnumUsage Usage;
		
		internal float Positive;
		
		internal float Negative;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 3)]
		internal byte[] Reserved;
	}
}
