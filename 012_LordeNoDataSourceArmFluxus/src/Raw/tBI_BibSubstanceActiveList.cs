/*
 * Packed 269-byte list: a uint, one byte, 4 bytes, a uint Count and 64 uint Desc slots.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_BibSubstanceActiveList
    {
        internal uint InfoOptBits;

        internal byte Activated;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        internal byte[] Reserved;

        internal uint Count;

        /// <summary>
        /// Desc always marshals as 64 entries, 256 bytes, whatever Count holds.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.U4)]
        internal uint[] Desc;
    }
}
