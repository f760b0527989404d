/*
 * Twenty-five-byte unpadded record of raw address bytes: four for IP4Address, one IP4NetworkMask
 * byte, four for IP4Gateway and sixteen for IP6Address.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_NetworkInfo
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 4)]
		internal byte[] IP4Address;
		
		internal byte IP4NetworkMask;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 4)]
		internal byte[] IP4Gateway;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 16)]
		internal byte[] IP6Address;
	}
}
