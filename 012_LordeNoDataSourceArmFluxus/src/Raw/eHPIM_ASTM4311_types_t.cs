/*
 * One-byte codes 0 to 3 for four type variants; tHPIM_ASTM4311_Count (4) is one past the last.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum eHPIM_ASTM4311_types_t: byte
    {
        tHPIM_ASTM4311_60F_A = 0x0,
        tHPIM_ASTM4311_60F_B = 0x1,
        tHPIM_ASTM4311_15C_A = 0x2,
        tHPIM_ASTM4311_15C_B = 0x3,
        tHPIM_ASTM4311_Count = 0x4,
    }
}
