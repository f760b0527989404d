/*
 * Suffix choices for series names: none, supply, return or complement.
 */
namespace LordeNo.Contracts.Common
{
    public enum ESeriesNameExtension
    {
        None,
        TempPressureSupply,
        TempPressureReturn,
        Complement,
    }
}
