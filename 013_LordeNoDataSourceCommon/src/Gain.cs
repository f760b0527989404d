/*
 * Exposes the signal-gain section of a physical channel as two property objects whose setter and
 * getter lambdas read and write the fields of the wrapped generated object on each call, so no
 * value is cached here. Usage is stored as a uint, cast on write and read back through EUsg.From.
 * GainToInvalid is a qualified double with a MinMax entry, a decibel unit and a zero default.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using static LordeNo.Definitions.Units;

namespace LordeNo.DataSource.Common
{
    internal class Gain : ModelBase, IGain
    {
        /// <summary>
        /// Held for the wrapper's lifetime and dereferenced by both lambdas on every read and
        /// write, so it must be non-null. Signal guarantees this.
        /// </summary>
        private readonly PhysicalChannelSignalGain m_SignalGain;
        public Gain(PhysicalChannelSignalGain physicalChannelSignalGain, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_SignalGain = physicalChannelSignalGain;

            Usage   = 
            new FluxusProperty<EUsage>(
            nameof (Usage),
            value => SetValue (ref m_SignalGain.Usage_enum, (uint)value),
            () => EUsg.From(m_SignalGain.Usage_enum),
            ArmFluxusDefaults.Usages.GainToInvalid.AsEUsage);

            GainToInvalid   =
            new QualifiedFluxusProperty<double>(
            nameof (GainToInvalid),
            value => SetValue(ref m_SignalGain.GainToInvalid, value),
            () => m_SignalGain.GainToInvalid,
            ArmFluxusDefaults.MinMax.SignalGainToInvalid.AsDouble,
            NoiseRate.Decibel2Prec,
            ArmFluxusDefaults.Values.User.DoubleZero);
        }
        
        public IFluxusProperty<EUsage> Usage
        {
            private set;
            get;
        }

        public IQualifiedFluxusProperty<double> GainToInvalid
        {
            private set;
            get;
        }
    }
}
