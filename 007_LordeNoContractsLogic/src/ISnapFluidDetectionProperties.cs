/*
 * Fluid detection snapshot: a mode flag and from/to values for the pipe and the fluid.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ISnapFluidDetectionProperties
	{
		bool IsFluidDetectionMode { get; }
		ISnapProperty PipeFrom { get; }
		ISnapProperty PipeTo { get; }
		ISnapProperty FluidFrom { get; }
		ISnapProperty FluidTo { get; }
	}
}
