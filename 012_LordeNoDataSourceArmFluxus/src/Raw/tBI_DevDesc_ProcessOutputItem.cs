/*
 * Packed description of one process output, shaped like the process input item except for the type
 * enum and the order of its tail fields.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System;
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DevDesc_ProcessOutputItem {
		internal uint InfoOptBits;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(2))]
		internal byte[] Name;
		internal tEnumProcessOutputType Type;
		internal float MinVal;
		internal float NomEnd;
		internal float MaxVal;
		internal uint GenericNK;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(16))]
		internal byte[] Terminals;
		/// <summary>
		/// Specs comes before Eigensicherheit here, the reverse of the input item, so neither
		/// struct's layout can be used to read the other's bytes.
		/// </summary>
		internal byte Specs;
		internal tCfgExSafety Eigensicherheit;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(20))]
		internal byte[] Reserved;
	}
}
