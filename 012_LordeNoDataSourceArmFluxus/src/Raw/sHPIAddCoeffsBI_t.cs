/*
 * A 4-byte uint followed by 124 raw bytes, 128 bytes in all; uCoeffs is kept uninterpreted here.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sHPIAddCoeffsBI_t
    {
        internal uint InfoOptBits;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 124)]
        public byte[] uCoeffs;
    }
}
