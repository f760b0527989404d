using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.Definitions.Units;

namespace LordeNo.DataSource.Common
{
    /// <summary>
    /// Noise-tracking settings of a physical channel, mapped onto a PhysicalChannelNoiseTrek
    /// record.
    /// </summary>
    internal class Noisetrek : ModelBase, INoisetrek
    {
        private readonly PhysicalChannelNoiseTrek m_NoiseTrek;

        public Noisetrek(PhysicalChannelNoiseTrek noiseTrek, DataChangedHandler dataChangedHandler) : base(dataChangedHandler) {
            m_NoiseTrek = noiseTrek;
            Usage = new FluxusProperty<EUsage>(
                name:"Usage",
                setter:v=>SetValue(ref m_NoiseTrek.Usage_enum, (uint)v),
                getter:()=>m_NoiseTrek.Usage_enum.From(),
                defaultProperty: ArmFluxusDefaults.Usages.NoiseTrek.AsEUsage
            );
            // The mode is stored as a uint and cast back without validation; the default is Off.
            NoiseTrekMode = new FluxusProperty<ENoiseTrekMode>(
                name: "NoiseTrekMode",
                setter: v => SetValue(ref m_NoiseTrek.NoiseTrekMode_ENUM, (uint)v),
                getter: () => (ENoiseTrekMode)m_NoiseTrek.NoiseTrekMode_ENUM,
                defaultProperty: new CustomDefaultContainer<ENoiseTrekMode>(ENoiseTrekMode.Off)
            );

            // The four timeouts are whole seconds, each clamped to its own range and defaulting to
            // zero.
            TTtoNT = new QualifiedFluxusProperty<uint>(
                name: "TTtoNT",
                setter: v => SetValue(ref m_NoiseTrek.TTtoNT, v),
                getter: () => m_NoiseTrek.TTtoNT,
                boundedness: ArmFluxusDefaults.MinMax.NtTTtoNtTimeout.AsUInt,
                qualification: Time.Seconds0Prec,
                defaultProperty: ArmFluxusDefaults.Values.User.UnsignedIntZero
            );

            NTtoTT = new QualifiedFluxusProperty<uint>(
                name: "NTtoTT",
                setter: v => SetValue(ref m_NoiseTrek.NTtoTT, v),
                getter: () => m_NoiseTrek.NTtoTT,
                boundedness: ArmFluxusDefaults.MinMax.NtNTtoTtTimeout.AsUInt,
                qualification: Time.Seconds0Prec,
                defaultProperty: ArmFluxusDefaults.Values.User.UnsignedIntZero
            );

            CheckTT = new QualifiedFluxusProperty<uint>(
                name: "CheckTT",
                setter: v => SetValue(ref m_NoiseTrek.CheckTT, v),
                getter: () => m_NoiseTrek.CheckTT,
                boundedness: ArmFluxusDefaults.MinMax.NtCheckTTfromNtTime.AsUInt,
                qualification: Time.Seconds0Prec,
                defaultProperty: ArmFluxusDefaults.Values.User.UnsignedIntZero
            );

            KeepChecking = new QualifiedFluxusProperty<uint>(
                name: "KeepChecking",
                setter: v => SetValue(ref m_NoiseTrek.KeepChecking, v),
                getter: () => m_NoiseTrek.KeepChecking,
                boundedness: ArmFluxusDefaults.MinMax.NtKeepCheckingTime.AsUInt,
                qualification: Time.Seconds0Prec,
                defaultProperty: ArmFluxusDefaults.Values.User.UnsignedIntZero
            );
        }

        public IFluxusProperty<EUsage> Usage { get; private set; }
        public IFluxusProperty<ENoiseTrekMode> NoiseTrekMode { get; private set; }
        public IQualifiedFluxusProperty<uint> TTtoNT { get; private set; }
        public IQualifiedFluxusProperty<uint> NTtoTT { get; private set; }
        public IQualifiedFluxusProperty<uint> CheckTT { get; private set; }
        public IQualifiedFluxusProperty<uint> KeepChecking { get; private set; }
    }
}
