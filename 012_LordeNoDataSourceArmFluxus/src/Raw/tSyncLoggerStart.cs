/*
 * Describes a 4-byte packed block: one byte, a two-byte inline array, then another byte, in that
 * order.
 */
using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tSyncLoggerStart
    {
        internal byte ModeMinutes;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        internal byte[] TriggerSource;
        internal byte ChanID;
    }
}
