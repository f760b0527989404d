/*
 * Unpadded record of a channel code byte, a sign-handling enum and 13 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_NodeSourceAndOp
	{
		internal byte ChanCode;
		
		internal tEnumCalcChanSrcSignHandling SignHandling;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 13)]
		internal byte[] Reserved;
	}
}
