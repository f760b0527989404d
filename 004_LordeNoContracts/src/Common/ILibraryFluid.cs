/*
 * Library medium that is a fluid, with flags for gas, natural gas, the HPI variants, thermal
 * coefficients and steam coefficients.
 */
namespace LordeNo.Contracts.Common
{
    public interface ILibraryFluid : IMedium
    {
        bool IsGas { get; }

        bool IsNaturalGas { get; }

        bool IsHpi { get; }

        bool IsHpiAllFluids { get; }

        bool HasThermalCoeffs { get; }

        bool HasSteamCoeffs { get; }

    }
}
