/*
 * Packed group of three tBI_CoeffCont blocks with the float BoilingRange between the first two;
 * embedded in tBI_BibFluidProps.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_BibSteamCoeffs
    {
        internal tBI_CoeffCont BoilingTemp;

        internal float BoilingRange;

        internal tBI_CoeffCont VaporizationHeat;

        internal tBI_CoeffCont EnthalpyCorr;
    }
}
