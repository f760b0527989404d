/*
 * Unpadded record of two 32-bit integers, a usage enum and 7 reserved bytes, for native
 * marshaling.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_GainLimit
	{
		internal uint InfoOptBits;
		
		internal uint GainToInvalid;
		
		internal tEnumUsage Usage;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 7)]
		internal byte[] Reserved;
	}
}
