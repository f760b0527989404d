/*
 * Blob head for factory-default value items, shaped like the usages file: header, ushort count,
 * byte item size and one reserved byte.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_FactoryDefaultValuesFile {
		internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
		internal ushort CountOfItems;
		internal byte SizeOfItem;
		internal byte Reserved;
	}
}
