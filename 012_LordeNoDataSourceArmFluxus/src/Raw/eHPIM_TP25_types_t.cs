/*
 * One-byte type codes 0x0 to 0xb; the two-digit number in each name is always one higher than its
 * value.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum eHPIM_TP25_types_t: byte
    {
        tHPIM_TP25_01__EE_68_32 = 0x0,
        tHPIM_TP25_02__Ethane = 0x1,
        tHPIM_TP25_03__EP_65_35 = 0x2,
        tHPIM_TP25_04__EP_35_65 = 0x3,
        tHPIM_TP25_05__Propane = 0x4,
        tHPIM_TP25_06__i_Butane = 0x5,
        tHPIM_TP25_07__n_Butane = 0x6,
        tHPIM_TP25_08__i_Pentane = 0x7,
        tHPIM_TP25_09__n_Pentane = 0x8,
        tHPIM_TP25_10__i_Hexane = 0x9,
        tHPIM_TP25_11__n_Hexane = 0xa,
        tHPIM_TP25_12__n_Heptane = 0xb,
        /// <summary>
        /// 0xc = 12, the number of members above.
        /// </summary>
        tHPIM_TP25_Count = 0xc,
    }
}
