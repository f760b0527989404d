/*
 * Exposes one physical channel's override and usage settings as named properties with their own
 * defaults, all backed by fields of a single wrapped PhysicalChannelOverrideUsage_ENUM. The
 * constructor stores that object and builds each property from a pair of lambdas. The setter casts
 * the incoming value to the field's type and writes it through the inherited SetValue. The getter
 * reads the field back and converts it, mostly through EUsg.From. The change handler is handed to
 * ModelBase, so writes route through the base class. Two of the properties are wrapped in Optional
 * together with the import flag.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    internal class OverrideUsage : ModelBase, IOverrideUsage
    {
        /// <summary>
        /// Backing store for every property; the getter and setter lambdas reach it through this
        /// instance, so each read returns the field's current value rather than one captured at
        /// construction.
        /// </summary>
        private readonly PhysicalChannelOverrideUsage_ENUM m_PhysicalChannelOverrideUsageEnum;
        /// <summary>
        /// Used only to decide how WindowAdjustUsage and Sound2TempUsage are exposed through
        /// Optional.
        /// </summary>
        private readonly bool m_IsV25Imported;

        public OverrideUsage(
            PhysicalChannelOverrideUsage_ENUM physicalChannelOverrideUsageEnum, 
            bool isV25Imported, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_PhysicalChannelOverrideUsageEnum = physicalChannelOverrideUsageEnum;
            m_IsV25Imported = isV25Imported;

            // The mode is written as a uint, but the getter narrows through byte before the enum
            // cast, so only the low 8 bits count: a stored 0x105 reads back as mode 5. The default
            // is mode 0.
            StartMeasMode = new FluxusProperty<EStartMeasureMode>(
                "StartMeasMode",
                v => SetValue(ref m_PhysicalChannelOverrideUsageEnum.StartMeasMode_enum, (uint)v),
                () => (EStartMeasureMode)(byte)m_PhysicalChannelOverrideUsageEnum.StartMeasMode_enum,
                new CustomDefaultContainer<EStartMeasureMode>((EStartMeasureMode)0));

            StartMeasModeOnlyThisMode = new FluxusProperty<bool>(
                "StartMeasModeOnlyThisMode",
                v => SetValue(ref m_PhysicalChannelOverrideUsageEnum.isStartMeasModeOnlyThisMode, v),
                () => m_PhysicalChannelOverrideUsageEnum.isStartMeasModeOnlyThisMode,
                ArmFluxusDefaults.Values.User.BoolFalse);

            // Usage values are written as the enum's uint value and read back through EUsg.From.
            // The same pattern repeats for each usage property below, each with its own default
            // from ArmFluxusDefaults.Usages.
            GasMeasureUsage = new FluxusProperty<EUsage>(
                "GasMeasureUsage",
                v => SetValue(ref m_PhysicalChannelOverrideUsageEnum.GasMeasure_usage, (uint)v),
                () => EUsg.From(m_PhysicalChannelOverrideUsageEnum.GasMeasure_usage),
                ArmFluxusDefaults.Usages.GasMeasure.AsEUsage);

            HPIMeasureUsage = new FluxusProperty<EUsage>(
                "HPIMeasureUsage",
                v => SetValue(ref m_PhysicalChannelOverrideUsageEnum.HPIMeasure_usage, (uint)v),
                () => EUsg.From(m_PhysicalChannelOverrideUsageEnum.HPIMeasure_usage),
                ArmFluxusDefaults.Usages.HPIMeasure.AsEUsage);

            PigDetectionUsage = new FluxusProperty<EUsage>(
                "PigDetectionUsage",
                v => SetValue(ref m_PhysicalChannelOverrideUsageEnum.PigDetection_usage, (uint)v),
                () => EUsg.From(m_PhysicalChannelOverrideUsageEnum.PigDetection_usage),
                ArmFluxusDefaults.Usages.PigDetection.AsEUsage);

            // Unlike the other usages, this default comes from GetDefaultUsage, which is given the
            // field's value at construction time. It is evaluated once here and does not follow
            // later writes to the field.
            SiCNRUsage = new FluxusProperty<EUsage>(
                "SiCNRUsage",
                v => SetValue(ref m_PhysicalChannelOverrideUsageEnum.SiCNR_usage, (uint)v),
                () => EUsg.From(m_PhysicalChannelOverrideUsageEnum.SiCNR_usage),
                ArmFluxusDefaults.Usages.GetDefaultUsage(m_PhysicalChannelOverrideUsageEnum.SiCNR_usage, ArmFluxusDefaults.Usages.SiCNR));

            // Built in every case, then wrapped in Optional with m_IsV25Imported as the second
            // argument, so the flag given to the constructor decides how callers see this
            // property. Sound2TempUsage below follows the same rule.
            WindowAdjustUsage = new Optional<IFluxusProperty<EUsage>>(new FluxusProperty<EUsage>(
                "WindowAdjustUsage",
                v => SetValue(ref m_PhysicalChannelOverrideUsageEnum.WindowAdjust_usage, (uint)v),
                () => EUsg.From(m_PhysicalChannelOverrideUsageEnum.WindowAdjust_usage),
                ArmFluxusDefaults.Usages.WindowAdjust.AsEUsage), m_IsV25Imported);

            Sound2TempUsage = new Optional<IFluxusProperty<EUsage>>(new FluxusProperty<EUsage>(
                "Sound2TempUsage",
                v => SetValue(ref m_PhysicalChannelOverrideUsageEnum.Sound2Temp_usage, (uint)v),
                () => EUsg.From(m_PhysicalChannelOverrideUsageEnum.Sound2Temp_usage),
                ArmFluxusDefaults.Usages.Sound2Temp.AsEUsage), m_IsV25Imported);

            GainDampingUsage = new FluxusProperty<EUsage>(
                "GainDampingUsage",
                v => SetValue(ref m_PhysicalChannelOverrideUsageEnum.GainDamping_usage, (uint)v),
                () => EUsg.From(m_PhysicalChannelOverrideUsageEnum.GainDamping_usage),
                ArmFluxusDefaults.Usages.GainDamping.AsEUsage);

            TlMaxMeanUsage = new FluxusProperty<EUsage>(
                "TlMaxMeanUsage",
                v => SetValue(ref m_PhysicalChannelOverrideUsageEnum.tlMaxMean_usage, (uint)v),
                () => EUsg.From(m_PhysicalChannelOverrideUsageEnum.tlMaxMean_usage),
                ArmFluxusDefaults.Usages.TlMaxMean.AsEUsage);

            TransmEnergyFixedHiUsage = new FluxusProperty<EUsage>(
                "TransmEnergyFixedHiUsage",
                v => SetValue(ref m_PhysicalChannelOverrideUsageEnum.TransmEnergyFixedHi_usage, (uint)v),
                () => EUsg.From(m_PhysicalChannelOverrideUsageEnum.TransmEnergyFixedHi_usage),
                ArmFluxusDefaults.Usages.TransmEnergyFixedHi.AsEUsage);

            // Treated as a usage like the properties above, even though the field name lacks the
            // _usage suffix.
            DSPTurbulentMode = new FluxusProperty<EUsage>(
                "DSPTurbulentMode",
                v => SetValue(ref m_PhysicalChannelOverrideUsageEnum.DSPTurbulentMode, (uint)v),
                () => EUsg.From(m_PhysicalChannelOverrideUsageEnum.DSPTurbulentMode),
                ArmFluxusDefaults.Usages.DSPTurbulentMode.AsEUsage);

            // Boolean fields need no cast, so the value goes to SetValue unchanged, as with
            // StartMeasModeOnlyThisMode.
            HPIAlwaysDetectFluid = new FluxusProperty<bool>(
                "HPIAlwaysDetectFluid",
                v => SetValue(ref m_PhysicalChannelOverrideUsageEnum.HPIAlwaysDetectFluid, v),
                () => m_PhysicalChannelOverrideUsageEnum.HPIAlwaysDetectFluid,
                ArmFluxusDefaults.Usages.HpIalwaysDetectFluid.AsBool);
        }

        /// <summary>
        /// Every property in this class is assigned once in the constructor; the private setters
        /// are not called anywhere else in this class.
        /// </summary>
        public IFluxusProperty<EStartMeasureMode> StartMeasMode { get; private set; }

        public IFluxusProperty<bool> StartMeasModeOnlyThisMode { get; private set; }

        public IFluxusProperty<EUsage> GasMeasureUsage { get; private set; }

        public IFluxusProperty<EUsage> HPIMeasureUsage { get; private set; }

        public IFluxusProperty<EUsage> PigDetectionUsage { get; private set; }

        public IFluxusProperty<EUsage> SiCNRUsage { get; private set; }

        public Optional<IFluxusProperty<EUsage>> WindowAdjustUsage { get; private set; }

        public Optional<IFluxusProperty<EUsage>> Sound2TempUsage { get; private set; }

        public IFluxusProperty<EUsage> GainDampingUsage { get; private set; }

        public IFluxusProperty<EUsage> TlMaxMeanUsage { get; private set; }

        public IFluxusProperty<EUsage> TransmEnergyFixedHiUsage { get; private set; }

        public IFluxusProperty<EUsage> DSPTurbulentMode { get; private set; }

        public IFluxusProperty<bool> HPIAlwaysDetectFluid { get; private set; }
    }
}
