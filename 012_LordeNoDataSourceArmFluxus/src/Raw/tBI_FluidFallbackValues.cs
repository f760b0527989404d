/*
 * Unpadded layout of a description-and-hash block, a 32-bit bit set and six single-precision
 * values, closed by 32 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_FluidFallbackValues
	{
		internal tBI_DescAndHash DescAndHash;
		
		internal uint PropertyBits;
		
		/// <summary>
		/// The six floats from here on take 24 contiguous bytes right after PropertyBits.
		/// </summary>
		internal float SoundSpeedMin;
		
		internal float SoundSpeedMax;
		
		internal float Density;
		
		internal float KinViscosity;
		
		internal float Damping;
		
		internal float GasCompFactor;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 32)]
		internal byte[] Reserved;
	}
}
