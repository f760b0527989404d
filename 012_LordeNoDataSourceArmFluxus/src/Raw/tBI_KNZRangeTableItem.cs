/*
 * Unpadded range-table entry: a bit set, a Valid byte, ten 12-byte input entries (120 bytes) and
 * five tBI_KNZVonBis pairs, then numeric control limits and 43 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_KNZRangeTableItem
	{
		internal uint InfoOptBits;
		
		internal byte Valid;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 10, ArraySubType = UnmanagedType.Struct)]
		internal tBI_KNZRangeTableItemInput[] Inputs;
		
		internal tBI_KNZVonBis MainFB;
		
		internal tBI_KNZVonBis AuxFB;
		
		internal tBI_KNZVonBis MainOut;
		
		internal tBI_KNZVonBis AuxOut;
		
		internal tBI_KNZVonBis User;
		
		internal tRMExtremLimitsMainAux NumericControl;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 43)]
		internal byte[] Reserved;
	}
}
