/*
 * Adapts the generated records for IDs and names, primary result and units, dampings, remote
 * actions and alarms into an IChannel. Each exposed property object gets getter and setter lambdas
 * that read and write fields of those same records, so edits land in the objects the caller passed
 * in. The constructor first wraps the remote actions and alarms, filling in the alarms when they
 * are missing. It then pairs each unit field with a GPP in a UnitContainer and finally builds the
 * property objects on top of the stored records and containers. SetUnitId reaches the same unit
 * fields by searching the registered containers for a GPP.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.DataSource.Common.Models.Setup.Channels;
using static LordeNo.Definitions.Units;

namespace LordeNo.DataSource.Common
{
    /// <summary>
    /// Implementation of IChannel that models a Fluxus/Calculation channel
    /// </summary>
    internal class Channel : ModelBase, IChannel
    {
        /// <summary>
        /// These records are kept as given, not copied. The setters below pass their fields by ref
        /// to SetValue, so every edit changes the caller's record.
        /// </summary>
        private readonly ChannelIDandNames m_IdAndNames;
        private readonly ChannelPrimaryResultAndUnits m_PrimaryResultAndUnits;
        private readonly ChannelDampings m_ChannelDampings;

        /// <summary>
        /// Each container holds no unit of its own. It reads and writes one field of
        /// primaryResultAndUnits.Units through its lambdas, so the property objects and SetUnitId
        /// end up at the same field.
        /// </summary>
        private readonly UnitContainer m_PrimaryResultUnitsFlowVelocity;
        private readonly UnitContainer m_PrimaryResultUnitsVolumeFlow;
        private readonly UnitContainer m_PrimaryResultUnitsVolumeTotal;
        private readonly UnitContainer m_PrimaryResultUnitsMassFlow;
        private readonly UnitContainer m_PrimaryResultUnitsMassTotal;
        private readonly UnitContainer m_PrimaryResultUnitsHeatFlow;
        private readonly UnitContainer m_PrimaryResultUnitsHeatTotal;
        private readonly UnitContainer m_PrimaryResultUnitsConcentration;
        private readonly UnitContainer m_PrimaryResultUnitsFracMol;
        private readonly UnitContainer m_PrimaryResultUnitsFracMass;
        private readonly UnitContainer m_PrimaryResultUnitsFracVolume;

        /// <summary>
        /// The list SetUnitId searches by GPP. It is handed to Helpers.Register together with each
        /// container in the constructor.
        /// </summary>
        private readonly List<UnitContainer> m_AllUnits = new List<UnitContainer>();

        /// <summary>
        /// The alarms record may be changed here: when its Alarm array is null or empty, a
        /// four-entry array replaces it.
        /// </summary>
        internal Channel(EChannelType type, ChannelIDandNames iDAndNames, ChannelPrimaryResultAndUnits primaryResultAndUnits,
            ChannelDampings channelDampings, ChannelRemoteActions remoteActions, ChannelAlarms alarms, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_IdAndNames = iDAndNames;
            m_PrimaryResultAndUnits = primaryResultAndUnits;
            m_ChannelDampings = channelDampings;
            ChannelType = type;

            // The five remote actions have a fixed order, and each wraps the matching generated
            // sub-record with the shared change handler.
            RemoteActions = new List<IRemoteAction>
            {
                new RemoteAction(ERemoteActionType.SignalLock, remoteActions.SignalLock, dataChangedHandler),
                new RemoteAction(ERemoteActionType.StopTotalizer, remoteActions.StopTotalizer, dataChangedHandler),
                new RemoteAction(ERemoteActionType.ResetTotalizer, remoteActions.ResetTotalizer, dataChangedHandler),
                new RemoteAction(ERemoteActionType.ActivateFastFood, remoteActions.ActivateFastFood, dataChangedHandler),
                new RemoteAction(ERemoteActionType.NoCalcChanUse, remoteActions.NoCalcChanUse, dataChangedHandler),
            };

            // Dunno why, but some xml files come with the alarm node present but empty. So be it.
            if (alarms.Alarm == null || !alarms.Alarm.Any())
            {
                // Four default alarms are created so that indexes 0 to 3 below exist. The array is
                // stored back into alarms.Alarm, so the caller's record holds these defaults from
                // then on.
                var empty = new ChannelAlarmsAlarm[4];
                for (var i = 0; i < 4; i++) empty[i] = new ChannelAlarmsAlarm();
                alarms.Alarm = empty;
            }
            // Alarms map by position: R1 takes entry 0, R2 entry 1, R3 entry 2 and R4 entry 3.
            Alarms = new List<IAlarm>
            {
                new Alarm(AlarmIds.R1, alarms.Alarm[0], dataChangedHandler),
                new Alarm(AlarmIds.R2, alarms.Alarm[1], dataChangedHandler),
                new Alarm(AlarmIds.R3, alarms.Alarm[2], dataChangedHandler),
                new Alarm(AlarmIds.R4, alarms.Alarm[3], dataChangedHandler),
            };

            // The lambdas capture the primaryResultAndUnits parameter and evaluate .Units on every
            // call. Replacing the Units object later is therefore picked up by the container.
            m_PrimaryResultUnitsFlowVelocity = Helpers.Register(new UnitContainer(GPP.FlowVelocity, 
                () => primaryResultAndUnits.Units.FlowVelocity_ENUM, u => { primaryResultAndUnits.Units.FlowVelocity_ENUM = u; }), m_AllUnits);
            m_PrimaryResultUnitsVolumeFlow = Helpers.Register(new UnitContainer(GPP.VolumeFlow,
                () => primaryResultAndUnits.Units.VolumeFlow_ENUM, u => { primaryResultAndUnits.Units.VolumeFlow_ENUM = u; }), m_AllUnits);
            m_PrimaryResultUnitsVolumeTotal = Helpers.Register(new UnitContainer(GPP.VolumeTotal,
                () => primaryResultAndUnits.Units.VolumeTotal_ENUM, u => { primaryResultAndUnits.Units.VolumeTotal_ENUM = u; }), m_AllUnits);
            m_PrimaryResultUnitsMassFlow = Helpers.Register(new UnitContainer(GPP.MassFlow,
                () => primaryResultAndUnits.Units.MassFlow_ENUM, u => { primaryResultAndUnits.Units.MassFlow_ENUM = u; }), m_AllUnits);
            m_PrimaryResultUnitsMassTotal = Helpers.Register(new UnitContainer(GPP.MassTotal,
                () => primaryResultAndUnits.Units.MassTotal_ENUM, u => { primaryResultAndUnits.Units.MassTotal_ENUM = u; }), m_AllUnits);
            m_PrimaryResultUnitsHeatFlow = Helpers.Register(new UnitContainer(GPP.HeatFlow,
                () => primaryResultAndUnits.Units.HeatFlow_ENUM, u => { primaryResultAndUnits.Units.HeatFlow_ENUM = u; }), m_AllUnits);
            m_PrimaryResultUnitsHeatTotal = Helpers.Register(new UnitContainer(GPP.HeatTotal,
                () => primaryResultAndUnits.Units.HeatTotal_ENUM, u => { primaryResultAndUnits.Units.HeatTotal_ENUM = u; }), m_AllUnits);
            m_PrimaryResultUnitsConcentration = Helpers.Register(new UnitContainer(GPP.Concentration,
                () => primaryResultAndUnits.Units.Concentration_ENUM, u => { primaryResultAndUnits.Units.Concentration_ENUM = u; }), m_AllUnits);
            m_PrimaryResultUnitsFracMol = Helpers.Register(new UnitContainer(GPP.FractionMol,
                () => primaryResultAndUnits.Units.FractionMol_ENUM, u => { primaryResultAndUnits.Units.FractionMol_ENUM = u; }), m_AllUnits);
            m_PrimaryResultUnitsFracMass = Helpers.Register(new UnitContainer(GPP.FractionMass,
                () => primaryResultAndUnits.Units.FractionMass_ENUM, u => { primaryResultAndUnits.Units.FractionMass_ENUM = u; }), m_AllUnits);
            m_PrimaryResultUnitsFracVolume = Helpers.Register(new UnitContainer(GPP.FractionVolume,
                () => primaryResultAndUnits.Units.FractionVolume_ENUM, u => { primaryResultAndUnits.Units.FractionVolume_ENUM = u; }), m_AllUnits);

            // Runs last, once every record field and unit container field is assigned; the lambdas
            // it builds read those fields whenever they are invoked.
            InitializeFluxusProperties();
        }

        private void InitializeFluxusProperties()
        {
            // The result ID is stored as a uint in the record. The setter casts the enum to uint
            // and the getter casts it back.
            PrimaryMeasureResult = new FluxusProperty<EPrimaryResultId>("PrimaryMeasureResult", 
                v => { SetValue(ref m_PrimaryResultAndUnits.PrimaryMeasResult_ENUM, (uint)v); },
                () => (EPrimaryResultId)m_PrimaryResultAndUnits.PrimaryMeasResult_ENUM);

            IDAndNamesIsActive = new FluxusProperty<bool>("IDAndNamesIsActive", v => { SetValue(ref m_IdAndNames.isActive, v); },
                () => m_IdAndNames.isActive);

            IDAndNamesMeasuringPoint = new FluxusPropertyWithString("IDAndNamesMeasuringPoint", 
                v => { SetValue(ref m_IdAndNames.MeasPoint, v); },
                () => m_IdAndNames.MeasPoint,
                16u);

            IDAndNamesMeasuringPointID = new FluxusPropertyWithString("IDAndNamesMeasuringPointID",
                v => { SetValue(ref m_IdAndNames.MeasPointID, v); },
                () => m_IdAndNames.MeasPointID,
                16u);

            // Both damping properties share the seconds format and the same default, and differ
            // only in their min/max range.
            DampingsTime = new QualifiedFluxusProperty<double>("DampingsTime",
                v => { SetValue(ref m_ChannelDampings.Time, v); },
                () => m_ChannelDampings.Time, ArmFluxusDefaults.MinMax.DampingTime.AsDouble, Time.Seconds0Prec, ArmFluxusDefaults.Values.User.DoubleTen);

            DampingsProcErrorDelay = new QualifiedFluxusProperty<double>("DampingsProcErrorDelay",
                v => { SetValue(ref m_ChannelDampings.ProcErrorDelay, v); },
                () => m_ChannelDampings.ProcErrorDelay, ArmFluxusDefaults.MinMax.ProcErrorDelay.AsDouble, Time.Seconds0Prec, ArmFluxusDefaults.Values.User.DoubleTen);

            // Unit properties write straight into the container's Unit, not through SetValue, and
            // draw their bounds from a range built for the matching GPP. SetUnitId with
            // GPP.FlowVelocity changes the value this property returns.
            PrimaryResultUnitsFlowVelocity = new BoundedFluxusProperty<uint>("PrimaryResultUnitsFlowVelocity",
                v => { m_PrimaryResultUnitsFlowVelocity.Unit = v; }, 
                () => m_PrimaryResultUnitsFlowVelocity.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.FlowVelocity), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            PrimaryResultUnitsVolumeFlow = new BoundedFluxusProperty<uint>("PrimaryResultUnitsVolumeFlow",
                v => { m_PrimaryResultUnitsVolumeFlow.Unit = v; },
                () => m_PrimaryResultUnitsVolumeFlow.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.VolumeFlow), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            PrimaryResultUnitsVolumeTotal = new BoundedFluxusProperty<uint>("PrimaryResultUnitsVolumeTotal",
                v => { m_PrimaryResultUnitsVolumeTotal.Unit = v; },
                () => m_PrimaryResultUnitsVolumeTotal.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.VolumeTotal), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            PrimaryResultUnitsMassFlow = new BoundedFluxusProperty<uint>("PrimaryResultUnitsMassFlow",
                v => { m_PrimaryResultUnitsMassFlow.Unit = v; },
                () => m_PrimaryResultUnitsMassFlow.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.MassFlow), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            PrimaryResultUnitsMassTotal = new BoundedFluxusProperty<uint>("PrimaryResultUnitsMassTotal",
                v => { m_PrimaryResultUnitsMassTotal.Unit = v; },
                () => m_PrimaryResultUnitsMassTotal.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.MassTotal), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            PrimaryResultUnitsHeatFlow = new BoundedFluxusProperty<uint>("PrimaryResultUnitsHeatFlow",
                v => { m_PrimaryResultUnitsHeatFlow.Unit = v; },
                () => m_PrimaryResultUnitsHeatFlow.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.HeatFlow), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            PrimaryResultUnitsHeatTotal = new BoundedFluxusProperty<uint>("PrimaryResultUnitsHeatTotal",
                v => { m_PrimaryResultUnitsHeatTotal.Unit = v; },
                () => m_PrimaryResultUnitsHeatTotal.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.HeatTotal), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            PrimaryResultUnitsConcentration = new BoundedFluxusProperty<uint>("PrimaryResultUnitsConcentration",
                v => { m_PrimaryResultUnitsConcentration.Unit = v; },
                () => m_PrimaryResultUnitsConcentration.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.Concentration), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            PrimaryResultUnitsFracMol = new BoundedFluxusProperty<uint>("PrimaryResultUnitsFracMol",
                v => { m_PrimaryResultUnitsFracMol.Unit = v; },
                () => m_PrimaryResultUnitsFracMol.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.FractionMol), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            PrimaryResultUnitsFracMass = new BoundedFluxusProperty<uint>("PrimaryResultUnitsFracMass",
                v => { m_PrimaryResultUnitsFracMass.Unit = v; },
                () => m_PrimaryResultUnitsFracMass.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.FractionMass), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            PrimaryResultUnitsFracVolume = new BoundedFluxusProperty<uint>("PrimaryResultUnitsFracVolume",
                v => { m_PrimaryResultUnitsFracVolume.Unit = v; },
                () => m_PrimaryResultUnitsFracVolume.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.FractionVolume), ArmFluxusDefaults.Values.User.UnsignedIntZero);
        }

        /// <summary>
        /// PrimarySeries stays null until this is called; it is the only way to set the series.
        /// </summary>
        public void SetPrimarySeries(IDataSeries primarySeries)
        {
            PrimarySeries = primarySeries;
        }

        /// <summary>
        /// Writes the record field directly rather than through SetValue as the
        /// PrimaryMeasureResult setter does. PrimaryMeasureResult's getter still returns the new
        /// value on its next read.
        /// </summary>
        public void SetPrimaryMeasResult(EPrimaryResultId primaryMeasResult)
        {
            m_PrimaryResultAndUnits.PrimaryMeasResult_ENUM = (uint) primaryMeasResult;
        }

        public EChannelType ChannelType { get; private set; }

        public IDataSeries PrimarySeries { get; private set; }
        public IList<IRemoteAction> RemoteActions { get; private set; }
        public IList<IAlarm> Alarms { get; private set; }

        public IFluxusProperty<EPrimaryResultId> PrimaryMeasureResult { get; private set; }

        public IFluxusProperty<bool> IDAndNamesIsActive { get; private set; }
        public IFluxusPropertyWithString IDAndNamesMeasuringPoint { get; private set; }
        public IFluxusPropertyWithString IDAndNamesMeasuringPointID { get; private set; }
        public IQualifiedFluxusProperty<double> DampingsTime { get; private set; }
        public IQualifiedFluxusProperty<double> DampingsProcErrorDelay { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsFlowVelocity { get; private set; }
        public IBoundedFluxusProperty<uint> PrimaryResultUnitsVolumeFlow { get; private set; }
        public IBoundedFluxusProperty<uint> PrimaryResultUnitsVolumeTotal { get; private set; }
        public IBoundedFluxusProperty<uint> PrimaryResultUnitsMassFlow { get; private set; }
        public IBoundedFluxusProperty<uint> PrimaryResultUnitsMassTotal { get; private set; }
        public IBoundedFluxusProperty<uint> PrimaryResultUnitsHeatFlow { get; private set; }
        public IBoundedFluxusProperty<uint> PrimaryResultUnitsHeatTotal { get; private set; }
        public IBoundedFluxusProperty<uint> PrimaryResultUnitsConcentration { get; private set; }
        public IBoundedFluxusProperty<uint> PrimaryResultUnitsFracMol { get; private set; }
        public IBoundedFluxusProperty<uint> PrimaryResultUnitsFracMass { get; private set; }
        public IBoundedFluxusProperty<uint> PrimaryResultUnitsFracVolume { get; private set; }

        /// <summary>
        /// Read from the ID record on every access, with no cached copy.
        /// </summary>
        public string ChannelID { get { return m_IdAndNames.ChannelID; } }

        /// <summary>
        /// Looks up the unit container registered for gpp and writes newUnitId through it. For
        /// example, gpp FlowVelocity with 3 sets primaryResultAndUnits.Units.FlowVelocity_ENUM to
        /// 3. A GPP with no container is logged as an error and nothing changes. SingleOrDefault
        /// throws if two registered containers share one GPP.
        /// </summary>
        public void SetUnitId(GPP gpp, uint newUnitId)
        {
            var gppContainer = m_AllUnits.SingleOrDefault(u => u.GPP == gpp);
            if (gppContainer == null)
            {
                GardeVik.Tools.TraceLog.Source.Log("DataSource.Common.Channel", GardeVik.Tools.TraceLog.Severity.Error, string.Format("SetChannelUnitIdFromGPP - Unexpected GPP {0}", gpp));
                return;
            }
            gppContainer.Unit = newUnitId;
        }
    }

    #region UnitContainer
    /// <summary>
    /// Pairs a GPP with delegates that reach one unit field somewhere else. Every Unit read calls
    /// the getter, so the value is never stale.
    /// </summary>
    internal class UnitContainer
    {
        private readonly Action<uint> m_SetUnit;
        private readonly Func<uint> m_GetUnit;

        public UnitContainer(GPP gppId, Func<uint> getUnit, Action<uint> setUnit)
        {
            GPP = gppId;
            m_SetUnit = setUnit;
            m_GetUnit = getUnit;
        }

        public GPP GPP { get; private set; }

        public uint Unit
        {
            get { return m_GetUnit(); }
            set
            {
                // The value is passed on unchecked; no range check happens in this setter.
                m_SetUnit(value);
            }
        }
    }
    #endregion
}
