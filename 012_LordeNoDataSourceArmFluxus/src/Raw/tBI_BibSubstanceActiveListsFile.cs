/*
 * Exactly 1024 bytes when marshalled: the 32-byte blob header, the 606-byte lists block and 386
 * trailing bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_BibSubstanceActiveListsFile
    {
        internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;

        internal tBI_BibSubstanceActiveLists Data;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 386)]
        internal byte[] Reserved;
    }
}
