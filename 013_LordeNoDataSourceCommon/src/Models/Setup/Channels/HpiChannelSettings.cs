/*
 * Adapts a PhysicalChannelHPI record into typed property objects, each built from a getter and
 * setter lambda over one field of the record. The lambdas capture the hpi parameter, and every
 * write goes through SetValue from the base class, which was given the change handler. Each
 * property converts between its exposed type (an enum or a double) and the field's stored numeric
 * type. The slope threshold's unit and source are fixed once, during construction, from the
 * record's SlopeThresholdIs value, so a later change to that field alters neither the unit nor the
 * exposed source.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Fluxus;
using LordeNo.Definitions;

namespace LordeNo.DataSource.Common.Models.Setup.Channels
{
    internal class HpiChannelSettings : ModelBase, IHpiChannelSettings
    {
        public HpiChannelSettings(PhysicalChannelHPI hpi, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            // The enum is stored as a uint and cast back on read, with the enum's default value
            // given as the default.
            FluidSelectionMode = new FluxusProperty<EFluidSelectionMode>(
                "FluidSelectionMode",
                v => SetValue(ref hpi.FluidSelector, (uint)v),
                () => (EFluidSelectionMode)hpi.FluidSelector,
                new ArmFluxus.CustomDefaultContainer<EFluidSelectionMode>(default(EFluidSelectionMode)));

            // Reads convert the stored uint with EUsg.From rather than a plain cast, while writes
            // cast the enum straight to uint.
            AlwaysDetectFluid = new FluxusProperty<EUsage>(
                "AlwaysDetectFluid",
                v => SetValue(ref hpi.AlwaysDetectFluid, (uint)v),
                () => ArmFluxus.EUsg.From(hpi.AlwaysDetectFluid),
                ArmFluxus.ArmFluxusDefaults.Usages.HpIalwaysDetectFluid.AsEUsage);

            DetectFluidAfterNewBatch = new FluxusProperty<EUsage>(
                "DetectFluidAfterNewBatch",
                v => SetValue(ref hpi.DetectFluidAfterNewBatch, (uint)v),
                () => ArmFluxus.EUsg.From(hpi.DetectFluidAfterNewBatch),
                ArmFluxus.ArmFluxusDefaults.Usages.HPIDetectFluidAfterNewBatch.AsEUsage);

            ForceExtOnlyIfBatchIsStable = new FluxusProperty<EUsage>(
                "ForceExtOnlyIfBatchIsStable",
                v => SetValue(ref hpi.ForceExtOnlyIfBatchIsStable, (uint)v),
                () => ArmFluxus.EUsg.From(hpi.ForceExtOnlyIfBatchIsStable),
                ArmFluxus.ArmFluxusDefaults.Usages.HPiForceExtOnlyIfBatchIsStable.AsEUsage);

            // Writing narrows the double to ushort, so any fractional part is dropped: 2.7 is
            // stored as 2. The min/max pair and the seconds unit accompany the value.
            SlopeDamping = new QualifiedFluxusProperty<double>(
                "SlopeDamping",
                v => SetValue(ref hpi.SlopeDamping, (ushort)v),
                () => hpi.SlopeDamping,
                ArmFluxus.ArmFluxusDefaults.MinMax.HPISlopeDamping.AsDouble,
                Units.Time.Seconds0Prec,
                ArmFluxus.ArmFluxusDefaults.Values.User.DoubleZero);

            // Exposed as GlitchInterval but backed by the SlopeGlitchInterval field, with the same
            // ushort narrowing on write.
            GlitchInterval = new QualifiedFluxusProperty<double>(
                "GlitchInterval",
                v => SetValue(ref hpi.SlopeGlitchInterval, (ushort)v),
                () => hpi.SlopeGlitchInterval,
                ArmFluxus.ArmFluxusDefaults.MinMax.HPISlopeGlitchInterval.AsDouble,
                Units.Time.Seconds0Prec,
                ArmFluxus.ArmFluxusDefaults.Values.User.DoubleZero);

            // Exposed as MinDuration but backed by the SlopeStretchInterface field, with the same
            // ushort narrowing on write.
            MinDuration = new QualifiedFluxusProperty<double>(
                "MinDuration",
                v => SetValue(ref hpi.SlopeStretchInterface, (ushort)v),
                () => hpi.SlopeStretchInterface,
                ArmFluxus.ArmFluxusDefaults.MinMax.HPISlopeStretchInterface.AsDouble,
                Units.Time.Seconds0Prec,
                ArmFluxus.ArmFluxusDefaults.Values.User.DoubleZero);

            // The raw field is cast straight to the enum, so a stored number with no matching
            // member still passes through. The source picks the GPP, and the GPP picks the unit
            // for SlopeThreshold.
            var slopeSource = (EHpiSourceType)hpi.SlopeThresholdIs;
            var gpp = Units.GetHpiSlopeSourceGPP(slopeSource);
            var unit = Units.GetDefaultGPPUnit(gpp);
            // Unlike the ushort properties, the field is a float, so writes keep fractions but
            // lose double precision.
            SlopeThreshold = new QualifiedFluxusProperty<double>(
                "SlopeThreshold",
                v => SetValue(ref hpi.SlopeThreshold, (float)v),
                () => hpi.SlopeThreshold,
                ArmFluxus.ArmFluxusDefaults.MinMax.HPISlopeThreshold.AsDouble,
                unit,
                ArmFluxus.ArmFluxusDefaults.Values.User.DoubleZero);
            // Holds the value captured above rather than a getter, so it stays the same as the
            // SlopeThreshold unit chosen from it.
            SlopeThresholdSource = new ReadOnlyFluxusProperty<EHpiSourceType>(
                "SlopeThresholdSource",
                slopeSource,
                null);
        }

        /// <summary>
        /// Each property has a private setter and is assigned only in the constructor.
        /// </summary>
        public IFluxusProperty<EFluidSelectionMode> FluidSelectionMode { get; private set; }
        public IFluxusProperty<EUsage> AlwaysDetectFluid { get; private set; }
        public IFluxusProperty<EUsage> DetectFluidAfterNewBatch { get; private set; }
        public IFluxusProperty<EUsage> ForceExtOnlyIfBatchIsStable { get; private set; }
        public IQualifiedFluxusProperty<double> SlopeDamping { get; private set; }
        public IQualifiedFluxusProperty<double> GlitchInterval { get; private set; }
        public IQualifiedFluxusProperty<double> MinDuration { get; private set; }
        public IQualifiedFluxusProperty<double> SlopeThreshold { get; private set; }
        public IReadOnlyFluxusProperty<EHpiSourceType> SlopeThresholdSource { get; private set; }
    }
}
