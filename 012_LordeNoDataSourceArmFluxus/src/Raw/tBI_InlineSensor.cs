/*
 * Unpadded layout that nests a material layer and two coefficient containers between float angles
 * and a 32-bit flag, filled out by 112 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_InlineSensor
	{
		internal uint InfoOptBits;
		
		internal tBI_MaterialLayer WettedWindow;
		
		internal float AngleForward_deg;
		
		internal float AngleReverse_deg;
		
		internal uint UseUserPathLength;
		
		internal tBI_CoeffCont SoundPathLength_mm;
		
		internal tBI_CoeffCont DeadTime_ns;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 112)]
		internal byte[] Reserved;
	}
}
