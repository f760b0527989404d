/*
 * Packed factory-default usage entry: a Type, its tEnumUsage setting and an InfoBits byte, without
 * padding.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System;
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_FactoryDefaultUsageItem {
		internal Anonymous_15690cd2_dee2_483b_b2c6_937e00670b1d Type;
		internal tEnumUsage Usage;
		internal byte InfoBits;
	}
}
