/*
 * Packed 4-byte channel identifier holding a channel code byte, a status byte and two reserved
 * bytes, plus a nested byte enum for the status bits.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_ChannelID {
		internal byte ChanCode;
		internal byte ChanStatus;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(2))]
		internal byte[] Reserved;

		/// <summary>
		/// Bits of ChanStatus (CHAN_STATUS_SETUP_VALID, CHAN_STATUS_CHAN_ACTIVE).
		/// </summary>
		internal enum tBI_ChanStatus : byte {
			ChanStatus_Valid = NativeConstants.CHAN_STATUS_SETUP_VALID,
			/// <summary>
			/// ChanStatus_Processed takes its value from CHAN_STATUS_CHAN_ACTIVE, not from a
			/// constant of its own name.
			/// </summary>
			ChanStatus_Processed = NativeConstants.CHAN_STATUS_CHAN_ACTIVE,
		}
	}
}
