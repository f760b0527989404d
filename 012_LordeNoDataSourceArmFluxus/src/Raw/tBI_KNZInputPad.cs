/*
 * 32-byte unpadded input pad: four RIDChars bytes followed by a 28-byte tBI_KNZBoundRec.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_KNZInputPad
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 4)]
		internal byte[] RIDChars;
		
		internal tBI_KNZBoundRec Bounds;
	}
}
