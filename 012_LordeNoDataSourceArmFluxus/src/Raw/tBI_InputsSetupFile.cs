/*
 * File-level layout: the blob header, then the inputs setup, then 232 trailing reserved bytes, all
 * laid out without padding.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_InputsSetupFile
	{
		internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
		
		internal tBI_InputsSetup Data;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 232)]
		internal byte[] Reserved;
	}
}
