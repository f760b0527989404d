/*
 * Settable fallback fluid values: sound speed range, kinematic viscosity, damping, density and gas
 * compression factor.
 */
namespace LordeNo.Contracts.Common
{
    public interface IFluidFallbackValues
    {
        double SoundSpeedMin { get; set; }

        double SoundSpeedMax { get; set; }

        double KinematicViscosity { get; set; }

        double Damping { get; set; }

        double Density { get; set; }

        double GasCompressionFactor { get; set; }
    }
}
