/*
 * Unpadded record of a usage enum, a float factor, a description-and-hash block and 8 reserved
 * bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_LwtPipeWallCalibration
	{
		internal tEnumUsage Usage;
		
		internal float Factor;
		
		internal tBI_DescAndHash DescAndHash;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 8)]
		internal byte[] Reserved;
	}
}
