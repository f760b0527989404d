/*
 * 192-byte unpadded table: the ValidChar byte, a bit set starting at odd byte 1, an ItemCount byte
 * and 16 inline 8-byte points, then 58 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_MultiPointCalibration
	{
		internal byte ValidChar;
		
		internal uint InfoOptBits;
		
		internal byte ItemCount;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 16, ArraySubType = UnmanagedType.Struct)]
		internal tBI_MPCPoint[] Points;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 58)]
		internal byte[] Reserved;
	}
}
