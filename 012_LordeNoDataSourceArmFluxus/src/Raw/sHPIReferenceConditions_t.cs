/*
 * Eight-byte pair of floats, Temperature then Pressure, embedded in sAllLiquid_t.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sHPIReferenceConditions_t
    {
        internal float Temperature;

        internal float Pressure;
    }
}
