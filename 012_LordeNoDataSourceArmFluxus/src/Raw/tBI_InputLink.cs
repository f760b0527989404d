/*
 * Sixteen-byte unpadded link record; with Pack = 1 the 32-bit InfoOptBits starts at the odd offset
 * 1, right after the Enabled byte.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_InputLink
	{
		internal byte Enabled;
		
		internal uint InfoOptBits;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 2)]
		internal byte[] InputName;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 9)]
		internal byte[] Reserved;
	}
}
