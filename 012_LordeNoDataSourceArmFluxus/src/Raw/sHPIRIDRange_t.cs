/*
 * Packed 13-byte record: one info byte, a 4-byte RID and an 8-byte From/To float range that starts
 * at offset 5.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sHPIRIDRange_t
    {
        internal byte InfoOptBits;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        internal byte[] RID;

        internal sHPIRange_t Range;
    }
}
