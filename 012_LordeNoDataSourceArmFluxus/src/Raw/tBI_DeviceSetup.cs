/*
 * Packed device setup. After the option bits come inline tGS_ blocks for units, COM and fieldbus,
 * device mode, diameter limits, flow, DSP, totalizer, edit, serial and logger, GST6108, snaps,
 * pipe config and user level, then 32 V25Legacy bytes and 20 reserved bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DeviceSetup {
		internal uint InfoOptBits;
		internal tGS_GlobalUnitsBI GlobalUnitsBI;
		internal tGS_COMandFieldbusBI COMandFieldbusBI;
		internal tGS_MainDeviceModeBI MainDeviceModeBI;
		internal tGS_DiameterLimitsBI DiameterLimitsBI;
		internal tGS_FlowAndCalculationBI FlowAndCalculationBI;
		internal tGS_DSPbitsUndSetupsBI DSPbitsUndSetupsBI;
		internal tGS_TotalizerBI TotalizerBI;
		internal tGS_EditAndShowsBI EditAndShowsBI;
		internal tGS_SerialAndLoggerBI SerialAndLoggerBI;
		/// <summary>
		/// This 64-byte gap sits between SerialAndLoggerBI and GST6108SetupsBI, so its size fixes
		/// where every later block starts.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(64))]
		internal byte[] Reserved_0;
		internal tGS_GST6108SetupsBI GST6108SetupsBI;
		internal tGS_DSPSnapsBI DSPSnapsBI;
		internal tGS_ChannelPipeConfigBI ChannelPipeConfigBI;
		internal tGS_UserLevelBI UserLevelBI;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(32))]
		internal byte[] V25Legacy;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(20))]
		internal byte[] Reserved;
	}
}
