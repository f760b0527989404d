/*
 * Twelve-byte unpadded record: four RIDChars bytes followed by an 8-byte tBI_KNZVonBis.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_KNZRangeTableItemInput
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 4)]
		internal byte[] RIDChars;
		
		internal tBI_KNZVonBis VonBis;
	}
}
