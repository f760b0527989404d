/*
 * Bit set followed by eight inline tBI_KNZBrotherOutputPad entries and 20 reserved bytes, all
 * without padding.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_KNZOutputPads
	{
		internal uint InfoOptBits;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 8, ArraySubType = UnmanagedType.Struct)]
		internal tBI_KNZBrotherOutputPad[] Pads;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 20)]
		internal byte[] Reserved;
	}
}
