/*
 * Packed factory-default value entry made of a Type, its Value and an InfoBits byte, laid out with
 * no padding.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System;
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_FactoryDefaultValueItem {
		internal Anonymous_68a44e87_a6fe_4371_a7b8_e92f022dac88 Type;
		internal Anonymous_face915d_a481_44a0_89c7_10cc599c6dc1 Value;
		internal byte InfoBits;
	}
}
