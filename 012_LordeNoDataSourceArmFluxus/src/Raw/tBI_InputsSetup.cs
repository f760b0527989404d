/*
 * Bit set and count followed by exactly 12 inline tBI_InputSetup slots; the marshaled array keeps
 * 12 entries whatever value SetupsNumber holds.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_InputsSetup
	{
		internal uint InfoOptBits;
		
		internal uint SetupsNumber;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 12, ArraySubType = UnmanagedType.Struct)]
		internal tBI_InputSetup[] Setups;
	}
}
