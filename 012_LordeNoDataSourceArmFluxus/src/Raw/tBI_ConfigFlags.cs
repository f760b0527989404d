/*
 * Packed block of device configuration switches, mostly tEnumUsage values plus StartMeasMode,
 * closed by 17 reserved bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_ConfigFlags {
		internal tEnumUsage GasMeasure;
		internal Anonymous_f0b9f0e8_bdfd_4965_ad7b_712b4ab0766f StartMeasMode;
		internal tEnumUsage SiCNR;
		internal tEnumUsage WindowAdjust;
		internal tEnumUsage TransmEnergyFixedHi;
		/// <summary>
		/// The single reserved bytes between the switches hold their slots, so later switches keep
		/// their native offsets; removing one shifts every field after it.
		/// </summary>
		internal byte Reserved_0;
		internal tEnumUsage Sound2Temp;
		internal tEnumUsage TLMaxMean;
		internal byte Reserved_1;
		internal tEnumUsage GainDamping;
		internal tEnumUsage PigDetection;
		internal tEnumUsage DSPTurbulentMode;
		internal byte Reserved_2;
		internal tEnumUsage HPIMeasure;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(17))]
		internal byte[] Reserved;
	}
}
