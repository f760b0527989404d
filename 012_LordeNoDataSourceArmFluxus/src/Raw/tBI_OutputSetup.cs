/*
 * Unpadded setup record for one output, holding name and RIDChars bytes, scaling floats, error and
 * impulse settings, state bytes, a combination mode and 31 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_OutputSetup
	{
		internal uint InfoOptBits;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 2)]
		internal byte[] Name;
		
		internal byte ChanCode;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 4)]
		internal byte[] RIDChars;
		
		internal byte SourceStatus;
		
		/// <summary>
		/// Val0 starts at byte 12: 4 bytes for InfoOptBits, 2 for Name, 1 for ChanCode, 4 for
		/// RIDChars and 1 for SourceStatus.
		/// </summary>
		internal float Val0;
		
		internal float Val100;
		
		internal float Phy0_per;
		
		internal float Phy100_per;
		
		internal float PhyErr_per;
		
		internal tEnumErrMode ErrMode;
		
		internal byte AbsMode;
		
		internal float ImpulseThreshold;
		
		internal uint ImpulseWidth_us;
		
		internal byte Linked;
		
		internal byte Activated;
		
		internal byte NormallyClosed;
		
		internal KombiMode_t KombiMode;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 31)]
		internal byte[] Reserved;
	}
}
