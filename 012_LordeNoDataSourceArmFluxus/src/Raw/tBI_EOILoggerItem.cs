/*
 * Wraps one tBI_EOIItem, so a logger item has the same 44-byte layout.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_EOILoggerItem {
		internal tBI_EOIItem EOIItem;
	}
}
