/*
 * Packed liquid settings whose marshalled size is 31 bytes: 1 + 12 (three uints) + 4 + 8
 * (reference conditions) + 6 one-byte fields, with no alignment padding.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct sAllLiquid_t
    {
        internal byte Signature;

        internal uint AllLiq_InfoOptBits;

        internal uint Abilities;

        internal uint Visibilities;

        internal float SoundSpeedRange;

        internal sHPIReferenceConditions_t InternalRefConditions;

        /// <summary>
        /// Both source fields use the one-byte eHPIMSlopeOrDecisionSrc_t, so each holds a code from
        /// 0x0 to 0x17.
        /// </summary>
        internal eHPIMSlopeOrDecisionSrc_t BatchSlopeSrc;

        internal eHPIMSlopeOrDecisionSrc_t FluidDecisionSrc;

        /// <summary>
        /// These four flags are plain bytes, not bool, so their raw value is carried without
        /// conversion.
        /// </summary>
        internal byte DetectFluidAfterNewBatch;

        internal byte AlwaysDetectFluid;

        internal byte AlwaysSortTable;

        internal byte ForceExtOnlyIfBatchIsStable;
    }
}
