/*
 * Eight-byte point of two single-precision floats, FlowVelocDuty first, then FlowVelocRef.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_MPCPoint
	{
		internal float FlowVelocDuty;
		
		internal float FlowVelocRef;
	}
}
