/*
 * Bit set followed by four inline tBI_LimitValueItem entries and 12 reserved bytes, marshaled
 * without padding.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_LimitValueDetect
	{
		internal uint InfoOptBits;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 4, ArraySubType = UnmanagedType.Struct)]
		internal tBI_LimitValueItem[] LimitItems;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 12)]
		internal byte[] Reserved;
	}
}
