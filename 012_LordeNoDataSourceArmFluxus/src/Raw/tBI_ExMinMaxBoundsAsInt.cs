/*
 * Same 8-byte layout as the float variant, but with signed 32-bit bounds.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_ExMinMaxBoundsAsInt {
		internal int ExMin;
		internal int ExMax;
	}
}
