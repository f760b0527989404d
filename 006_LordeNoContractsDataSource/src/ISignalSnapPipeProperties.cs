/*
 * Pipe part of a signal snapshot: wall material as text, and outer diameter and wall thickness
 * with units.
 */
namespace LordeNo.Contracts.DataSource
{
    public interface ISignalSnapPipeProperties
    {
        ISignalSnapProperty<string> WallMaterial { get; }

        IQualifiedSignalSnapProperty<double> OuterDiameter { get; }

        IQualifiedSignalSnapProperty<double> WallThickness { get; }
    }
}
