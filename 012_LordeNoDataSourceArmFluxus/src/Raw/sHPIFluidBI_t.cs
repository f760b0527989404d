/*
 * Wraps sHPIFluid_t and appends 31 bytes, so the block size is the fluid record's size plus 31.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sHPIFluidBI_t
    {
        internal sHPIFluid_t HPIFluid;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        internal byte[] Reserved;
    }
}
