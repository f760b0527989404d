/*
 * Unpadded layer record in which Thickness starts at byte 1, right after the Enabled byte,
 * followed by material fallback values and 27 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_MaterialLayer
	{
		internal byte Enabled;
		
		internal float Thickness;
		
		internal tBI_MaterialFallbackValues FallbackValues;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 27)]
		internal byte[] Reserved;
	}
}
