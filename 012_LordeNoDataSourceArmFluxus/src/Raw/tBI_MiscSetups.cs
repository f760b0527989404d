/*
 * Unpadded container of five nested anonymous structs behind the leading InfoOptBits, followed by
 * a second 32-bit bit set, two enums and 134 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_MiscSetups
	{
		internal uint InfoOptBits;
		
		internal Anonymous_333f976f_4ea7_41c1_872b_b19f34313b65 LWTDispersion;
		
		internal Anonymous_0fca4fae_73f4_4990_9cad_a06a9a6b23a0 WorkingPointData;
		
		internal Anonymous_ee64ffae_ab3b_49dc_abc2_e449ed2141ba UsedSensorMount;
		
		internal Anonymous_a08afe47_0703_4f58_8007_728c7ecb57d7 ExpectedFlowVelocity;
		
		internal Anonymous_d02355eb_7bfa_48ed_860f_582b8b276305 FluidMagicDefaultVal;
		
		/// <summary>
		/// Offsets from here on depend on the sizes of the five anonymous structs above, so
		/// changing any of them moves MinMaxInfoBits and the two enums.
		/// </summary>
		internal uint MinMaxInfoBits;
		
		internal WaveInjectorType_t UsedWaveInjector;
		
		internal AppExApproval_t AppExApproval;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 134)]
		internal byte[] Reserved;
	}
}
