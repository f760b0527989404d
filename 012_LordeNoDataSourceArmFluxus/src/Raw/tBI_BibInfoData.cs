/*
 * Eight packed bytes made of four ushorts; CreatedDMY and LastModifiedDMY are each one 16-bit
 * value.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_BibInfoData
    {
        internal ushort ReferenceID;

        internal ushort CreatedDMY;

        internal ushort LastModifiedDMY;

        internal ushort Password;
    }
}
