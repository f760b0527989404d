/*
 * Describes a byte-packed binary block holding an option bitfield followed by one user-level enum
 * value.
 */
using System;
using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tGS_UserLevelBI
    {
        internal UInt32 InfoOptBits;
        internal tEnumUserLevel UserLevel;	// 1 .. 5
    }
}
