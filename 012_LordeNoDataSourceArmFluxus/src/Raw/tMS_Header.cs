/*
 * Wraps a single MSHeaderBI_t in a byte-packed struct with no other fields.
 */
using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tMS_Header
    {
        internal MSHeaderBI_t m;
    }
}
