/*
 * Packed 4-byte pair of 16-bit values, with Desc at offset 0 and Hash at offset 2.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DescAndHash {
		internal ushort Desc;
		internal ushort Hash;
	}
}
