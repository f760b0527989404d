/*
 * Packed material-property record: description and hash, two uint bit fields, four tBI_CoeffCont
 * blocks for long and transverse values, and a final float Roughness.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_BibMaterialProps
    {
        internal tBI_DescAndHash DescAndHash;

        internal uint InfoBits;

        internal uint PropertyBits;

        internal tBI_CoeffCont SoundSpeedLong;

        internal tBI_CoeffCont SoundSpeedTrans;

        internal tBI_CoeffCont DampLong;

        internal tBI_CoeffCont DampTrans;

        internal float Roughness;
    }
}
