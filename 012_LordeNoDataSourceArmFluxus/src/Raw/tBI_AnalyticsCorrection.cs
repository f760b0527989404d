/*
 * Packed correction block holding a usage code, a float offset, two SoundSpeed floats and 7
 * trailing bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_AnalyticsCorrection
    {
        internal tEnumUsage Usage;

        internal float ResultOffset;

        /// <summary>
        /// SizeConst = 2 with R4 makes SoundSpeed exactly two floats, 8 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.R4)]
        internal float[] SoundSpeed;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        internal byte[] Reserved;
    }
}
