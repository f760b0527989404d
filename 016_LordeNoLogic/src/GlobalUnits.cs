/*
 * Exposes the transmitter's global unit selections as transmitter values held in this container.
 * Initialize builds nine unit values. Each has a getter that reads the current unit id from the
 * IGlobalUnits source, a setter that passes a new id to SetUnitId with the matching GPP quantity,
 * the source's default id, and a formatter that turns an id into a localized unit name. The
 * volume-flow prefix is built straight from the source's own setting instead. The constructor
 * stores the source before calling Initialize because every one of these reads goes through
 * m_GlobalUnits.
 */
namespace LordeNo.Logic
{
    using LordeNo.Configuration.Manager;
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.DataSource;
    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Common;
    using LordeNo.Logic.Contracts;
    using LordeNo.Localization;
    using LordeNo.MediaLibraries;

    public class GlobalUnits : TransmitterItemContainerBase, ILogicGlobalUnits
    {
        /// <summary>
        /// Source for every unit. The getter and setter lambdas built in Initialize capture this
        /// object and read or write through it each time they run, while each default value is read
        /// once during Initialize.
        /// </summary>
        private readonly IGlobalUnits m_GlobalUnits;

        public GlobalUnits(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IGlobalUnits globalUnits)
            : base(container, nameLocalizationInfo, true)
        {
            // Must be set before Initialize, which dereferences it for every default; a null
            // source throws there.
            m_GlobalUnits = globalUnits;
            Initialize();
        }

        #region ILogicGlobalUnits Members

        public ITransmitterValue<uint> UnitTemperature => m_UnitTemperature;

        public ITransmitterValue<uint> UnitPressure => m_UnitPressure;

        public ITransmitterValue<uint> UnitLength => m_UnitLength;

        public ITransmitterValue<uint> UnitSoundSpeed => m_UnitSoundSpeed;

        public ITransmitterValue<uint> UnitViscosityKIN => m_UnitViscosityKin;

        public ITransmitterValue<uint> UnitDensity => m_UnitDensity;

        public ITransmitterValue<uint> UnitDamping => m_UnitDamping;

        public ITransmitterValue<uint> UnitConductance => m_UnitConductance;

        public ITransmitterValue<uint> UnitViscosityDYN => m_UnitViscosityDyn;

        /// <summary>
        /// The only value here typed by an enum instead of a uint unit id.
        /// </summary>
        public ITransmitterValue<EVolumeFlowUnitPrefix> VolumeFlowUnitPrefix => m_VolumeFlowUnitPrefix;

        #endregion

        // Units those values come from the observed transmitter
        private TransmitterValue<uint> m_UnitTemperature;

        private TransmitterValue<uint> m_UnitPressure;

        private TransmitterValue<uint> m_UnitLength;

        private TransmitterValue<uint> m_UnitSoundSpeed;

        private TransmitterValue<uint> m_UnitViscosityKin;

        private TransmitterValue<uint> m_UnitDensity;

        private TransmitterValue<uint> m_UnitDamping;

        private TransmitterValue<uint> m_UnitConductance;

        private TransmitterValue<uint> m_UnitViscosityDyn;

        private TransmitterValue<EVolumeFlowUnitPrefix> m_VolumeFlowUnitPrefix;

        /// <summary>
        /// Builds every value with this container as owner, then registers them; no item is added
        /// until all ten exist.
        /// </summary>
        private void Initialize()
        {
            // In each unit value, the GPP argument of the setter and of the formatter must name
            // the same quantity as the source property the getter reads, or a unit would be
            // written or labelled for the wrong quantity. For example, a new temperature unit id
            // goes to SetUnitId(GPP.Temperature, id), and the same id becomes text through
            // GetLocalizedUnit(GPP.Temperature, id).
            m_UnitTemperature = new TransmitterValue<uint>(
                this,
                Localization.UnitTemperature,
                () => m_GlobalUnits.UnitsUnitTemperature.Value,
                uid => m_GlobalUnits.SetUnitId(GPP.Temperature, uid),
                m_GlobalUnits.UnitsUnitTemperature.DefaultValue,
                id => Helpers.GetLocalizedUnit(GPP.Temperature, id));

            m_UnitPressure = new TransmitterValue<uint>(
                this,
                Localization.UnitPressure,
                () => m_GlobalUnits.UnitsUnitPressure.Value,
                uid => m_GlobalUnits.SetUnitId(GPP.Pressure, uid),
                m_GlobalUnits.UnitsUnitPressure.DefaultValue,
                id => Helpers.GetLocalizedUnit(GPP.Pressure, id));

            // Length alone uses LengthUnitTransmitterValue. The field is still declared as
            // TransmitterValue<uint>, so only members of that base type are reachable through it
            // here.
            m_UnitLength = new LengthUnitTransmitterValue(
                this,
                Localization.UnitLength,
                () => m_GlobalUnits.UnitsUnitLength.Value,
                uid => m_GlobalUnits.SetUnitId(GPP.Length, uid),
                m_GlobalUnits.UnitsUnitLength.DefaultValue,
                id => Helpers.GetLocalizedUnit(GPP.Length, id));

            m_UnitSoundSpeed = new TransmitterValue<uint>(
                this,
                Localization.UnitSoundSpeed,
                () => m_GlobalUnits.UnitsUnitSoundspeed.Value,
                uid => m_GlobalUnits.SetUnitId(GPP.SoundSpeed, uid),
                m_GlobalUnits.UnitsUnitSoundspeed.DefaultValue,
                id => Helpers.GetLocalizedUnit(GPP.SoundSpeed, id));

            m_UnitViscosityKin = new TransmitterValue<uint>(
                this,
                Localization.UnitViscosityKin,
                () => m_GlobalUnits.UnitsUnitViscosityKIN.Value,
                uid => m_GlobalUnits.SetUnitId(GPP.ViscosityKIN, uid),
                m_GlobalUnits.UnitsUnitViscosityKIN.DefaultValue,
                id => Helpers.GetLocalizedUnit(GPP.ViscosityKIN, id));

            m_UnitDensity = new TransmitterValue<uint>(
                this,
                Localization.UnitDensity,
                () => m_GlobalUnits.UnitsUnitDensity.Value,
                uid => m_GlobalUnits.SetUnitId(GPP.Density, uid),
                m_GlobalUnits.UnitsUnitDensity.DefaultValue,
                id => Helpers.GetLocalizedUnit(GPP.Density, id));

            m_UnitDamping = new TransmitterValue<uint>(
                this,
                Localization.UnitDamping,
                () => m_GlobalUnits.UnitsUnitDamping.Value,
                uid => m_GlobalUnits.SetUnitId(GPP.Damping, uid),
                m_GlobalUnits.UnitsUnitDamping.DefaultValue,
                id => Helpers.GetLocalizedUnit(GPP.Damping, id));

            m_UnitConductance = new TransmitterValue<uint>(
                this,
                Localization.UnitConductance,
                () => m_GlobalUnits.UnitsUnitConductance.Value,
                uid => m_GlobalUnits.SetUnitId(GPP.Conductance, uid),
                m_GlobalUnits.UnitsUnitConductance.DefaultValue,
                id => Helpers.GetLocalizedUnit(GPP.Conductance, id));

            m_UnitViscosityDyn = new TransmitterValue<uint>(
                this,
                Localization.UnitViscosityDYN,
                () => m_GlobalUnits.UnitsUnitViscosityDYN.Value,
                uid => m_GlobalUnits.SetUnitId(GPP.ViscosityDYN, uid),
                m_GlobalUnits.UnitsUnitViscosityDYN.DefaultValue,
                id => Helpers.GetLocalizedUnit(GPP.ViscosityDYN, id));

            // Built from the source setting object itself, without getter and setter lambdas or a
            // unit formatter, unlike the nine unit values above.
            m_VolumeFlowUnitPrefix = new TransmitterValue<EVolumeFlowUnitPrefix>(
                this,
                Localization.VolumeFlowUnitPrefix,
                m_GlobalUnits.UnitsVolumeFlowUnitPrefix);

            // Registered in the same order as the public properties above.
            AddItem(m_UnitTemperature);
            AddItem(m_UnitPressure);
            AddItem(m_UnitLength);
            AddItem(m_UnitSoundSpeed);
            AddItem(m_UnitViscosityKin);
            AddItem(m_UnitDensity);
            AddItem(m_UnitDamping);
            AddItem(m_UnitConductance);
            AddItem(m_UnitViscosityDyn);
            AddItem(m_VolumeFlowUnitPrefix);
        }
    }
}
