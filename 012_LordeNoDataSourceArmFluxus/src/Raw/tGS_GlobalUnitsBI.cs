/*
 * Describes a byte-packed binary block of global unit choices: an option bitfield, a
 * normalized-volume prefix, then one enum field per physical quantity, closed by an 18-byte
 * reserved tail.
 */
using System;
using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    /// <summary>
    /// Sequential layout with Pack = 1 places fields back to back in declaration order, so
    /// reordering or inserting a field shifts every later byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tGS_GlobalUnitsBI
    {
        internal UInt32 InfoOptBits;
        // normalized Volumen flows:
        internal tEnumNormStdModePrefix NormStdModePrefix; // see BI_NormVolumenflowPrefix
        // Units:
        internal tEnumUnit_Temperature UnitTemperature;
        internal tEnumUnit_Pressure UnitPressure;
        internal tEnumUnit_Length UnitLength;
        // Physical  units:
        internal tEnumUnit_SoundSpeed UnitSoundSpeed;
        internal tEnumUnit_Density UnitDensity;
        internal tEnumUnit_ViscosityKIN UnitViscosityKIN;
        internal tEnumUnit_ViscosityDYN UnitViscosityDYN;
        internal tEnumUnit_Damping UnitDamping;
        internal tEnumUnit_Conductance UnitConductance;
        internal BarrelMode_t BarrelMode;
        internal UnitArea_t UnitArea;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        internal byte[] Reserved;
    }
}
