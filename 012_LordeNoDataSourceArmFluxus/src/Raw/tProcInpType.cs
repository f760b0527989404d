/*
 * Byte-sized input kinds: tPIT_Undef is 0, and the others run 1 to 4.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum tProcInpType : byte
    {
        tPIT_Undef = 0,
        tPIT_Temperature,
        tPIT_CurrentLoop,
        tPIT_Voltage,
        tPIT_Binary,
    }
}
