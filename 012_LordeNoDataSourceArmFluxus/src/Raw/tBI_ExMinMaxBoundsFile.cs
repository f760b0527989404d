/*
 * Blob head for bounds items: after the header come a ushort CountOfItems, a byte SizeOfItem and
 * one reserved byte, four bytes in all.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_ExMinMaxBoundsFile {
		internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
		internal ushort CountOfItems;
		internal byte SizeOfItem;
		internal byte Reserved;
	}
}
