/*
 * Byte-exact native layout for one calc-channel calculation. It holds option bits, four RID bytes,
 * four operand entries, a calculation type, the CalcMean and IgnoreFailInput byte flags, the
 * Scaling, clip and LowCut sub-structures, and 15 reserved bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_CalcChannelCalculation {
		internal uint InfoOptBits;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(4))]
		internal byte[] RIDChars;
		/// <summary>
		/// The four tBI_NodeSourceAndOp entries sit inline one after another, so marshalling to
		/// native memory needs at least four elements in the array.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(4), ArraySubType = UnmanagedType.Struct)]
		internal tBI_NodeSourceAndOp[] NodeSourceAndOp;
		internal tEnumCalcChanCalculationType CalculationType;
		internal byte CalcMean;
		internal byte IgnoreFailInput;
		internal Anonymous_74a6786e_0ab2_43d7_840e_68e2869fba7c Scaling;
		internal Anonymous_c40cc84e_43ed_48c4_acb2_26827ebf4ff8 HighClipPos;
		internal Anonymous_1a03251f_6bd2_4faa_8cf9_a6fa27cbb447 HighClipNeg;
		internal Anonymous_dfca4aa6_97b8_4879_ad92_3bedd9c81db5 LowCut;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(15))]
		internal byte[] Reserved;
	}
}
