/*
 * Numbers the kinds of analytic result as a uint. The values run 0, then 2 to 21, with 1 skipped,
 * so a cast from a raw number cannot assume a gap-free range.
 */
namespace LordeNo.Contracts.Common
{
    public enum EAnalyticResult : uint
    {
        None = 0,
        UserValue = 2,
        FractionMol = 3,
        FractionMass = 4,
        FractionVolume = 5,
        ConcentrationSolution = 6,
        ConcentrationSolvent = 7,
        Density = 8,
        NormDensity = 9,
        FreezingPoint = 10,
        NDT = 11,
        NormSoundSpeed = 12,
        UserScale = 13,
        BrixScale = 14,
        OechsleScale = 15,
        MainDirect = 16,
        AuxDirect = 17,
        ApiNumber = 18,
        ViscGrade = 19,
        Sanility = 20,
        DryMatter = 21,
    }
}
