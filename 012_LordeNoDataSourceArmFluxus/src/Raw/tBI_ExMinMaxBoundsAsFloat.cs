/*
 * Packed 8-byte pair of float bounds, with ExMin at offset 0 and ExMax at offset 4.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_ExMinMaxBoundsAsFloat {
		internal float ExMin;
		internal float ExMax;
	}
}
