/*
 * One-byte codes 0 to 4, stored in sHPIFluid_t.ASTM1250_SpecialApplication next to the K0 to K2
 * coefficients in ASTM1250_SpecialCoeffs.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum eHPIM_ASTM1250_SpecialApplications_t: byte
    {
        tHPI1250Special_TrulySpecial = 0x0,
        tHPI1250Special_Gashohol = 0x1,
        tHPI1250Special_JP4 = 0x2,
        tHPI1250Special_MethylTertiaryButylEther = 0x3,
        tHPI1250Special_Paraffin = 0x4,
        tHPI1250Special_Count = 0x5,
    }
}
