/*
 * Sixteen-byte unpadded record: a 32-bit bit set followed by 12 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_HeatFlowSetup
	{
		internal uint InfoOptBits;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 12)]
		internal byte[] Reserved;
	}
}
