/*
 * Fixed 16-byte packed record: a 4-byte RID, a 9-byte status-and-value pair and 3 trailing bytes.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sAnaProbeBI_t
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        internal byte[] RID;

        internal sMRStatAndValBI_t StatAndVal;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        internal byte[] Reserved;
    }
}
