/*
 * Sixteen raw serial-number bytes followed by an APType_t; the bytes are not converted to text
 * when marshalled.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_APCardInfo
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] SerialNumber;

        internal APType_t APType;
    }
}
