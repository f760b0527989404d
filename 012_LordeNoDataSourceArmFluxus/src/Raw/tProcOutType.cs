/*
 * Byte-sized output kinds: tPOT_Undef is 0 and the others run 1 to 6 in declaration order, so
 * order matters.
 */
using System;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    /// <summary>
    /// Process Output Type
    /// </summary>
    internal enum tProcOutType : byte
    {
        tPOT_Undef = 0,
        tPOT_CurrentLoop,
        tPOT_Voltage,
        tPOT_Frequency,
        tPOT_Binary,
        tPOT_FieldBus,
        tPOT_BinaryCombi,
    }
}
