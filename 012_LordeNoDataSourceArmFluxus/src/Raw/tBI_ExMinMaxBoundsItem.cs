/*
 * Packed bounds entry laid out as Type, then Bounds, then an InfoBits byte, with no padding
 * between them.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System;
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_ExMinMaxBoundsItem {
		internal Anonymous_6c9608b5_27bc_456f_87aa_d702fe44a995 Type;
		internal Anonymous_54d6dc0a_a5c6_463d_ac1f_953f759835f3 Bounds;
		internal byte InfoBits;
	}
}
