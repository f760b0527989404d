/*
 * Packed boot record: a uint version, the current bank index and a switched flag, then two
 * tBI_FWBank entries starting at offset 6.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_BootParams
    {
        internal uint ui32BootVersion;

        internal byte ui8BankCurIdx;

        internal byte ui8BankWasSwitched;

        internal tBI_FWBank FWBank_0;

        internal tBI_FWBank FWBank_1;
    }
}
