/*
 * Unpadded record of a description-and-hash block, a 32-bit bit set, three floats and 12 reserved
 * bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_MaterialFallbackValues
	{
		internal tBI_DescAndHash DescAndHash;
		
		internal uint PropertyBits;
		
		internal float SoundSpeed;
		
		internal float Damping;
		
		internal float Roughness;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 12)]
		internal byte[] Reserved;
	}
}
