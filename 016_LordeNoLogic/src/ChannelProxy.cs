/*
 * Exposes a data-layer channel as a container of editable transmitter values. The abstract base
 * builds these values inside its constructor: the active flag, primary measure, measuring point
 * name and id, one unit selection per measured quantity, and two damping settings. It adds each
 * value as a child item. Most unit values read the channel's current unit through a lambda and
 * write changes back through SetUnitId, keyed by a quantity constant. The calculation subclass
 * runs after the base is fully built. It registers itself with the shared unit selector, then adds
 * a calculation proxy when one exists, followed by remote-action and alarm collections.
 */
using LordeNo.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LordeNo.Logic
{
    /// <summary>
    /// Subclasses must supply the remote-action and alarm collections; the base never reads them
    /// while it initializes.
    /// </summary>
    public abstract class ChannelProxy : TransmitterItemContainerBase
    {
        #region "members"

        private readonly IChannel m_Channel;
        private readonly ILogicGlobalUnits m_GlobalUnits;
        private readonly TransmitterUnitSelector m_UnitSelector;
        /// <summary>
        /// Copied from the channel in Initialize and kept protected so the subclass can pass it to
        /// its child proxies after the base constructor has finished.
        /// </summary>
        protected string m_ChannelId;
        private TransmitterValue<bool> m_IsActive;
        /// <summary>
        /// Protected so CalculationChannelProxy.GetMeasure can read the selected value.
        /// </summary>
        protected TransmitterValue<EPrimaryResultId> m_Measure;
        private TransmitterValueString m_MeasuringPointName;
        private TransmitterValueString m_MeasuringPointId;
        private TransmitterValue<UInt32> m_SoundSpeedUnit;
        private TransmitterValue<UInt32> m_FlowVelocityUnit;
        private TransmitterValue<UInt32> m_VolumeFlowUnit;
        private TransmitterValue<UInt32> m_MassFlowUnit;
        private TransmitterValue<UInt32> m_HeatFlowUnit;
        private TransmitterValue<UInt32> m_VolumeFlowTotalUnit;
        private TransmitterValue<UInt32> m_MassFlowTotalUnit;
        private TransmitterValue<UInt32> m_HeatFlowTotalUnit;
        private TransmitterValue<UInt32> m_AnalyticsUnit;
        private TransmitterValue<UInt32> m_AnalyticsTotalUnit;
        private TransmitterValue m_DampingTime;
        private TransmitterValue m_DampingProcErrorDelay;
        #endregion

        #region "abstract"
        public abstract RemoteActionsCollectionProxy RemoteActions { get; }
        public abstract AlarmsCollectionProxy Alarms { get; }
        #endregion

        #region "overrides"

        /// <summary>
        /// Always empty for every channel proxy, since CalculationChannelProxy does not override
        /// it.
        /// </summary>
        public override IEnumerable<string> ErrorMessages
        {
            get { return Enumerable.Empty<string>(); }
        }

        #endregion

        #region "constructor"

        /// <summary>
        /// The three references are stored before Initialize runs because the value lambdas and
        /// constructors there read them. Initialize runs inside this constructor, so any subclass
        /// field is still unset while the base values are being built.
        /// </summary>
        protected ChannelProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IChannel channel, TransmitterUnitSelector unitSelector, ILogicGlobalUnits globalUnits)
            : base(container, nameLocalizationInfo, false)
        {
            this.m_Channel = channel;
            this.m_UnitSelector = unitSelector;
            this.m_GlobalUnits = globalUnits;
            Initialize();
        }

        #endregion

        #region "public properties"

        public string ChannelId { get { return m_ChannelId; } }

        #region "calculation behavior (common)"

        public TransmitterValue<bool> IsActive { get { return m_IsActive; } }
        public TransmitterValueString MeasuringPointName { get { return m_MeasuringPointName; } }
        public TransmitterValueString MeasuringPointId { get { return m_MeasuringPointId; } }

        #endregion

        #region "transmitter independant units (logical units)"

        /// <summary>
        /// the selected primary measure for this channel (Volumenstrom, Massenstrom, Waermestrom)
        /// </summary>
        public TransmitterValue<EPrimaryResultId> PrimaryMeasureResult { get { return m_Measure; } }

        #region "measure sub units"
        public TransmitterValue<UInt32> SoundSpeedUnit { get { return m_SoundSpeedUnit; } }
        public TransmitterValue<UInt32> FlowVelocityUnit { get { return m_FlowVelocityUnit; } }
        public TransmitterValue<UInt32> VolumeFlowUnit { get { return m_VolumeFlowUnit; } }
        public TransmitterValue<UInt32> MassFlowUnit { get { return m_MassFlowUnit; } }
        public TransmitterValue<UInt32> HeatFlowUnit { get { return m_HeatFlowUnit; } }
        public TransmitterValue<UInt32> VolumeFlowTotalUnit { get { return m_VolumeFlowTotalUnit; } }
        public TransmitterValue<UInt32> MassFlowTotalUnit { get { return m_MassFlowTotalUnit; } }
        public TransmitterValue<UInt32> HeatFlowTotalUnit { get { return m_HeatFlowTotalUnit; } }
        public TransmitterValue<UInt32> AnalyticsUnit { get { return m_AnalyticsUnit; } }
        public TransmitterValue<UInt32> AnalyticsTotalUnit { get { return m_AnalyticsTotalUnit; } }
        #endregion

        #endregion

        #region "general measuring behaior"

        public TransmitterValue DampingTime { get { return m_DampingTime; } }
        public TransmitterValue DampingProcErrorDelay { get { return m_DampingProcErrorDelay; } }
        #endregion

        #endregion

        #region "private functions"

        /// <summary>
        /// Two styles of value are built here. Some are bound directly to a channel property.
        /// Others receive a getter lambda, a setter delegate and an id-to-label formatter; the
        /// getter reads the channel's current unit each time it is invoked rather than caching a
        /// copy.
        /// </summary>
        private void Initialize()
        {
            m_ChannelId = m_Channel.ChannelID;

            m_IsActive = new TransmitterValue<bool>(this, Localization.ChannelIsActive, m_Channel.IDAndNamesIsActive);
            m_Measure = new TransmitterValue<EPrimaryResultId>(this, Localization.PrimaryMeasure, m_Channel.PrimaryMeasureResult);

            // Sound speed comes from the global units, not from the channel, and its setter is a
            // no-op. Assigning through this value therefore changes nothing on the channel or the
            // global units.
            m_SoundSpeedUnit = new TransmitterValue<UInt32>(this,
                Localization.MeasureTransmitterUnitSoundspeed,
                () => m_GlobalUnits.UnitSoundSpeed.Value,
                (u) => { },
                (id) => Helpers.GetLocalizedUnit(GPP.SoundSpeed, id));
            // Each channel-backed unit pairs a getter on a PrimaryResultUnits property with a
            // setter that writes the same quantity constant. For example, setting FlowVelocityUnit
            // calls SetUnitId(GPP.FlowVelocity, unit), which is the quantity the getter reads
            // back.
            m_FlowVelocityUnit = new TransmitterValue<UInt32>(this,
                Localization.MeasureTransmitterUnitFlowVelocity,
                () => m_Channel.PrimaryResultUnitsFlowVelocity.Value,
                this.SetFlowVelocityUnit,
                (id) => Helpers.GetLocalizedUnit(GPP.FlowVelocity, id));
            m_VolumeFlowUnit = new TransmitterValue<UInt32>(this,
                Localization.MeasureTransmitterUnitVolumeFlow,
                () => m_Channel.PrimaryResultUnitsVolumeFlow.Value,
                this.SetVolumeFlowUnit,
                (id) => Helpers.GetLocalizedUnit(GPP.VolumeFlow, id));
            m_MassFlowUnit = new TransmitterValue<UInt32>(this,
                Localization.MeasureTransmitterUnitMassFlow,
                () => m_Channel.PrimaryResultUnitsMassFlow.Value,
                this.SetMassFlowUnit,
                (id) => Helpers.GetLocalizedUnit(GPP.MassFlow, id));
            m_HeatFlowUnit = new TransmitterValue<UInt32>(this,
                Localization.MeasureTransmitterUnitHeatFlow,
                () => m_Channel.PrimaryResultUnitsHeatFlow.Value,
                this.SetHeatFlowUnit,
                (id) => Helpers.GetLocalizedUnit(GPP.HeatFlow, id));
            // Both analytics units always report 0, ignore assignments and pass a null formatter,
            // unlike every other unit value here.
            m_AnalyticsUnit = new TransmitterValue<UInt32>(this,
                Localization.MeasureTransmitterUnitAnalytics,
                () => 0u,
                (u) => { },
                null);
            m_AnalyticsTotalUnit = new TransmitterValue<UInt32>(this,
                Localization.MeasureTransmitterTotalUnitAnalytics,
                () => 0u,
                (u) => { },
                null);
            m_VolumeFlowTotalUnit = new TransmitterValue<UInt32>(this,
                Localization.MeasureTransmitterTotalUnitVolumeFlow,
                () => m_Channel.PrimaryResultUnitsVolumeTotal.Value,
                this.SetVolumeTotalUnit,
                (id) => Helpers.GetLocalizedUnit(GPP.VolumeTotal, id));
            m_MassFlowTotalUnit = new TransmitterValue<UInt32>(this,
                Localization.MeasureTransmitterTotalUnitMassFlow,
                () => m_Channel.PrimaryResultUnitsMassTotal.Value,
                this.SetMassTotalUnit,
                (id) => Helpers.GetLocalizedUnit(GPP.MassTotal, id));
            m_HeatFlowTotalUnit = new TransmitterValue<UInt32>(this,
                Localization.MeasureTransmitterTotalUnitHeatFlow,
                () => m_Channel.PrimaryResultUnitsHeatTotal.Value,
                this.SetHeatTotalUnit,
                (id) => Helpers.GetLocalizedUnit(GPP.HeatTotal, id));

            m_MeasuringPointName = new TransmitterValueString(this, Localization.ChannelMeasuringPointName, m_Channel.IDAndNamesMeasuringPoint);
            m_MeasuringPointId = new TransmitterValueString(this, Localization.ChannelMeasuringPointId, m_Channel.IDAndNamesMeasuringPointID);

            // Unlike the unit values, the damping settings receive the shared unit selector
            // together with the channel's damping property.
            m_DampingProcErrorDelay = new TransmitterValue(this, Localization.ChannelMeasureProcErrorDelay, m_UnitSelector, m_Channel.DampingsProcErrorDelay, "", false);
            m_DampingTime = new TransmitterValue(this, Localization.ChannelMeasureDamping, m_UnitSelector, m_Channel.DampingsTime, "", false);

            // Items are added in this sequence, which places the total units before the analytics
            // units, the reverse of the construction order above. Every value built in this method
            // is added exactly once.
            AddItem(m_IsActive);
            AddItem(m_Measure);
            AddItem(m_SoundSpeedUnit);
            AddItem(m_FlowVelocityUnit);
            AddItem(m_VolumeFlowUnit);
            AddItem(m_MassFlowUnit);
            AddItem(m_HeatFlowUnit);
            AddItem(m_VolumeFlowTotalUnit);
            AddItem(m_MassFlowTotalUnit);
            AddItem(m_HeatFlowTotalUnit);
            AddItem(m_AnalyticsUnit);
            AddItem(m_AnalyticsTotalUnit);
            AddItem(m_MeasuringPointName);
            AddItem(m_MeasuringPointId);
            AddItem(m_DampingProcErrorDelay);
            AddItem(m_DampingTime);
        }

        /// <summary>
        /// Each setter below forwards the selected unit id to the channel under the quantity
        /// constant that its matching getter in Initialize reads from.
        /// </summary>
        private void SetFlowVelocityUnit(uint unit)
        {
            m_Channel.SetUnitId(GPP.FlowVelocity, unit);
        }
        private void SetVolumeFlowUnit(uint unit)
        {
            m_Channel.SetUnitId(GPP.VolumeFlow, unit);
        }
        private void SetMassFlowUnit(uint unit)
        {
            m_Channel.SetUnitId(GPP.MassFlow, unit);
        }
        private void SetHeatFlowUnit(uint unit)
        {
            m_Channel.SetUnitId(GPP.HeatFlow, unit);
        }
        private void SetVolumeTotalUnit(uint unit)
        {
            m_Channel.SetUnitId(GPP.VolumeTotal, unit);
        }
        private void SetMassTotalUnit(uint unit)
        {
            m_Channel.SetUnitId(GPP.MassTotal, unit);
        }
        private void SetHeatTotalUnit(uint unit)
        {
            m_Channel.SetUnitId(GPP.HeatTotal, unit);
        }
        #endregion
    }

    /// <summary>
    /// Concrete channel proxy that adds a calculation, remote actions and alarms below the common
    /// channel values.
    /// </summary>
    public class CalculationChannelProxy : ChannelProxy
    {

        #region "members"

        /// <summary>
        /// Null when the container passed in is not a LogicSetup, because it is obtained with an
        /// "as" cast.
        /// </summary>
        private readonly LogicSetup m_LogicSetup;
        private readonly ICalculationChannel m_CalculationChannel;
        /// <summary>
        /// Kept separately because the base class field of the same name is private; both refer to
        /// the same selector instance.
        /// </summary>
        private readonly TransmitterUnitSelector m_UnitSelector;
        private CalculationProxy m_Calculation;
        private RemoteActionsCollectionProxy m_RemoteActions;
        private AlarmsCollectionProxy m_Alarms;
        #endregion

        #region "constructor"

        /// <summary>
        /// By the time this body runs, the base constructor has already created all common values.
        /// The subclass fields assigned here were still unset at that point.
        /// </summary>
        public CalculationChannelProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ICalculationChannel calculationChannel, IEnumerable<string> physicalChannelNames, ILogicGlobalUnits globalUnits, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, calculationChannel, unitSelector, globalUnits)
        {
            this.m_LogicSetup = container as LogicSetup;
            this.m_CalculationChannel = calculationChannel;
            this.m_UnitSelector = unitSelector;
            // Registration happens before the child proxies are built, and those child proxies
            // also receive this selector.
            unitSelector.AddChannelProxy(this);
            Initialize(physicalChannelNames);
        }

        #endregion

        #region "overrides"

        /// <summary>
        /// Both overrides return null if read before Initialize has assigned them; after
        /// construction, both are always set.
        /// </summary>
        public override RemoteActionsCollectionProxy RemoteActions { get { return m_RemoteActions; } }
        public override AlarmsCollectionProxy Alarms { get { return m_Alarms; } }

        #endregion

        #region "public properties"

        /// <summary>
        /// Null when the underlying channel had no calculations.
        /// </summary>
        public CalculationProxy Calculation { get { return m_Calculation; } }

        #endregion

        #region "internal functions"

        /// <summary>
        /// Returns the current value of the primary-measure item set up in the base class.
        /// </summary>
        internal EPrimaryResultId GetMeasure()
        {
            return m_Measure.Value;
        }

        /// <summary>
        /// Returns the same id as the public ChannelId property.
        /// </summary>
        internal string GetChannelId()
        {
            return m_ChannelId;
        }

        #endregion

        #region "private functions"

        /// <summary>
        /// Only the first calculation in the channel's list is wrapped; any further entries get no
        /// proxy. With an empty list, no calculation item is added and Calculation stays null.
        /// </summary>
        private void Initialize(IEnumerable<string> physicalChannelsList)
        {
            if (m_CalculationChannel.Calculations.Count > 0)
            {
                this.AddItem(this.m_Calculation = new CalculationProxy(this, new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTabCalculationHeader), this.m_ChannelId, this.m_CalculationChannel.Calculations[0], physicalChannelsList, m_UnitSelector));
            }
            // Remote actions and alarms are always created, whether or not a calculation exists.
            // Their localized names take the channel id as an extra argument.
            this.m_RemoteActions = new RemoteActionsCollectionProxy(this, new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.RemoteActionsContainer, m_CalculationChannel.ChannelID), this.m_ChannelId, this.m_CalculationChannel.RemoteActions);
            // Receives the LogicSetup cast from the container, which may be null, and the same
            // unit selector that the calculation proxy uses.
            this.m_Alarms = new AlarmsCollectionProxy(this, new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.AlarmsContainer, m_CalculationChannel.ChannelID), this.m_LogicSetup, this.m_CalculationChannel.Alarms, this.m_ChannelId, m_UnitSelector);
            // These two are added after the calculation item, so they follow it among this
            // container's children.
            AddItem(m_RemoteActions);
            AddItem(m_Alarms);
        }

        #endregion
    }

}
