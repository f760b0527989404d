/*
 * Unpadded cell record combining 16-bit name and unit arrays, integer bit sets, eight bounded
 * input pads, feedback and output pads, four coefficient containers and scalar coefficients, with
 * two 16-bit hash values placed after the reserved block.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_KNZBasicCell
	{
		internal uint InfoOptBits;
		
		/// <summary>
		/// ResName holds 25 16-bit units (50 bytes) starting at byte 4, and ResUnit follows with 9
		/// units (18 bytes).
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 25, ArraySubType = UnmanagedType.U2)]
		internal ushort[] ResName;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 9, ArraySubType = UnmanagedType.U2)]
		internal ushort[] ResUnit;
		
		internal uint ResDigits;
		
		internal uint BibInfoBits;
		
		internal uint PropertyBits;
		
		internal uint AlgorithmID;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 8, ArraySubType = UnmanagedType.Struct)]
		internal tBI_KNZInputPad[] InputPads;
		
		internal tBI_KNZBrotherOutputPad FeedBackInput;
		
		internal tBI_KNZBrotherOutputPad Output;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 4, ArraySubType = UnmanagedType.Struct)]
		internal tBI_CoeffCont[] Coeffs;
		
		internal double LonelyCoeff;
		
		internal float QualityCoeffs;
		
		internal float QualityDataSrc;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 90)]
		internal byte[] Reserved;
		
		/// <summary>
		/// MyDataHash and DataHash4Coeffs come after Reserved, so resizing Reserved shifts both of
		/// them.
		/// </summary>
		internal ushort MyDataHash;
		
		internal ushort DataHash4Coeffs;
	}
}
