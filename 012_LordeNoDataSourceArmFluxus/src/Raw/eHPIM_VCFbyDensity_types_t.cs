/*
 * Two one-byte codes, 0 and 1; tHPIM_VCFbyDensity_Count (2) is one past the last.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum eHPIM_VCFbyDensity_types_t: byte
    {
        tHPIM_VCFbyDensity_Stammdaten = 0x0,
        tHPIM_VCFbyDensity_Analytics = 0x1,
        tHPIM_VCFbyDensity_Count = 0x2,
    }
}
