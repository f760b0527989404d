/*
 * Packed calibration image: a 32-byte blob header and 36 more header bytes come before an array of
 * 64 probe records.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sBI_AnalyticFieldCalibrationFile_t
    {
        internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;

        internal byte NextFreeSlot;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        internal byte[] ReservedHeader;

        internal byte CountOfItems;

        internal ushort SizeOfItem;

        internal byte Reserved;

        /// <summary>
        /// SizeConst fixes the array at 64 entries, independent of the CountOfItems and SizeOfItem
        /// values stored above it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.Struct)]
        internal sBI_AnalyticFieldCalibrationProbe_t[] AnalyticProbes;
    }
}
