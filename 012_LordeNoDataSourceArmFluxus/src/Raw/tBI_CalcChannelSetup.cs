/*
 * Native layout of a whole calc-channel setup: channel ID, name and tag strings, calculation
 * blocks, then units, damping, remote-action linkage, limit detection and totalizers, in that
 * fixed order.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_CalcChannelSetup {
		internal tBI_ChannelID ChannelID;
		internal tBI_ChannelNameAndTagStrings ChannelNameAndTagStrings;
		/// <summary>
		/// Five calculation blocks are stored inline, so any size change in
		/// tBI_CalcChannelCalculation moves PrimaryMRandUnits and every later field.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(5), ArraySubType = UnmanagedType.Struct)]
		internal tBI_CalcChannelCalculation[] Calculation;
		internal tBI_PrimaryMRandUnits PrimaryMRandUnits;
		internal tBI_Damping Damping;
		internal tBI_RemoteActionsLinkage RemoteActionsLinkage;
		internal tBI_LimitValueDetect LimitValueDetect;
		internal tBI_CurrentTotalizers CurrentTotalizers;
	}
}
