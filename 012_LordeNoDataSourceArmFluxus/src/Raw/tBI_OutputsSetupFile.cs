/*
 * File-level layout: the blob header, then the outputs setup, then 184 trailing reserved bytes,
 * all laid out without padding.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_OutputsSetupFile
	{
		internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
		
		internal tBI_OutputsSetup Data;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 184)]
		internal byte[] Reserved;
	}
}
