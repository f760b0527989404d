/*
 * Byte-exact layout for marshaling a record that nests fallback values, several
 * description-and-hash blocks and a 16-entry description array, with no padding between any
 * fields.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_Fluid
	{
		internal uint InfoOptBits;
		
		/// <summary>
		/// Every field after this one sits at an offset set by the sizes of the nested structs and
		/// enums, so changing any of those types moves everything below.
		/// </summary>
		internal tBI_FluidFallbackValues FallbackValues;
		
		internal float Temperature;
		
		internal float Pressure;
		
		internal float TemperatureAux;
		
		internal float PressureAux;
		
		internal float KNZDefaultVal;
		
		internal tBI_DescAndHash DescToCompare;
		
		internal tBI_DescAndHash LastDesc_Liq;
		
		internal tBI_DescAndHash LastDesc_Gas;
		
		internal tBI_DescAndHash LastDesc_HPI;
		
		internal tKnzResultIs AnalyticSelector;
		
		internal byte AnaRangeIndex1n;
		
		internal tKnzResultIs MagicDefaultIs;
		
		internal float MagicDefaultVal;
		
		/// <summary>
		/// The marshaler copies exactly 16 tBI_DescAndHash entries here, inline and one after
		/// another.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 16, ArraySubType = UnmanagedType.Struct)]
		internal tBI_DescAndHash[] MultiFluidDesc;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 17)]
		internal byte[] Reserved;
	}
}
