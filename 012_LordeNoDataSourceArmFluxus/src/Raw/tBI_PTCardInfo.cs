/*
 * Unpadded record of a 16-byte SerialNumber array followed by a card-type enum.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_PTCardInfo
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 16)]
		internal byte[] SerialNumber;
		
		internal AnalogInputsCardType_t CardType;
	}
}
