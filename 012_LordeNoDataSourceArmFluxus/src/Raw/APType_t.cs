/*
 * Byte enum of AP types starting at 0; AP_Count is 9, the number of members listed before it.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    enum APType_t : byte
    {
        AP_Unknown = 0,
        AP_AP4x,
        AP_AP51,
        AP_APL2,
        AP_APL3_Standard,
        AP_APL3_H2O,
        AP_APMx,
        AP_Aquametro,
        AP_AP54,
        AP_Count,
    }
}
