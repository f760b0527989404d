/*
 * Four-byte packed date: a ushort year followed by one-byte month and day.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sParamsDate_t
    {
        internal ushort ui16FWYear;

        internal byte ui8FWMonth;

        internal byte ui8FWDay;
    }
}
