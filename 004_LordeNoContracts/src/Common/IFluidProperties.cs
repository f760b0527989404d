/*
 * Coefficient sets for a fluid's sound speed, density, viscosity, damping, gas compression factor,
 * enthalpy and equilibrium pressure, with steam coefficients kept in a separate object.
 */
namespace LordeNo.Contracts.Common
{
    public interface IFluidProperties
    {
        ICoefficientsContainer SoundSpeed { get; }

        ICoefficientsContainer Density { get; }

        ICoefficientsContainer Viscosity { get; }

        ICoefficientsContainer DampLong { get; }

        ICoefficientsContainer GasCompFactor { get; }

        ICoefficientsContainer Enthalpy { get; }

        ISteamCoefficient SteamCoeffs { get; }

        ICoefficientsContainer EquilibriumPressure { get; }
    }
}
