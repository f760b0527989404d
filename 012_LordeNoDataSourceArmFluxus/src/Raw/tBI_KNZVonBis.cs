/*
 * Eight-byte pair of single-precision floats, Von first, with no padding.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_KNZVonBis
	{
		internal float Von;
		
		internal float Bis;
	}
}
