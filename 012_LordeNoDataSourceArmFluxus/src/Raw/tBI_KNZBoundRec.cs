/*
 * 28-byte unpadded record: a 32-bit option set, four floats for scale factor, scale offset,
 * minimum and maximum, then 8 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_KNZBoundRec
	{
		internal uint Options;
		
		internal float ScaleFactor;
		
		internal float ScaleOffset;
		
		internal float Min;
		
		internal float Max;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 8)]
		internal byte[] Reserved;
	}
}
