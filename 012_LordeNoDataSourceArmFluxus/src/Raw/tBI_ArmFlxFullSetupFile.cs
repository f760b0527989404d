/*
 * A 32-byte blob header followed by the 332-byte setup header, 364 bytes in all.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_ArmFlxFullSetupFile
    {
        internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;

        internal tBI_ArmFlxFullSetupHeader ArmFlxFullSetup;
    }
}
