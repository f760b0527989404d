/*
 * One-byte fluid-selector codes 0 to 3; tHPIFS_Count (4) is one past the last valid code.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum eHPIMFluidSelector_t: byte
    {
        tHPIFS_AutoDetectedFluid = 0x0,
        tHPIFS_ForcedBySetup_SingleProduct = 0x1,
        tHPIFS_ForcedBySetup_AllLiquids = 0x2,
        tHPIFS_ForcedByInputLinkage = 0x3,
        tHPIFS_Count = 0x4,
    }
}
