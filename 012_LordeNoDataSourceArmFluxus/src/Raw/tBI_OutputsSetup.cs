/*
 * Bit set and count followed by exactly 16 inline tBI_OutputSetup slots; the marshaled array keeps
 * 16 entries whatever value SetupsNumber holds.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_OutputsSetup
	{
		internal uint InfoOptBits;
		
		internal uint SetupsNumber;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 16, ArraySubType = UnmanagedType.Struct)]
		internal tBI_OutputSetup[] Setups;
	}
}
