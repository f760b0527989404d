/*
 * Totalizer kinds: volume, norm volume, mass and thermal, implicitly numbered 0 to 3.
 */
namespace LordeNo.Contracts.Common
{
    public enum ETotalType
    {
        TotalVolume,
        TotalNormVolume,
        TotalMass,
        TotalThermal
    }
}
