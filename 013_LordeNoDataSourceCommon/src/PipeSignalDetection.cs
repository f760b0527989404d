/*
 * Exposes the pipe-signal-detection section of a physical channel as a usage selector plus
 * absolute and relative thresholds. Each is backed by lambdas that read and write the wrapped
 * generated object. Usage is kept as a uint and read back through EUsg.From. Both thresholds are
 * qualified doubles with their own MinMax bounds, a metres-per-second unit and defaults from
 * ArmFluxusDefaults.Values.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using static LordeNo.Definitions.Units;

namespace LordeNo.DataSource.Common
{
    internal class PipeSignalDetection : ModelBase, IPipeSignalDetection
    {
        private readonly PhysicalChannelSignalPipeSignalDetection m_SignalDetection;
        public PipeSignalDetection(PhysicalChannelSignalPipeSignalDetection physicalChannelSignalDetection, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            // Dereferenced by every lambda below. Signal creates this section when it is missing,
            // so it is non-null when built from there.
            m_SignalDetection = physicalChannelSignalDetection;

            Usage   = 
            new FluxusProperty<EUsage>(
            nameof (Usage),
            value => SetValue (ref m_SignalDetection.Usage_enum, (uint)value),
            () => EUsg.From(m_SignalDetection.Usage_enum),
            ArmFluxusDefaults.Usages.Psd.AsEUsage);

            ThresholdAbsolute   =
            new QualifiedFluxusProperty<double>(
            nameof (ThresholdAbsolute),
            value => SetValue(ref m_SignalDetection.ThresholdAbs, value),
            () => m_SignalDetection.ThresholdAbs,
            ArmFluxusDefaults.MinMax.CalPsdThresholdAbs.AsDouble,
            SoundSpeed.MeterPerSecond2Prec,
            ArmFluxusDefaults.Values.PsdSchwelleAbs.AsDouble);

            // The name passed is the literal "TresholdRelative", not nameof, so anything that
            // finds this property by name must use that spelling.
            ThresholdRelative   =
            new QualifiedFluxusProperty<double>(
            "TresholdRelative",
            value => SetValue(ref m_SignalDetection.ThresholdRel, value),
            () => m_SignalDetection.ThresholdRel,
            ArmFluxusDefaults.MinMax.CalPsdThresholdRel.AsDouble,
            SoundSpeed.MeterPerSecond2Prec,
            ArmFluxusDefaults.Values.PsdSchwelleRel.AsDouble);
        }

        public IFluxusProperty<EUsage> Usage
        {
            private set;
            get;
        }

        public IQualifiedFluxusProperty<double> ThresholdAbsolute
        {
            private set;
            get;
        }
        public IQualifiedFluxusProperty<double> ThresholdRelative
        {
            private set;
            get;
        }
    }
}
