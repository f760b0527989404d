/*
 * Packed damping setup: option bits, the damping time, a dynamic-damping sub-structure, a reserved
 * uint that keeps ProcErrorDelay at its native offset, then eight reserved bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_Damping {
		internal uint InfoOptBits;
		internal uint DampingTime;
		internal Anonymous_08deecf9_0671_4e72_88ff_a139fa34dc10 DynamicDamping;
		internal uint Reserved_0;
		internal uint ProcErrorDelay;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(8))]
		internal byte[] Reserved;
	}
}
