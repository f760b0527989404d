namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// HPI exclude bands (HPI_EXCLUDE_BANDS_COUNT) of a fluid; the program does not read them. 53
    /// bytes, the size left in the 124 coefficient bytes of sHPIAddCoeffsBI_t that sHPIFluidBI_t
    /// overlays.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sHPIExcludeBands_t
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 53)]
        internal byte[] Data;
    }
}
