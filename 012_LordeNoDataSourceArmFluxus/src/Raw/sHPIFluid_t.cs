/*
 * Packed fluid record; the one-byte VCF_Verfahren code sits directly before VCF_VerfahrensIndex,
 * and the one-byte ASTM1250_SpecialApplication code directly before its 24-byte K0 to K2
 * coefficients.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sHPIFluid_t
    {
        internal byte Signature;

        internal uint Fluid_InfoOptBits;

        internal float DensityAtBC;

        internal eHPIM_VCFVerfahren_t VCF_Verfahren;

        internal uHPIM_VCF_VerfahrensIndex_t VCF_VerfahrensIndex;

        internal float CaliFactor;

        internal eHPIM_ASTM1250_SpecialApplications_t ASTM1250_SpecialApplication;

        internal sHPI_ASTM1250_item_t ASTM1250_SpecialCoeffs;

        internal sHPIExcludeBands_t ExcludeBands;
    }
}
