/*
 * Unpadded limit entry: an enable byte, four RIDChars bytes, a 16-bit control set, two index bytes
 * and two trigger enums, then five floats and 23 reserved bytes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_LimitValueItem
	{
		internal byte Enabled;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 4)]
		internal byte[] RIDChars;
		
		/// <summary>
		/// With Pack = 1, CtrlBits sits at byte 5, directly after Enabled and RIDChars, with no
		/// alignment.
		/// </summary>
		internal ushort CtrlBits;
		
		internal byte FluidIDX_VonOrCmp;
		
		internal byte FluidIDX_Bis;
		
		internal tEnumLimitTriggerFunction TriggerFunction;
		
		internal tEnumLimitTriggerMode TriggerMode;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 4)]
		internal byte[] Reserved_0;
		
		internal float LimitValue;
		
		internal float Hysteresis;
		
		internal float HoldInterval;
		
		internal float GlitchInt;
		
		internal float FailDelay;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 23)]
		internal byte[] Reserved;
	}
}
