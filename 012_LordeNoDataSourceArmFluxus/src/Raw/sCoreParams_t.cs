namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Core (memory) parameters of the device; the program does not read them. 672 bytes, the size
    /// left by DEVICE_DESCRIPTION_FILE_SIZE for this record in tBI_DeviceDescription.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sCoreParams_t
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 672)]
        internal byte[] Data;
    }
}
