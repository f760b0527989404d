/*
 * Packed bundle of correction data. It holds option bits, a pre-profile calibration and four
 * tBI_CorrFunction entries that share one layout, followed by channel weighting, analytics
 * correction, LwtPipeWallCalibration and 69 reserved bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_CorrFunctions {
		internal uint InfoOptBits;
		internal tBI_PreProfileCalibration PreProfileCalibration;
		internal tBI_CorrFunction FluidSoundSpeedCorr;
		internal tBI_CorrFunction FlowVelocityCorr;
		internal tBI_CorrFunction ReynFactorCorr;
		internal tBI_CorrFunction KNZFinalCorr;
		internal tBI_ChannelWeighting ChannelWeighting;
		internal tBI_AnalyticsCorrection AnalyticsCorr;
		internal tBI_LwtPipeWallCalibration LwtPipeWallCalibration;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(69))]
		internal byte[] Reserved;
	}
}
