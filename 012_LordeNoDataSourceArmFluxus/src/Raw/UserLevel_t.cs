/*
 * One-byte user-level codes 0 to 4; UserLevel_Count (5) is one past the last valid code.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum UserLevel_t: byte
    {
        UserLevel_Standard = 0x0,
        UserLevel_Expert = 0x1,
        UserLevel_Super = 0x2,
        UserLevel_SuperFree = 0x3,
        UserLevel_Mega = 0x4,
        UserLevel_Count = 0x5,
    }
}
