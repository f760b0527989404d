/*
 * Packed 10-byte memory descriptor; its two leading bytes put the uints at offsets 2 and 6.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sCoreRevisedMemDesc_t
    {
        internal byte ui8MemType;

        internal byte ui8InfoBits;

        internal uint ui32MemStartAddr;

        internal uint ui32MemSizekByte;
    }
}
