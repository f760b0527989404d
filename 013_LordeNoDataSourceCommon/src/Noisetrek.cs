/*
 * Presents the NoiseTrek settings of a PhysicalChannelNoiseTrek record as six named Fluxus
 * properties. Their lambdas read and write the record's fields in place through SetValue. Usage
 * and mode are stored as uint values and converted back to their enums on read. The four timing
 * values are whole seconds, each with its own min-max box and a zero default. The mode defaults to
 * Manual.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using static LordeNo.Definitions.Units;

namespace LordeNo.DataSource.Common
{
    internal class Noisetrek : ModelBase, INoisetrek
    {
        private readonly PhysicalChannelNoiseTrek m_NoiseTrek;

        public Noisetrek(PhysicalChannelNoiseTrek noiseTrek, DataChangedHandler dataChangedHandler) : base(dataChangedHandler) {
            m_NoiseTrek = noiseTrek;
            Usage = new FluxusProperty<EUsage>(
                unlocalizedName:"Usage",
                setterAction: v=>SetValue(ref m_NoiseTrek.Usage_enum, (uint)v),
                getterFunction: ()=>EUsg.From(m_NoiseTrek.Usage_enum),
                defaultContainer: ArmFluxusDefaults.Usages.NoiseTrek.AsEUsage
            );
            NoiseTrekMode = new FluxusProperty<ENoiseTrekMode>(
                unlocalizedName: "NoiseTrekMode",
                setterAction: v => SetValue(ref m_NoiseTrek.NoiseTrekMode_ENUM, (uint)v),
                getterFunction: () => (ENoiseTrekMode)m_NoiseTrek.NoiseTrekMode_ENUM,
                defaultContainer: new CustomDefaultContainer<ENoiseTrekMode>(ENoiseTrekMode.Manual)
            );

            // The four timing properties differ only in their field and min-max box; all share the
            // Time.Seconds0Prec unit and default to 0.
            TTtoNT = new QualifiedFluxusProperty<uint>(
                unlocalizedName: "TTtoNT",
                setterAction: v => SetValue(ref m_NoiseTrek.TTtoNT, v),
                getterFunction: () => m_NoiseTrek.TTtoNT,
                minMaxBox: ArmFluxusDefaults.MinMax.NtTTtoNtTimeout.AsUInt,
                unit: Time.Seconds0Prec,
                defaultContainer: ArmFluxusDefaults.Values.User.UnsignedIntZero
            );

            NTtoTT = new QualifiedFluxusProperty<uint>(
                unlocalizedName: "NTtoTT",
                setterAction: v => SetValue(ref m_NoiseTrek.NTtoTT, v),
                getterFunction: () => m_NoiseTrek.NTtoTT,
                minMaxBox: ArmFluxusDefaults.MinMax.NtNTtoTtTimeout.AsUInt,
                unit: Time.Seconds0Prec,
                defaultContainer: ArmFluxusDefaults.Values.User.UnsignedIntZero
            );

            CheckTT = new QualifiedFluxusProperty<uint>(
                unlocalizedName: "CheckTT",
                setterAction: v => SetValue(ref m_NoiseTrek.CheckTT, v),
                getterFunction: () => m_NoiseTrek.CheckTT,
                minMaxBox: ArmFluxusDefaults.MinMax.NtCheckTTfromNtTime.AsUInt,
                unit: Time.Seconds0Prec,
                defaultContainer: ArmFluxusDefaults.Values.User.UnsignedIntZero
            );

            KeepChecking = new QualifiedFluxusProperty<uint>(
                unlocalizedName: "KeepChecking",
                setterAction: v => SetValue(ref m_NoiseTrek.KeepChecking, v),
                getterFunction: () => m_NoiseTrek.KeepChecking,
                minMaxBox: ArmFluxusDefaults.MinMax.NtKeepCheckingTime.AsUInt,
                unit: Time.Seconds0Prec,
                defaultContainer: ArmFluxusDefaults.Values.User.UnsignedIntZero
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
