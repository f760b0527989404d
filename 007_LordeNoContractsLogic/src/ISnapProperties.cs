/*
 * Root of a snapshot, grouping the pipe, fluid, transducer, measurement and fluid detection
 * property sets.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ISnapProperties
	{
		ISnapPipeProperties Pipe { get; }
		ISnapFluidProperties Fluid { get; }
		ISnapTransducerProperties Transducer { get; }
		ISnapMeasureProperties Measure { get; }
		ISnapFluidDetectionProperties FluidDetection { get; }
	}
}
