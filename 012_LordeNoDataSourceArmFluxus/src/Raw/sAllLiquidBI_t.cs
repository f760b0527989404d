/*
 * Wraps sAllLiquid_t (31 packed bytes) with 93 bytes after it, giving a fixed 124-byte marshalled
 * block.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sAllLiquidBI_t
    {
        internal sAllLiquid_t AllLiquid;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 93)]
        internal byte[] Reserved;
    }
}
