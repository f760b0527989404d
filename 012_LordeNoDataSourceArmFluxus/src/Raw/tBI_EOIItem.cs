/*
 * Packed 44-byte event record. It holds a uint timestamp, four class bytes, a ushort event count,
 * two reserved bytes, four ModuleMember bytes, three uints (InfoData, Data1, Data2) and 16 Data3
 * bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_EOIItem {
		internal uint TimeStamp;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(4))]
		internal byte[] Class;
		internal ushort EventCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(2))]
		internal byte[] Reserved;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(4))]
		internal byte[] ModuleMember;
		internal uint InfoData;
		internal uint Data1;
		internal uint Data2;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(16))]
		internal byte[] Data3;
	}
}
