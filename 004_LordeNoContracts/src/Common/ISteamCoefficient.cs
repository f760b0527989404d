/*
 * Steam coefficient curves for boiling temperature, vaporization heat and enthalpy correction,
 * plus a settable boiling range.
 */
namespace LordeNo.Contracts.Common
{
    public interface ISteamCoefficient
    {
        ICoefficientsContainer BoilingTemp { get; }

        float BoilingRange { get; set; }

        ICoefficientsContainer VaporizationHeat { get; }

        ICoefficientsContainer EnthalpyCorr { get; }
    }

}
