/*
 * Three doubles, 24 bytes, used by sHPIFluid_t for the ASTM1250 special coefficients.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sHPI_ASTM1250_item_t
    {
        internal double K0;

        internal double K1;

        internal double K2;
    }
}
