/*
 * Unpadded record of a bit set, one byte, two result-kind values and a coefficient container,
 * padded by 25 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_KNZAnyToUser
	{
		internal uint InfoOptBits;
		
		internal byte TunnelUserIntern;
		
		internal tKnzResultIs Inp0;
		
		internal tKnzResultIs Inp1;
		
		internal tBI_CoeffCont Container;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 25)]
		internal byte[] Reserved;
	}
}
