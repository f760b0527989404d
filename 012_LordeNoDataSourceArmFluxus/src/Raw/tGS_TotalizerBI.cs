/*
 * Describes a byte-packed 64-byte block of totalizer settings: two 32-bit values, a 16-bit
 * timeout, eight single-byte flags and a 46-byte reserved tail.
 */
using System;
using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tGS_TotalizerBI
    {
        internal UInt32 InfoOptBits;
        internal UInt32 TotalizedPrecision; // up to 6, 0=Fluxus auto
        internal UInt16 TotalizerIncrementTimeout;
        internal byte WrapTotalizingsEnabled;
        internal byte RecallTotalizingsEnabled;
        internal byte Reserved_0;
        internal byte ShowTotalsOnLowerScrollLineEnabled;
        internal byte VolumeAndHeatTotalizingEnabled;
        internal byte ShowQuantityDiffEnabled;
        internal byte ClearTotalsBy3xCEnabled;
        internal byte AutoToggleTotalizerEnabled;
        /// <summary>
        /// Sized so the block totals 64 bytes: 4 + 4 + 2 + 8 flag bytes gives 18, plus 46.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 46)]
        internal byte[] Reserved;
    }
}
