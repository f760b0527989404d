/*
 * Packed 606-byte block: a uint, the material and fluid lists of 269 bytes each, and 64 trailing
 * bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_BibSubstanceActiveLists
    {
        internal uint InfoOptBits;

        internal tBI_BibSubstanceActiveList MaterialList;

        internal tBI_BibSubstanceActiveList FluidList;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        internal byte[] Reserved;
    }
}
