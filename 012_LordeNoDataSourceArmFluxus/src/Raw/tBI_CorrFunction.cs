/*
 * One correction function: a tEnumUsage switch followed inline by its tBI_CoeffCont coefficients.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_CorrFunction {
		internal tEnumUsage Usage;
		internal tBI_CoeffCont CoeffCont;
	}
}
