/*
 * Fluid part of a signal snapshot: a plain name string, and temperature and soundspeed with units.
 */
namespace LordeNo.Contracts.DataSource
{
    public interface ISignalSnapFluidProperties
    {
        ISignalSnapProperty<string> FluidName { get; }

        IQualifiedSignalSnapProperty<double> FluidTemperature { get; }

        IQualifiedSignalSnapProperty<double> Soundspeed { get; }
    }
}
