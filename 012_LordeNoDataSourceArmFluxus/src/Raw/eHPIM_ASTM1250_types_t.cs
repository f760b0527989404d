/*
 * One-byte type codes written in decimal, 0 to 6 without gaps, with tHPIM_ASTM1250_Count (7) one
 * past the last valid code.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum eHPIM_ASTM1250_types_t : byte
    {
        tHPIM_ASTM1250_CrudeOils=0,
        tHPIM_ASTM1250_GasolineAndNaphthenes=1,
        tHPIM_ASTM1250_TransitionZone=2,
        tHPIM_ASTM1250_JetFuelsAndKerosenes=3,
        tHPIM_ASTM1250_DieselsHealingOilsAndFuelOils=4,
        tHPIM_ASTM1250_LubricatingOils=5,
        tHPIM_ASTM1250_UserCoeffs=6,
        tHPIM_ASTM1250_Count=7,
    }
}
