using System;
using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    /// <summary>
    /// Two packed floats, 8 bytes; the main device mode offsets depend on that size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tNormConditionsBI
    {
        internal Single Temperature;    // normal conditions: Temperature [deg C]
        internal Single Pressure;       // normal conditions: Pressure [barg]
    }
}
