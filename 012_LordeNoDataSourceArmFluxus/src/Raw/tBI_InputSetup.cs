/*
 * Unpadded layout for one input setup, holding 16-bit character arrays, scaling floats, four
 * nested anonymous structs, an Activated byte and 41 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_InputSetup
	{
		internal uint InfoOptBits;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 2)]
		internal byte[] Name;
		
		/// <summary>
		/// UserName spans bytes 6 to 37 as 16 unsigned 16-bit units, after the 4-byte InfoOptBits
		/// and the 2-byte Name.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 16, ArraySubType = UnmanagedType.U2)]
		internal ushort[] UserName;
		
		/// <summary>
		/// UserUnit follows at bytes 38 to 49 as six 16-bit units, so PhyProp begins at byte 50.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 6, ArraySubType = UnmanagedType.U2)]
		internal ushort[] UserUnit;
		
		internal tEnumInputPhyProp PhyProp;
		
		internal float Phy0_per;
		
		internal float Phy100_per;
		
		internal float Val0;
		
		internal float Val100;
		
		internal uint DecimalPlaces;
		
		internal Anonymous_9d92eafe_32a2_45be_9e35_a7b17fe47459 Error;
		
		internal Anonymous_e6a01975_b910_4070_9ec6_ddd8835ce727 AnalogAsBinary;
		
		internal Anonymous_04ef5b8f_e74c_4abf_9b0d_8a56a8ea31f4 TempOffset;
		
		internal Anonymous_7291212b_67bf_428a_92b2_c168ba68f847 BinaryInput;
		
		internal byte Activated;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 41)]
		internal byte[] Reserved;
	}
}
