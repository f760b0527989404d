/*
 * A 4-byte language ID plus 25 ushort name units, 54 bytes in all; Name is marshalled as numbers,
 * not as a string.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_BibLocalizedName
    {
        internal uint LangID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25, ArraySubType = UnmanagedType.U2)]
        internal ushort[] Name;
    }
}
