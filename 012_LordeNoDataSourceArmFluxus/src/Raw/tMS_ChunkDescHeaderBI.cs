/*
 * Wraps a single ChunkDescHeaderBI_t in a byte-packed struct, adding no fields of its own.
 */
using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tMS_ChunkDescHeaderBI
    {
        internal ChunkDescHeaderBI_t m;
    }
}
