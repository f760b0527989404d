/*
 * Packed 32-byte header made of 4+4+2+2+4+4+4+8 bytes; the setup, calibration and substance-list
 * images each embed it at offset 0, so their own fields start at offset 32.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_ArmFlxBlobHeader
    {
        internal uint BlobSize;

        internal uint MagicNumber;

        internal ushort Checksum;

        internal ushort ReserveMyBabe;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        internal byte[] Header;

        internal uint Version;

        internal uint UsedDataSize;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        internal byte[] Reserved;
    }
}
