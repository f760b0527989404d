/*
 * Unpadded layout of 16-bit name and unit arrays, a coefficient container, a run of
 * single-precision values, two four-element double arrays and two more floats, ending in 12
 * reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_KNZResultMixer
	{
		internal uint InfoOptBits;
		
		/// <summary>
		/// UsrName occupies bytes 4 to 53 as 25 units, and UsrUnit occupies bytes 54 to 71 as 9
		/// units, so UsrDigits starts at byte 72.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 25, ArraySubType = UnmanagedType.U2)]
		internal ushort[] UsrName;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 9, ArraySubType = UnmanagedType.U2)]
		internal ushort[] UsrUnit;
		
		internal uint UsrDigits;
		
		internal tBI_CoeffCont MainAuxContainer;
		
		internal float NormTemp;
		
		internal float NormPressure;
		
		internal float MolMasse_Analyt;
		
		internal float MolMasse_Loesungsmittel;
		
		internal float Density_Analyt;
		
		internal float Density_Solution;
		
		internal float Refraction_Analyt;
		
		internal float Refraction_Solution;
		
		/// <summary>
		/// Each double array is copied inline as four 8-byte values, 32 bytes apiece.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 4, ArraySubType = UnmanagedType.R8)]
		internal double[] To_ndT_or_nSS;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 4, ArraySubType = UnmanagedType.R8)]
		internal double[] To_NormDichte;
		
		internal float Soundspeed_Analyt;
		
		internal float Soundspeed_Solution;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 12)]
		internal byte[] Reserved;
	}
}
