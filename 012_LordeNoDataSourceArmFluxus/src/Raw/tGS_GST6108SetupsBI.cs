/*
 * Describes a fixed, byte-packed binary block of settings: an option bitfield, a trouble-shooter
 * flag, two unit selections and two byte thresholds, followed by a 49-byte reserved tail.
 */
using System;
using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tGS_GST6108SetupsBI
    {
        // GS_GST6108:
        internal UInt32 InfoOptBits;
        // Trouble Shooter
        internal byte TroubleShooterEnabled;
        // C48 par.extra
        // globale C48- Parameters:
        internal tEnumUnitVolumeFlow C48VolumeFlowUnit;
        internal tEnumUnitFlowVelocity C48FlowVelocityUnit;
        // Delta -Fl-Temp Schwelle
        internal byte C48DeltaFlTempTrig;
        // C48 Streu Schwelle
        internal byte C48StreuSchwelle;
        /// <summary>
        /// Inline fixed-size padding; keep SizeConst at 49 so the block's byte length stays
        /// unchanged.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
        internal byte[] Reserved;
    }
}
