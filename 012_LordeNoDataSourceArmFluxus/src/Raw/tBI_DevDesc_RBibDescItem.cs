/*
 * Packed 4-byte pair of a 16-bit InfoOptBits at offset 0 and a 16-bit Desc at offset 2.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DevDesc_RBibDescItem {
		internal ushort InfoOptBits;
		internal ushort Desc;
	}
}
