/*
 * Output pad that pairs a result-kind value with a tBI_KNZBoundRec, packed without padding.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_KNZBrotherOutputPad
	{
		internal tKnzResultIs ThisIs;
		
		internal tBI_KNZBoundRec Bounds;
	}
}
