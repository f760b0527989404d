/*
 * One-byte method codes stored in sHPIFluid_t.VCF_Verfahren; tHPIMV_UNDEF is 0 and tHPIMV_Count
 * (5) is one past the last.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum eHPIM_VCFVerfahren_t: byte
    {
        tHPIMV_UNDEF = 0x0,
        tHPIMV_ASTM1250 = 0x1,
        tHPIMV_ASTM4311 = 0x2,
        tHPIMV_TP25 = 0x3,
        tHPIMV_Density = 0x4,
        tHPIMV_Count = 0x5,
    }
}
