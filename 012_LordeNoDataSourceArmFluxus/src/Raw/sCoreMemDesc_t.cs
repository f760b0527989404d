/*
 * Packed 19-byte memory descriptor: three uints, four single-byte fields and a 3-byte array, with
 * no alignment padding because Pack is 1.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sCoreMemDesc_t
    {
        internal uint ui32InfoOptBits;

        internal uint ui32MemSizekByte;

        internal uint ui32MemStartAddr;

        internal byte ui8MemType;

        internal byte ui8IsReadableDirect;

        internal byte ui8IsWriteableDirect;

        internal byte ui8MemBusWidthByte;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        internal byte[] ui8ReservedArr;
    }
}
