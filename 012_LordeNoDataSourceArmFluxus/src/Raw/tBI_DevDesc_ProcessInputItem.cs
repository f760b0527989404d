/*
 * Packed description of one process input. It holds option bits, a two-byte name, the input type,
 * min, nominal-end and max floats, GenericNK, 16 terminal bytes, Eigensicherheit, a Specs byte and
 * 20 reserved bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System;
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DevDesc_ProcessInputItem {
		internal uint InfoOptBits;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(2))]
		internal byte[] Name;
		internal tEnumProcessInputType Type;
		internal float MinVal;
		internal float NomEnd;
		internal float MaxVal;
		internal uint GenericNK;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(16))]
		internal byte[] Terminals;
		internal tCfgExSafety Eigensicherheit;
		internal byte Specs;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(20))]
		internal byte[] Reserved;
	}
}
