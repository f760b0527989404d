/*
 * Unpadded record of a bit set, a result-kind value, a 20-byte tBI_MinMaxBoundRec, 16-bit name and
 * unit arrays of 25 and 9 units, a one-byte digit count and 8 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_MagicBitHelper
	{
		internal uint InfoOptBits;
		
		internal tKnzResultIs AnalyticIs;
		
		internal tBI_MinMaxBoundRec Bounds;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 25, ArraySubType = UnmanagedType.U2)]
		internal ushort[] UsrResName;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 9, ArraySubType = UnmanagedType.U2)]
		internal ushort[] UsrResUnit;
		
		internal byte UsrResDigits;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 8)]
		internal byte[] Reserved;
	}
}
