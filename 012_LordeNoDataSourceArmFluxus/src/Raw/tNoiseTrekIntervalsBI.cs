/*
 * Describes an 8-byte packed block of four unsigned 16-bit timing values: two timeouts and then
 * two times, in that order.
 */
using System;
using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tNoiseTrekIntervalsBI
    {
        internal UInt16 TTtoNT_Timeout;
        internal UInt16 NTtoTT_Timeout;
        internal UInt16 CheckTTfromNT_Time;
        internal UInt16 KeepChecking_Time;
    }
}
