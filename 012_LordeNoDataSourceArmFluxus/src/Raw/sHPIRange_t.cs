/*
 * Eight-byte pair of floats, From then To, with no padding.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sHPIRange_t
    {
        internal float From;

        internal float To;
    }
}
