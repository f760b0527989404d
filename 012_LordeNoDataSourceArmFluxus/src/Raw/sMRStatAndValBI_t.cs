/*
 * Nine packed bytes: a one-byte eMRStatusBI_t, then a double at offset 1, unaligned.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sMRStatAndValBI_t
    {
        internal eMRStatusBI_t Status;

        internal double Value;
    }
}
