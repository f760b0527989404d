/*
 * Four unit-carrying doubles giving from and to bounds for a pipe range and a fluid range.
 */
namespace LordeNo.Contracts.DataSource
{
    public interface ISignalSnapFluidDetectionProperties
    {
        IQualifiedSignalSnapProperty<double> PipeFrom { get; }

        IQualifiedSignalSnapProperty<double> PipeTo { get; }

        IQualifiedSignalSnapProperty<double> FluidFrom { get; }

        IQualifiedSignalSnapProperty<double> FluidTo { get; }
    }
}
