/*
 * Packed empty-pipe detection setup: option bits, the Enable and Activation switches, PFSCNR and
 * amplitude float thresholds, then 31 reserved bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_EmptyPipeDetection {
		internal uint InfoOptBits;
		internal tEnumUsage Enable;
		internal tEnumUsage Activation;
		internal float ThresholdPFSCNR;
		internal float ThresholdAmplitude;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(31))]
		internal byte[] Reserved;
	}
}
