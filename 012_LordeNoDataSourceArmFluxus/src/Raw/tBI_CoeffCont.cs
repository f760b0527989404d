/*
 * Coefficient container for a correction equation. It holds an equation ID, spec bits, nine inline
 * doubles (72 bytes), four float X/Y bounds, two float quality figures and 24 reserved bytes, all
 * packed without padding.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_CoeffCont {
		internal tEnumEquID EquID;
		internal uint SpecBits;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(9), ArraySubType = UnmanagedType.R8)]
		internal double[] Coeffs;
		internal float Xmin;
		internal float Xmax;
		internal float Ymin;
		internal float Ymax;
		internal float QualityDataSrc;
		internal float QualityCoeffs;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(24))]
		internal byte[] Reserved;
	}
}
