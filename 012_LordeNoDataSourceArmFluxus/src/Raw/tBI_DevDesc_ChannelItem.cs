/*
 * Packed 16-byte channel entry made of a channel code, an isCalcChan byte flag and 14 reserved
 * bytes; tBI_DeviceDescription stores eight of these inline.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DevDesc_ChannelItem {
		internal byte ChanCode;
		internal byte isCalcChan;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(14))]
		internal byte[] Reserved;
	}
}
