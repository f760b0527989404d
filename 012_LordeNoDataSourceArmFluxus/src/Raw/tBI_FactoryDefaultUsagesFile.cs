/*
 * Blob head for factory-default usage items: the header, then a ushort count, a byte item size and
 * one reserved byte.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_FactoryDefaultUsagesFile {
		internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
		internal ushort CountOfItems;
		internal byte SizeOfItem;
		internal byte Reserved;
	}
}
