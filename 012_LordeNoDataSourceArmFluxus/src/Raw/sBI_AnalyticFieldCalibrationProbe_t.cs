/*
 * Per-probe calibration record laid out byte for byte with Pack = 1, so each field starts right
 * after the previous one with no padding; inserting, removing or resizing a field shifts every
 * later offset and breaks the match with the stored data.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sBI_AnalyticFieldCalibrationProbe_t
    {
        internal uint InfoOptBits;

        internal byte ChanCode;

        internal byte IsValid;

        internal ushort Year;

        internal uint MeasureStart;

        internal uint ProbeTime;

        internal tBI_DescAndHash FluidDesc;

        /// <summary>
        /// Ten 16-byte sAnaProbeBI_t entries, 160 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.Struct)]
        internal sAnaProbeBI_t[] Probes;

        /// <summary>
        /// Each sMRStatAndValBI_t here takes 9 bytes: a one-byte status, then an unaligned double.
        /// </summary>
        internal sMRStatAndValBI_t Probe_K;

        internal byte SelectedRange1n;

        internal tKnzResultIs AnalyticSelector;

        internal float AnalyticDefault;

        internal tKnzResultIs MagicHelperIs;

        internal float MagicDefault;

        internal sMRStatAndValBI_t RealProbeValue;

        /// <summary>
        /// MeasPointName, MeasPointID and ProbeName hold 16-bit units, not bytes: 16 units take 32
        /// bytes and 25 units take 50.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.U2)]
        internal ushort[] MeasPointName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.U2)]
        internal ushort[] MeasPointID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25, ArraySubType = UnmanagedType.U2)]
        internal ushort[] ProbeName;

        internal uint ProbeNumber;

        internal tBI_AnalyticsCorrection UsedCorrections;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25, ArraySubType = UnmanagedType.U2)]
        internal ushort[] UserSubstName;

        internal tNormConditionsBI sUserRefConditions;

        /// <summary>
        /// These 107 bytes count toward the marshalled size, so the record length depends on them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 107)]
        internal byte[] Reserved;
    }
}
