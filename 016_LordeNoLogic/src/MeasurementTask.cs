/*
 * Models one measurement task of a transmitter setup. It owns the task's measurement points and
 * calculation channels, derives the task's primary and secondary type and its display units from
 * them, and reshapes the task when the primary type changes. The constructor builds the points,
 * channels and transmitter values once from raw data, then subscribes to value changes. The public
 * add and remove actions refuse work on a read-only setup; otherwise they update the container
 * items and the local lists, set a changed flag, refresh the setup-wide rules and raise
 * MeasurementPointsChanged. A primary type change first sets the secondary type, then runs
 * ConfigureMeasurementTask to add or remove points and channels, and restores the previous type on
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Logic.Setup.MeasurementTask;
using LordeNo.Contracts.MediaLibraries;
using TraceLogSource = GardeVik.Tools.TraceLog.Source;

namespace LordeNo.Logic
{
    /// <summary>
    /// Points and channels are held twice: as container items of the base class through AddItem,
    /// and in the two typed lists below, so the task can count them, order them and reach them by
    /// type. Every add path calls AddItem and list Add together, and every destroy path calls
    /// RemoveItem and list Remove together, so that both views stay in step.
    /// </summary>
    public class MeasurementTask : TransmitterItemContainerBase, ILogicMeasurementTask, IEditState
    {
        /// <summary>
        /// Trace source written to only by the error paths of GetPrimaryTaskType.
        /// </summary>
        private static readonly TraceLogSource s_Log = new TraceLogSource("Logic.MeasurementTask");

        private const EPrimaryResultId ErrorResultId = EPrimaryResultId.NotAvailable;

        /// <summary>
        /// Owning collection. Through LogicSetup it supplies inactive channels, the read-only
        /// state, the HPI mode and the setup-wide rule refresh that runs after each structural
        /// change.
        /// </summary>
        private readonly MeasurementTasksCollection m_MeasurementTasks;

        #region Container Items

        private readonly ILogicDeviceDescription m_DeviceDescription;
        private readonly ILogicProcessInputs m_ProcessInputs;
        /// <summary>
        /// Live measurement points in insertion order. GetTransmitterUnit reads units from the
        /// point at index 0, and the adjust helpers add and remove points at the end of this list.
        /// </summary>
        private readonly List<MeasurementPoint> m_MeasurementPoints;
        /// <summary>
        /// Live calculation channels. In a leakage task the first entry is the one whose source
        /// channels are set from all points.
        /// </summary>
        private readonly List<CalculationChannelFacade> m_CalculationChannels;

        #endregion Container Items

        #region Calculation

        /// <summary>
        /// Raw point data given to the constructor and never reassigned. GetPrimaryTaskType and
        /// GetSecondaryTaskType therefore derive their results from the points the task was built
        /// with, not from later changes to m_MeasurementPoints.
        /// </summary>
        private readonly IEnumerable<RawMeasurementPoint> m_RawMeasurementPoints;

        /// <summary>
        /// Primary type of the last successful configuration. OnPrimaryMeasurementTaskTypeChanged
        /// restores it on failure. ConfigureMeasurementTask uses it to tell a switch between
        /// single-point types, which needs no restructuring, from a switch that does.
        /// </summary>
        private EPrimaryMeasurementTaskType m_LastMeasurementTaskType;

        #endregion Calculation

        #region Logic Interface Implementation

        #region IRulesContainer

        /// <summary>
        /// Raised with null event args after any change to points, sensors or calculation channels,
        /// and after a configuration that restructured the task.
        /// </summary>
        public event EventHandler MeasurementPointsChanged;
        /// <summary>
        /// Raised by HandleConfigureMeasurementTaskResult, including when the primary type is
        /// NotAvailable and nothing was restructured.
        /// </summary>
        public event EventHandler ConfigureMeasurementTaskSuccess;
        /// <summary>
        /// The args carry the primary type that could not be configured. It is read before the
        /// handler restores the previous type.
        /// </summary>
        public event EventHandler<PrimaryMeasurementTaskTypeEventArgs> ConfigureMeasurementTaskFailed;

        #endregion IRulesContainer

        #region IMeasurementTask

        public int Index { get; private set; }

        /// <summary>
        /// Counts the inactive physical channels of the whole setup, not only sensors that belong
        /// to this task.
        /// </summary>
        public uint UnusedSensorsCount { get { return m_MeasurementTasks.LogicSetup.GetInactivePhysicalChannelsCount(); } }

        public IMeasurementTaskDefinitions MeasurementTaskDefinitions
        {
            // A new definitions object is created on each read, so two reads never return the same
            // instance.
            get { return new Models.Setup.MeasurementTask.MeasurementTaskDefinitions(); }
        }

        public IEnumerable<ILogicMeasurementPoint> MeasurementPoints { get { return m_MeasurementPoints; } }

        public IEnumerable<ILogicUltraSonicMeasurementPoint> UltraSonicMeasurementPoints
        {
            // Filters the live points by channel type and casts them. The query is lazy and runs
            // again on each enumeration, so it always reflects the current list.
            get { return MeasurementPoints.Where(mp => EPhysicalChannelType.Ultrasonic == mp.Type).Cast<ILogicUltraSonicMeasurementPoint>(); }
        }

        public IEnumerable<ILogicRefractometerMeasurementPoint> RefractometerMeasurementPoints
        {
            get { return MeasurementPoints.Where(mp => EPhysicalChannelType.Refractometer == mp.Type).Cast<ILogicRefractometerMeasurementPoint>(); }
        }

        public IEnumerable<ILogicCalculationChannel> CalculationChannels { get { return m_CalculationChannels; } }

        #endregion IMeasurementTask

        #region TransmitterValues

        public ITransmitterValue<EPrimaryMeasurementTaskType> PrimaryMeasurementTaskType { get { return m_PrimaryMeasurementTaskType; } }

        public ITransmitterValue<EPrimaryResultId> SecondaryMeasurementTaskType
        {
            get { return m_SecondaryMeasurementTaskType; }
        }

        public ITransmitterValue<uint> SoundSpeedUnit
        {
            get { return m_SoundSpeedUnit; }
        }

        public ITransmitterValue<uint> FlowVelocityUnit
        {
            get { return m_FlowVelocityUnit; }
        }

        public ITransmitterValue<uint> VolumeFlowUnit
        {
            get { return m_VolumeFlowUnit; }
        }

        public ITransmitterValue<uint> MassFlowUnit
        {
            get { return m_MassFlowUnit; }
        }

        public ITransmitterValue<uint> HeatFlowUnit
        {
            get { return m_HeatFlowUnit; }
        }

        /// <summary>
        /// The three total-unit properties expose the m_...Total fields, whose names drop the Unit
        /// suffix.
        /// </summary>
        public ITransmitterValue<uint> VolumeFlowTotalUnit { get { return m_VolumeFlowTotal; } }

        public ITransmitterValue<uint> MassFlowTotalUnit { get { return m_MassFlowTotal; } }

        public ITransmitterValue<uint> HeatFlowTotalUnit { get { return m_HeatFlowTotal; } }

        /// <summary>
        /// True when any point's selected fluid is gas. It is kept current by UpdateIsHpiMeasure.
        /// </summary>
        public ITransmitterValue<bool> IsHpiMeasure
        {
            get { return m_IsHpiMeasure; }
        }

        #endregion TransmitterValues

        #region Measurement Point Actions

        /// <summary>
        /// Returns false only when the setup is read-only, because AddMeasurementPoint has no other
        /// false return.
        /// </summary>
        public bool AddUltrasonicMeasurementPoint()
        {
            return AddMeasurementPoint(EPhysicalChannelType.Ultrasonic);
        }

        public bool AddRefractometerMeasurementPoint()
        {
            return AddMeasurementPoint(EPhysicalChannelType.Refractometer);
        }

        /// <summary>
        /// Shared by both public add actions. It creates a point of the requested type, registers
        /// it in the list and as a container item, syncs it and gives it rules. It then marks the
        /// task changed, refreshes the setup rules, rebuilds the fluid-type rule and raises
        /// MeasurementPointsChanged.
        /// </summary>
        private bool AddMeasurementPoint(EPhysicalChannelType type)
        {
            if (m_MeasurementTasks.LogicSetup.IsReadOnly)
            {
                return false;
            }

            // The new point gets one inactive channel of the requested type from the setup, no
            // calculation channel and the task's own index.
            MeasurementPoint measurementPoint = EPhysicalChannelType.Ultrasonic == type
                                                    ? (MeasurementPoint)new UltraSonicMeasurementPoint(this, m_DeviceDescription, m_ProcessInputs,
                                                                                                       new[] { m_MeasurementTasks.LogicSetup
                                                                                                           .GetInactiveUltrasonicChannel() },
                                                                                                       null,
                                                                                                       Index)
                                                    : new RefractometerMeasurementPoint(this, m_DeviceDescription, m_ProcessInputs,
                                                                                        new[] { m_MeasurementTasks.LogicSetup
                                                                                            .GetInactiveRefractometerChannel() },
                                                                                        null,
                                                                                        Index);

            // add measurement point
            m_MeasurementPoints.Add(measurementPoint);
            measurementPoint.IsActive.Value = true;
            // Invalid is filtered here, as in AddCalculationChannel and
            // SetPrimaryMeasureResultValue.
            if (EPrimaryResultId.Invalid != SecondaryMeasurementTaskType.Value)
            {
                measurementPoint.Measure.PrimaryMeasureResult.Value = SecondaryMeasurementTaskType.Value;
            }
            // Registration, sync and the point's own rules follow the same order as in
            // AddCalculationChannel.
            AddItem(measurementPoint);
            measurementPoint.Synchronized();
            measurementPoint.AddRules();
            m_IsMeasurementTaskChanged = true;

            // The setup-wide refresh runs before the task's own fluid-type rule is rebuilt.
            m_MeasurementTasks.LogicSetup.UpdateRulesForLinkagesRemoteActionsAndProcessInputs();
            // The fluid-type rule watches an array of fluid values that was captured when the rule
            // was built. The rule is therefore removed and rebuilt to include the new point;
            // without this, the new point's fluid type would not be checked.
            RemoveMeasurementPointRules();
            AddMeasurementPointRules();
            if (null != MeasurementPointsChanged)
                MeasurementPointsChanged(this, null);
            return true;
        }

        /// <summary>
        /// Returns false on a read-only setup or when the argument is not a MeasurementPoint.
        /// Otherwise it unlinks the point's channels, destroys the point, updates the list and
        /// rules, and returns true.
        /// </summary>
        public bool RemoveMeasurementPoint(ILogicMeasurementPoint measurementPoint)
        {
            if (m_MeasurementTasks.LogicSetup.IsReadOnly)
            {
                return false;
            }

            MeasurementPoint mp = measurementPoint as MeasurementPoint;
            if (null == mp)
            {
                return false;
            }

            // unlink physical channels from all calculation channels
            UnlinkPhysicalChannelsFromCalculations(mp.PhysicalChannels);

            // Destroying deactivates the point, destroys its items and drops it as a container
            // item. Only after that is it taken out of the list.
            DestroyMeasurementPoint(mp);
            m_MeasurementPoints.Remove(mp);
            m_IsMeasurementTaskChanged = true;
            m_MeasurementTasks.LogicSetup.UpdateRulesForLinkagesRemoteActionsAndProcessInputs();

            // Rebuilt so that the fluid-type rule no longer watches the removed point.
            RemoveMeasurementPointRules();
            AddMeasurementPointRules();
            if (null != MeasurementPointsChanged)
                MeasurementPointsChanged(this, null);
            return true;
        }

        /// <summary>
        /// Adds only a named calculation channel that the setup can supply as inactive. Blank ids
        /// and ids the setup cannot supply return false, with nothing changed.
        /// </summary>
        public bool AddCalculationChannel(string channelId)
        {
            if (m_MeasurementTasks.LogicSetup.IsReadOnly)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(channelId))
            {
                return false;
            }

            CalculationChannelProxy calculationChannelProxy = m_MeasurementTasks.LogicSetup.GetSpecificInactiveCalculationChannel(channelId);
            if (null == calculationChannelProxy)
            {
                return false;
            }
            AddCalculationChannel(calculationChannelProxy);
            return true;
        }

        /// <summary>
        /// Unlike measurement point removal, this does not rebuild the fluid-type rule, which only
        /// watches measurement points.
        /// </summary>
        public bool RemoveCalculationChannel(ILogicCalculationChannel calculationChannel)
        {
            if (m_MeasurementTasks.LogicSetup.IsReadOnly)
            {
                return false;
            }

            if (null == calculationChannel)
            {
                return false;
            }

            // Removal needs a channel of this task. The cast result is checked for null and for
            // membership in this task.
            if (!m_CalculationChannels.Any())
            {
                return false;
            }

            CalculationChannelFacade calculationChannelFacade = calculationChannel as CalculationChannelFacade;
            if (null == calculationChannelFacade || !m_CalculationChannels.Contains(calculationChannelFacade))
            {
                return false;
            }
            // The channel is destroyed before it leaves the list, the same order that
            // RemoveMeasurementPoint uses.
            DestroyCalculationChannel(calculationChannelFacade);
            m_CalculationChannels.Remove(calculationChannelFacade);

            m_IsMeasurementTaskChanged = true;
            m_MeasurementTasks.LogicSetup.UpdateRulesForLinkagesRemoteActionsAndProcessInputs();
            if (null != MeasurementPointsChanged)
                MeasurementPointsChanged(this, null);
            return true;
        }

        /// <summary>
        /// Fails on a read-only setup, for a point that is not a MeasurementPoint, for a blank id,
        /// or for an id with no inactive channel in the setup. The conflict callback is passed to
        /// the point, which decides the outcome.
        /// </summary>
        public EAddSensorOperationResult AddSensorToMeasurementPoint(ILogicMeasurementPoint measurementPoint, string sensorId,
                                                                     Func<AddSensorConflicts, EAddSensorConflictResolution> conflictCallback)
        {
            if (m_MeasurementTasks.LogicSetup.IsReadOnly)
            {
                return EAddSensorOperationResult.Failed;
            }

            MeasurementPoint mp = measurementPoint as MeasurementPoint;
            if (null == mp)
            {
                return EAddSensorOperationResult.Failed;
            }

            if (string.IsNullOrWhiteSpace(sensorId))
            {
                return EAddSensorOperationResult.Failed;
            }

            PhysicalChannelProxy physicalChannel = m_MeasurementTasks.LogicSetup.GetSpecificInactivePhysicalChannel(sensorId);
            if (null == physicalChannel)
            {
                return EAddSensorOperationResult.Failed;
            }

            EAddSensorOperationResult result = mp.AddNewSensor(physicalChannel, conflictCallback);
            // A non-success result from the point is returned as is. The rule refresh, the changed
            // flag and the event below are then skipped.
            if (EAddSensorOperationResult.Success != result)
            {
                return result;
            }
            m_MeasurementTasks.LogicSetup.UpdateRulesForLinkagesRemoteActionsAndProcessInputs();
            m_IsMeasurementTaskChanged = true;
            if (null != MeasurementPointsChanged)
                MeasurementPointsChanged(this, null);
            return EAddSensorOperationResult.Success;
        }

        /// <summary>
        /// Returns false when the point holds no channel with this id. On success the removed
        /// channel is unlinked from each calculation channel of this task, so no calculation keeps
        /// it as a source.
        /// </summary>
        public bool RemoveSensorFromMeasurementPoint(ILogicMeasurementPoint measurementPoint, string sensorId)
        {
            if (m_MeasurementTasks.LogicSetup.IsReadOnly)
            {
                return false;
            }

            MeasurementPoint mp = measurementPoint as MeasurementPoint;
            if (null == mp)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(sensorId))
            {
                return false;
            }

            PhysicalChannelProxy physicalChannelRemoved = mp.RemovePhysicalChannelById(sensorId);
            if (null == physicalChannelRemoved)
            {
                return false;
            }

            // unlink physical channel from all calculation channels
            UnlinkPhysicalChannelsFromCalculations(new[] { physicalChannelRemoved });

            m_MeasurementTasks.LogicSetup.UpdateRulesForLinkagesRemoteActionsAndProcessInputs();
            m_IsMeasurementTaskChanged = true;
            if (null != MeasurementPointsChanged)
                MeasurementPointsChanged(this, null);
            return true;
        }

        #endregion Measurement Point Actions

        #endregion Logic Interface Implementation

        /// <summary>
        /// Changed flag. Structural changes and ConfigureMeasurementTask set it; after construction
        /// this class never clears it, so resetting it is left to callers through this setter.
        /// </summary>
        internal bool IsMeasurementTaskChanged
        {
            get { return m_IsMeasurementTaskChanged; }
            set { m_IsMeasurementTaskChanged = value; }
        }

        /// <summary>
        /// This and the next four properties hold services copied from the owning collection in the
        /// constructor, exposed to code that holds this task.
        /// </summary>
        internal IFallbackValuesCalculation FallbackValuesCalculation { get; private set; }

        internal ITransducerModelBuilder TransducerModelBuilder { get; private set; }

        internal IMediaDefinitions MediaDefinitions { get; private set; }

        internal GlobalSettings GlobalSettings { get; private set; }

        internal LogicDefinitions Definitions { get; private set; }

        internal MeasurementTasksCollection MeasurementTasks { get { return m_MeasurementTasks; } }

        #region Constructors

        /// <summary>
        /// Copies the shared services from the container and creates empty point and channel lists
        /// before calling Initialize. Initialize must come last because it fills those lists and
        /// reads the raw points and services set here.
        /// </summary>
        public MeasurementTask(MeasurementTasksCollection container, LocalizationInfo nameLocalizationInfo,
                               ILogicDeviceDescription deviceDescription, ILogicProcessInputs processInputs,
                               IEnumerable<RawMeasurementPoint> rawMeasurementPointsList,
                               IEnumerable<CalculationChannelProxy> calculationChannelProxies, int index)
            : base(container, nameLocalizationInfo, true)
        {
            m_MeasurementTasks = container;
            FallbackValuesCalculation = m_MeasurementTasks.FallbackValuesCalculation;
            TransducerModelBuilder = m_MeasurementTasks.TransducerModelBuilder;
            MediaDefinitions = m_MeasurementTasks.MediaDefinitions;
            GlobalSettings = m_MeasurementTasks.GlobalSettings;
            Definitions = m_MeasurementTasks.Definitions;
            m_RawMeasurementPoints = rawMeasurementPointsList;
            m_DeviceDescription = deviceDescription;
            m_ProcessInputs = processInputs;

            m_MeasurementPoints = new List<MeasurementPoint>();
            m_CalculationChannels = new List<CalculationChannelFacade>();
            Index = index;
            m_IsMeasurementTaskChanged = false;

            Initialize(calculationChannelProxies);
        }

        #endregion Constructors

        #region IRulesContainer Event Handling

        /// <summary>
        /// Adds the rules.
        /// </summary>
        public override void AddRules()
        {
            // The task's own rules are added before the base class rules.
            AddAllRules();
            base.AddRules();
        }

        /// <summary>
        /// Destroys the items.
        /// </summary>
        public override void DestroyItems()
        {
            // Handlers are detached first, so value changes during teardown no longer reach the
            // reconfiguration handlers.
            UnsubscribeEvents();
            base.DestroyItems();
        }

        #endregion IRulesContainer Event Handling

        #region Internal Interface

        /// <summary>
        /// Deactivates this instance.
        /// </summary>
        internal void Deactivate()
        {
            // Only clears IsActive on each calculation channel and point. The lists, container
            // items and rules stay in place.
            foreach (CalculationChannelFacade calculationChannel in m_CalculationChannels)
            {
                calculationChannel.IsActive.Value = false;
            }
            foreach (MeasurementPoint measurementPoint in m_MeasurementPoints)
            {
                measurementPoint.IsActive.Value = false;
            }
        }

        /// <summary>
        /// Updates whether any measurement point of this measurement task measures hpi.
        /// Needed for parameter description of the flow velocity, volume flow and mass flow parameters.
        /// This parameter description is different for switching and hpi measurements
        /// </summary>
        internal void UpdateIsHpiMeasure()
        {
            // The value is recomputed and compared, so the setup is told only when it actually
            // flips. For example, the first point switched to gas turns false into true and
            // notifies the setup once.
            bool isHpiMeasure = GetIsHpiMeasure();
            if (isHpiMeasure != m_IsHpiMeasure.Value)
            {
                m_IsHpiMeasure.Value = GetIsHpiMeasure();
                m_MeasurementTasks.LogicSetup.UpdateIsHpiMeasure();
            }
        }

        internal IEnumerable<string> GetAllPhysicalChannelNames()
        {
            // Names of the physical channels of the whole setup, handed to each calculation
            // channel facade that is created.
            return MeasurementTasks.LogicSetup.PhysicalChannelsNames;
        }

        /// <summary>
        /// Renames the measurement point.
        /// </summary>
        /// <param name="measurementPoint">The measurement point.</param>
        /// <param name="renameAction">The rename action.</param>
        internal void RenameMeasurementPoint(MeasurementPoint measurementPoint, Action renameAction)
        {
            RenameContainerItem(measurementPoint, renameAction);
        }

        #endregion Internal Interface

        #region Initialization

        /// <summary>
        /// Initializes the member for the first time.
        /// </summary>
        /// <param name="calculationChannelProxies">The calculation channel proxies.</param>
        private void Initialize(IEnumerable<CalculationChannelProxy> calculationChannelProxies)
        {
            // Created before any point or channel exists. Its value is assigned again near the
            // end, once the calculation channels are listed.
            m_PrimaryMeasurementTaskType = new TransmitterValue<EPrimaryMeasurementTaskType>(this, Localization.PrimaryMeasurementTaskType,
                                                                                             GetPrimaryTaskType, e => { }, null);
            // Captured before the channel list is filled. At this point GetPrimaryTaskType sees a
            // calculation channel count of zero.
            m_LastMeasurementTaskType = m_PrimaryMeasurementTaskType.Value;
            m_SecondaryMeasurementTaskType = new TransmitterValue<EPrimaryResultId>(this, Localization.SecondaryMeasurementTaskType,
                                                                                    GetSecondaryTaskType, e => { }, null);

            // Rebuilds one point per raw entry. Its proxies are cast to the type-specific proxy
            // class, and its linked calculation channel is kept.
            foreach (RawMeasurementPoint measurementPoint in m_RawMeasurementPoints)
            {
                CalculationChannelProxy calculationChannel = measurementPoint.CalculationChannel;
                MeasurementPoint mp = EPhysicalChannelType.Ultrasonic == measurementPoint.Type
                                          ? (MeasurementPoint)new UltraSonicMeasurementPoint(this, m_DeviceDescription, m_ProcessInputs,
                                                                                             measurementPoint.PhysicalChannels.Cast
                                                                                                   <UltraSonicChannelProxy>
                                                                                                   ().ToArray(), calculationChannel,
                                                                                             Index)
                                          : new RefractometerMeasurementPoint(this, m_DeviceDescription, m_ProcessInputs,
                                                                              measurementPoint.PhysicalChannels.Cast
                                                                                  <RefractometerChannelProxy>()
                                                                                  .ToArray(), calculationChannel, Index);

                m_MeasurementPoints.Add(mp);
                AddItem(mp);
            }

            #region Flow units

            // Created after the points exist, because GetIsHpiMeasure reads their fluid types.
            m_IsHpiMeasure = new TransmitterValue<bool>(this, Localization.IsHpiMeasure, GetIsHpiMeasure, b => { }, null);

            #endregion Flow units

            // Each proxy becomes a facade named after its channel id and is registered in the list
            // and as a container item.
            foreach (CalculationChannelProxy calculationChannelProxy in calculationChannelProxies)
            {
                IEnumerable<string> physicalChannelNames = GetAllPhysicalChannelNames();
                var name = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.CalculationChannelContainer, calculationChannelProxy.ChannelId);
                var calculationChannelFacade = new CalculationChannelFacade(this, name, calculationChannelProxy, physicalChannelNames);

                m_CalculationChannels.Add(calculationChannelFacade);
                AddItem(calculationChannelFacade);
            }

            // Reassigned now that the calculation channels are listed, so that two points plus one
            // channel can yield leakage. The handlers are attached only at the end, so this
            // assignment does not run ConfigureMeasurementTask.
            m_PrimaryMeasurementTaskType.Value = GetPrimaryTaskType();
            // The unit values read the first physical channel of the first point, so they are
            // created after the points. The second lambda turns a unit id into a localized unit
            // text for its parameter.
            m_SoundSpeedUnit = new TransmitterValue<uint>(this, Localization.MeasureTransmitterUnitSoundspeed, GetSoundSpeedUnit, u => { },
                                                          id => Helpers.GetLocalizedUnit(GPP.SoundSpeed, id));

            m_FlowVelocityUnit = new TransmitterValue<uint>(this, Localization.MeasureTransmitterUnitFlowVelocity, GetFlowVelocityUnit,
                                                            u => { }, id => Helpers.GetLocalizedUnit(GPP.FlowVelocity, id));

            m_VolumeFlowUnit = new TransmitterValue<uint>(this, Localization.MeasureTransmitterUnitVolumeFlow, GetVolumeFlowUnit, u => { },
                                                          id => Helpers.GetLocalizedUnit(GPP.VolumeFlow, id));

            m_VolumeFlowTotal = new TransmitterValue<uint>(this, Localization.MeasureTransmitterTotalUnitVolumeFlow, GetVolumeFlowTotalUnit,
                                                           u => { }, id => Helpers.GetLocalizedUnit(GPP.VolumeTotal, id));

            m_MassFlowUnit = new TransmitterValue<uint>(this, Localization.MeasureTransmitterUnitMassFlow, GetMassFlowUnit, u => { },
                                                        id => Helpers.GetLocalizedUnit(GPP.MassFlow, id));

            m_MassFlowTotal = new TransmitterValue<uint>(this, Localization.MeasureTransmitterTotalUnitMassFlow, GetMassFlowTotalUnit, u => { },
                                                         id => Helpers.GetLocalizedUnit(GPP.MassTotal, id));

            m_HeatFlowUnit = new TransmitterValue<uint>(this, Localization.MeasureTransmitterUnitHeatFlow, GetHeatFlowUnit, u => { },
                                                        id => Helpers.GetLocalizedUnit(GPP.HeatFlow, id));

            m_HeatFlowTotal = new TransmitterValue<uint>(this, Localization.MeasureTransmitterTotalUnitHeatFlow, GetHeatFlowTotalUnit,
                                                         u => { }, id => Helpers.GetLocalizedUnit(GPP.HeatTotal, id));

            // Every transmitter value becomes a container item, so the base class handles it
            // together with the points and channels.
            AddItem(m_PrimaryMeasurementTaskType);
            AddItem(m_SecondaryMeasurementTaskType);

            AddItem(m_SoundSpeedUnit);
            AddItem(m_FlowVelocityUnit);
            AddItem(m_VolumeFlowUnit);
            AddItem(m_VolumeFlowTotal);
            AddItem(m_MassFlowUnit);
            AddItem(m_MassFlowTotal);
            AddItem(m_HeatFlowUnit);
            AddItem(m_HeatFlowTotal);

            AddItem(m_IsHpiMeasure);

            // Subscribing last keeps the initial assignments above from triggering
            // reconfiguration.
            SubscribeEvents();
        }

        #endregion Initialization

        #region Calculation

        /// <summary>
        /// Gets the type of the primary task.
        /// </summary>
        /// <returns></returns>
        private EPrimaryMeasurementTaskType GetPrimaryTaskType()
        {
            //One measurement point, no calculation -> Flow velocity, volume flow, soundspeed, mass flow or heat flow
            if (1 == m_RawMeasurementPoints.Count() && 0 == m_CalculationChannels.Count)
            {
                // Case of one point and no calculation channel: the point's first physical channel
                // decides the type.
                RawMeasurementPoint measurementPoint = m_RawMeasurementPoints.FirstOrDefault();
                if (null == measurementPoint)
                {
                    s_Log.LogError("Error in GetPrimaryTaskType: invalid RawMeasurementPoint");
                    return EPrimaryMeasurementTaskType.NotAvailable;
                }
                PhysicalChannelProxy channel = measurementPoint.PhysicalChannels.FirstOrDefault();
                if (null == channel)
                {
                    s_Log.LogError("Error in GetPrimaryTaskType: invalid Physical Channels");
                    return EPrimaryMeasurementTaskType.NotAvailable;
                }

                // A gas channel makes this an HPI task. The setup's HPI mode selects plain HPI
                // unless the mode is InterfaceOnly.
                if (EFluidType.Gas == channel.Fluid.FluidType.Value)
                {
                    if (EHpiMode.InterfaceOnly != m_MeasurementTasks.LogicSetup.GetHpiMode())
                    {
                        return EPrimaryMeasurementTaskType.PrimaryTypeHpi;
                    }

                    return EPrimaryMeasurementTaskType.PrimaryTypeHpiInterface;
                }

                // For any other fluid, the result is the first type the definitions list for the
                // channel's primary result, skipping NotAvailable. An empty list gives
                // NotAvailable.
                EPrimaryResultId primaryResultId = channel.PrimaryMeasureResult.Value;
                EPrimaryMeasurementTaskType[] measurementTaskTypes = MeasurementTaskDefinitions.GetMeasurementTaskTypes(primaryResultId)
                                                                         .Where(t => t != EPrimaryMeasurementTaskType.NotAvailable)
                                                                         .ToArray();
                if (!measurementTaskTypes.Any())
                {
                    return EPrimaryMeasurementTaskType.NotAvailable;
                }

                return measurementTaskTypes.First();
            }

            // Two measurement point, one calculation channel -> Calculation channel measurement task
            if (2 == m_RawMeasurementPoints.Count() && 1 == m_CalculationChannels.Count)
            {
                // For leakage, the single calculation channel must be a SpecialCalculation that is
                // not a mean, which is how AddCalculationChannel sets it up.
                ILogicCalculation calculation = m_CalculationChannels.First().Calculation;

                if (null == calculation)
                {
                    return EPrimaryMeasurementTaskType.NotAvailable;
                }

                if (calculation.CalculationType.Value != ECalculationType.SpecialCalculation || calculation.IsMean.Value)
                {
                    return EPrimaryMeasurementTaskType.NotAvailable;
                }
                // Each raw point must hold exactly one physical channel, and both channels must
                // report the same primary result.
                RawMeasurementPoint firstRawMeasurementPoint = m_RawMeasurementPoints.ToList()[0];
                RawMeasurementPoint secondRawMeasurementPoint = m_RawMeasurementPoints.ToList()[1];

                if (1 != firstRawMeasurementPoint.PhysicalChannels.Length || 1 != secondRawMeasurementPoint.PhysicalChannels.Length)
                {
                    return EPrimaryMeasurementTaskType.NotAvailable;
                }

                //channel1 and channel2 should have the same primary measurement result
                PhysicalChannelProxy physicalChannel1 = firstRawMeasurementPoint.PhysicalChannels.First();
                PhysicalChannelProxy physicalChannel2 = secondRawMeasurementPoint.PhysicalChannels.First();
                if (physicalChannel1.PrimaryMeasureResult.Value != physicalChannel2.PrimaryMeasureResult.Value)
                {
                    return EPrimaryMeasurementTaskType.NotAvailable;
                }

                // The calculation needs at least two sources. Only the first two are compared, by
                // position, with the two points' channels.
                ICalculationSource[] sourceChannels = calculation.SourceChannels.ToArray();

                if (sourceChannels.Length < 2)
                {
                    return EPrimaryMeasurementTaskType.NotAvailable;
                }

                ICalculationSource firstSourceChannel = sourceChannels[0];
                ICalculationSource secondSourceChannel = sourceChannels[1];

                // Worked case: channels A and B are both VolumeFlow, with sources [A KeepSign, B
                // NegateValue]; the result is Leakage. If the sources are in the order [B, A], if
                // the signs are swapped, or if both channels are SoundSpeed, the result falls
                // through to NotAvailable.
                if (firstSourceChannel.ChannelId.Value == physicalChannel1.ChannelId
                    && secondSourceChannel.ChannelId.Value == physicalChannel2.ChannelId
                    && firstSourceChannel.SignHandling.Value == ESignHandlingType.KeepSign
                    && ESignHandlingType.NegateValue == secondSourceChannel.SignHandling.Value)
                {
                    if (EPrimaryResultId.NotAvailable == physicalChannel1.PrimaryMeasureResult.Value ||
                        EPrimaryResultId.MassFlow == physicalChannel1.PrimaryMeasureResult.Value ||
                        EPrimaryResultId.VolumeFlow == physicalChannel1.PrimaryMeasureResult.Value)
                    {
                        return EPrimaryMeasurementTaskType.PrimaryTypeLeakage;
                    }
                }
            }

            // Any other shape, such as three points, or two points without a calculation channel,
            // is NotAvailable.
            return EPrimaryMeasurementTaskType.NotAvailable;
        }

        /// <summary>
        /// Gets the type of the secondary task.
        /// </summary>
        /// <returns></returns>
        private EPrimaryResultId GetSecondaryTaskType()
        {
            // No points gives NotAvailable. One point gives its first channel's result.
            if (!m_RawMeasurementPoints.Any())
            {
                return EPrimaryResultId.NotAvailable;
            }

            if (1 == m_RawMeasurementPoints.Count())
            {
                RawMeasurementPoint measurementPoint = m_RawMeasurementPoints.FirstOrDefault();
                return GetPrimaryResultIdFromPhysicalChannel(measurementPoint);
            }

            // With several points, the common result is returned. For example, VolumeFlow and
            // VolumeFlow give VolumeFlow, while VolumeFlow and MassFlow give Invalid as soon as
            // the second point is read. Invalid marks mixed results, and the code below never
            // pushes it down to channels.
            EPrimaryResultId lastPrimaryResultId = EPrimaryResultId.Invalid;

            int measurementPointCount = 0;
            foreach (RawMeasurementPoint measurementPoint in m_RawMeasurementPoints)
            {
                EPrimaryResultId primaryResultId = GetPrimaryResultIdFromPhysicalChannel(measurementPoint);

                if (measurementPointCount > 0 && primaryResultId != lastPrimaryResultId)
                    return EPrimaryResultId.Invalid;

                lastPrimaryResultId = primaryResultId;

                measurementPointCount++;
            }

            return lastPrimaryResultId;
        }

        /// <summary>
        /// Copies the secondary type into the measure of every point and every calculation channel,
        /// unless the type is Invalid. Then nothing is written and each keeps its own result.
        /// </summary>
        private void SetPrimaryMeasureResultValue()
        {
            EPrimaryResultId secondaryTaskType = m_SecondaryMeasurementTaskType.Value;
            if (EPrimaryResultId.Invalid != m_SecondaryMeasurementTaskType.Value)
            {
                foreach (MeasurementPoint measurementPoint in m_MeasurementPoints)
                {
                    measurementPoint.Measure.PrimaryMeasureResult.Value = secondaryTaskType;
                }
                foreach (CalculationChannelFacade calculationChannel in m_CalculationChannels)
                {
                    calculationChannel.Measure.PrimaryMeasureResult.Value = secondaryTaskType;
                }
            }
        }

        /// <summary>
        /// The first physical channel of a raw point stands for the whole point.
        /// </summary>
        private static EPrimaryResultId GetPrimaryResultIdFromPhysicalChannel(RawMeasurementPoint measurementPoint)
        {
            PhysicalChannelProxy[] physicalChannels = measurementPoint.PhysicalChannels;
            PhysicalChannelProxy channel = physicalChannels.FirstOrDefault();
            return channel.PrimaryMeasureResult.Value;
        }

        private uint GetSoundSpeedUnit()
        {
            return GetTransmitterUnit(GPP.SoundSpeed);
        }

        private uint GetFlowVelocityUnit()
        {
            return GetTransmitterUnit(GPP.FlowVelocity);
        }

        private uint GetVolumeFlowUnit()
        {
            return GetTransmitterUnit(GPP.VolumeFlow);
        }

        private uint GetMassFlowUnit()
        {
            return GetTransmitterUnit(GPP.MassFlow);
        }

        private uint GetHeatFlowUnit()
        {
            return GetTransmitterUnit(GPP.HeatFlow);
        }

        private uint GetVolumeFlowTotalUnit()
        {
            return GetTransmitterUnit(GPP.VolumeTotal);
        }

        private uint GetMassFlowTotalUnit()
        {
            return GetTransmitterUnit(GPP.MassTotal);
        }

        private uint GetHeatFlowTotalUnit()
        {
            return GetTransmitterUnit(GPP.HeatTotal);
        }

        /// <summary>
        /// Unit ids come from the first physical channel of the first live point. For example,
        /// GPP.VolumeFlow returns that channel's VolumeFlowUnit. No points, no channels or an
        /// unlisted parameter give 0.
        /// </summary>
        private uint GetTransmitterUnit(GPP gpp)
        {
            if (null == m_MeasurementPoints || 0 == m_MeasurementPoints.Count)
            {
                return 0;
            }
            MeasurementPoint measurementPoint = m_MeasurementPoints[0];
            if (null == measurementPoint)
            {
                return 0;
            }

            List<PhysicalChannelProxy> physicalChannels = m_MeasurementPoints[0].PhysicalChannels.ToList();
            if (!physicalChannels.Any())
                return 0;

            GPP parameter = gpp;
            switch (parameter)
            {
                default:
                    return 0;

                case GPP.SoundSpeed:
                    return physicalChannels[0].SoundSpeedUnit.Value;

                case GPP.FlowVelocity:
                    return physicalChannels[0].FlowVelocityUnit.Value;

                case GPP.VolumeFlow:
                    return physicalChannels[0].VolumeFlowUnit.Value;

                case GPP.MassFlow:
                    return physicalChannels[0].MassFlowUnit.Value;

                case GPP.HeatFlow:
                    return physicalChannels[0].HeatFlowUnit.Value;

                case GPP.VolumeTotal:
                    return physicalChannels[0].VolumeFlowTotalUnit.Value;

                case GPP.MassTotal:
                    return physicalChannels[0].MassFlowTotalUnit.Value;

                case GPP.HeatTotal:
                    return physicalChannels[0].HeatFlowTotalUnit.Value;
            }
        }

        /// <summary>
        /// Gets if any measurment point in the measurement task is HPI.
        /// </summary>
        /// <returns>True if any measurment point in the measurement task is HPI, false if not</returns>
        private bool GetIsHpiMeasure()
        {
            // True as soon as one point's selected fluid is gas. Used both as the getter of the
            // HPI value and by UpdateIsHpiMeasure.
            return m_MeasurementPoints.Any(measurementPoint => EFluidType.Gas == measurementPoint.MeasurementAndFluid.SelectedFluid.FluidType.Value);
        }

        #endregion Calculation

        #region Rules

        private void AddAllRules()
        {
            // When the primary type is one of the four listed single-result types, the secondary
            // type is made read-only. Other primary types leave it editable.
            Rule
                .IfRelevantAndEqualsAny(m_PrimaryMeasurementTaskType,
                                        EPrimaryMeasurementTaskType.PrimaryTypeVolumeFlow,
                                        EPrimaryMeasurementTaskType.PrimaryTypeMassFlow,
                                        EPrimaryMeasurementTaskType.PrimaryTypeHeatFlow,
                                        EPrimaryMeasurementTaskType.PrimaryTypeSoundspeed)
                .SetReadOnly(m_SecondaryMeasurementTaskType);

            // Used by all measure
            Rule
                .IfRelevantAndEquals(m_SecondaryMeasurementTaskType, EPrimaryResultId.SoundSpeed)
                .SetRelevant(m_SoundSpeedUnit);
            Rule
                .IfRelevantAndEquals(m_SecondaryMeasurementTaskType, EPrimaryResultId.FlowVelocity)
                .SetRelevant(m_FlowVelocityUnit);
            // NotAvailable also makes the volume flow units relevant, so a task without a known
            // result still shows them.
            Rule
                .IfRelevantAndEqualsAny(m_SecondaryMeasurementTaskType, EPrimaryResultId.VolumeFlow, EPrimaryResultId.NotAvailable)
                .SetRelevant(m_VolumeFlowUnit, m_VolumeFlowTotal);
            Rule
                .IfRelevantAndEquals(m_SecondaryMeasurementTaskType, EPrimaryResultId.MassFlow)
                .SetRelevant(m_MassFlowUnit, m_MassFlowTotal);
            Rule
                .IfRelevantAndEquals(m_SecondaryMeasurementTaskType, EPrimaryResultId.ThermalFlow)
                .SetRelevant(m_HeatFlowUnit, m_HeatFlowTotal);

            // Dependance between different measurement points
            AddMeasurementPointRules();
        }

        /// <summary>
        /// Removes the current fluid-type rule, if there is one, and clears the field so the rule
        /// is not removed twice.
        /// </summary>
        private void RemoveMeasurementPointRules()
        {
            // Remove old measuremnt point rule
            if (null != m_MeasurementPointRule)
            {
                Rule.RemoveRule(m_MeasurementPointRule);
                m_MeasurementPointRule = null;
            }
        }

        /// <summary>
        /// Measurement point sources has depedances between the different measuremnt points
        /// and need special treating.
        /// </summary>
        private void AddMeasurementPointRules()
        {
            // Snapshot of every point's fluid-type value. The rule built below watches exactly
            // this array and flags errors on it.
            ITransmitterValueBase[] sourcePoints =
                MeasurementPoints.Select(mp => mp.MeasurementAndFluid.SelectedFluid.FluidType).OfType<ITransmitterValueBase>().ToArray();

            // With no points no rule is built, and m_MeasurementPointRule keeps whatever value it
            // had.
            if (sourcePoints.Any())
            {
                // While the primary type is relevant and the fluids are mixed, an error is set on
                // every watched fluid-type value.
                m_MeasurementPointRule = Rule
                                             .IfRelevantAndTrue(PrimaryMeasurementTaskType, SomeFluidTypesAnalytics)
                                             .And
                                             .Watch(sourcePoints)
                                             .SetError(() => LordeNo.Localization.Setup.Setup.AllFluidTypesMustBeAnalyticsErrors, sourcePoints);
            }
        }

        /// <summary>
        /// True only for a mix: at least one Analytics fluid and at least one other fluid, for
        /// example Analytics plus Liquid. All Analytics, no Analytics or no points give false.
        /// </summary>
        private bool SomeFluidTypesAnalytics()
        {
            return MeasurementPoints.Any(mp => EFluidType.Analytics == mp.MeasurementAndFluid.SelectedFluid.FluidType.Value)
                   && MeasurementPoints.Any(mp => EFluidType.Analytics != mp.MeasurementAndFluid.SelectedFluid.FluidType.Value);
        }

        /// <summary>
        /// Configures the measurement task.
        /// </summary>
        /// <returns></returns>
        private bool ConfigureMeasurementTask()
        {
            // Primary result Id keep not available.
            if (EPrimaryMeasurementTaskType.NotAvailable == (m_PrimaryMeasurementTaskType.Value))
            {
                // With no primary type, the structure is left as it is, but the task is still
                // marked changed and success is reported.
                m_IsMeasurementTaskChanged = true;
                HandleConfigureMeasurementTaskResult(true);
                return true;
            }

            // Coming from a single-point type to any type other than leakage only pushes the
            // result id again. For example, VolumeFlow to MassFlow keeps the points and channels
            // and does not set the changed flag.
            if (EPrimaryMeasurementTaskType.PrimaryTypeLeakage != m_PrimaryMeasurementTaskType.Value)
            {
                // Switch between single point task types, don't need to add points.
                switch (m_LastMeasurementTaskType)
                {
                    case EPrimaryMeasurementTaskType.PrimaryTypeIndividual:
                    case EPrimaryMeasurementTaskType.PrimaryTypeVolumeFlow:
                    case EPrimaryMeasurementTaskType.PrimaryTypeMassFlow:
                    case EPrimaryMeasurementTaskType.PrimaryTypeHeatFlow:
                    case EPrimaryMeasurementTaskType.PrimaryTypeHpi:
                    case EPrimaryMeasurementTaskType.PrimaryTypeHpiInterface:
                        // Configure measuremnt points
                        SetPrimaryMeasureResultValue();
                        HandleConfigureMeasurementTaskResult(true);
                        return true;
                }
            }

            // From here the structure changes. A move to a non-leakage type drops all calculation
            // channels and keeps one point. A move to leakage builds two points and one
            // calculation channel.
            m_IsMeasurementTaskChanged = true;
            if (EPrimaryMeasurementTaskType.PrimaryTypeLeakage != m_PrimaryMeasurementTaskType.Value)
            {
                // Calculation shall be switched off
                bool isOk = AdjustCalculationChannelCount(0);

                // Points are removed only if the calculation channels could be adjusted first.
                if (isOk)
                {
                    // Points are trimmed from the end whatever their type; ultrasonic points are
                    // added only when fewer than the count remain.
                    isOk = AdjustUltrasonicMeasurementPointCount(1);
                }
                if (!isOk)
                {
                    HandleConfigureMeasurementTaskResult(false);
                    return false;
                }
                SetPrimaryMeasureResultValue();
            }
            else
            {
                //when primary measurement task is set to difference from flow, the measurement points should contain only one physical channel.
                foreach (MeasurementPoint measurementPoint in m_MeasurementPoints)
                {
                    // Extra sensors are removed from the end through the public remove action,
                    // which also unlinks them from the calculations and marks the task changed.
                    while (measurementPoint.UsedPhysicalChannels.Count() > 1)
                    {
                        string lastUsedPhysicalChannelId = measurementPoint.UsedPhysicalChannels.LastOrDefault();
                        if (null != lastUsedPhysicalChannelId)
                        {
                            RemoveSensorFromMeasurementPoint(measurementPoint, lastUsedPhysicalChannelId);
                        }
                    }
                }

                //Flow difference calculation has to have at least two measurement points
                bool isOk = AdjustUltrasonicMeasurementPointCount(2);

                //Flow difference calculation has to have at least one calculation
                if (isOk)
                {
                    // The calculation channel is added only after the two points exist, so that
                    // their channels can become its sources below.
                    isOk = AdjustCalculationChannelCount(1);
                }
                // On failure, the failure event is raised. The handler then restores the previous
                // primary type.
                if (!isOk)
                {
                    HandleConfigureMeasurementTaskResult(false);
                    return false;
                }

                //Collect the physical channels of all measurement points
                List<PhysicalChannelProxy> physcialChannels = new List<PhysicalChannelProxy>();
                // All channels of all points become the calculation's sources, in point order.
                // This keeps the first point's channel first, as GetPrimaryTaskType expects.
                foreach (MeasurementPoint measurementPoint in m_MeasurementPoints)
                {
                    physcialChannels.AddRange(measurementPoint.PhysicalChannels);
                }
                CalculationChannelFacade calculation = m_CalculationChannels.First();
                calculation.SetSourceChannels(physcialChannels, true);

                // Configure measurement task
                SetPrimaryMeasureResultValue();
            }

            // Each restructuring path ends with one setup-wide refresh and one change event before
            // success is reported.
            m_MeasurementTasks.LogicSetup.UpdateRulesForLinkagesRemoteActionsAndProcessInputs();
            if (null != MeasurementPointsChanged)
                MeasurementPointsChanged(this, null);

            HandleConfigureMeasurementTaskResult(true);
            return true;
        }

        /// <summary>
        /// Raises the success event or the failure event. The failure event carries the primary
        /// type currently set, which is the one that failed.
        /// </summary>
        private void HandleConfigureMeasurementTaskResult(bool success)
        {
            if (success)
            {
                if (null != ConfigureMeasurementTaskSuccess)
                    ConfigureMeasurementTaskSuccess(this, null);
            }
            else
            {
                if (null != ConfigureMeasurementTaskFailed)
                    ConfigureMeasurementTaskFailed(this, new PrimaryMeasurementTaskTypeEventArgs(m_PrimaryMeasurementTaskType.Value));
            }
        }

        #endregion Rules

        #region Helper functions for measurement point action

        /// <summary>
        /// Adds the calculation channel.
        /// </summary>
        /// <param name="calculationChannelProxy">The calculation channel proxy.</param>
        private void AddCalculationChannel(CalculationChannelProxy calculationChannelProxy)
        {
            // Builds a facade named after the channel id, with the setup's physical channel names.
            IEnumerable<string> physicalChannelNames = GetAllPhysicalChannelNames();

            var name = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.CalculationChannelContainer, calculationChannelProxy.ChannelId);
            var calculationChannelFacade = new CalculationChannelFacade(this, name, calculationChannelProxy, physicalChannelNames);

            // The facade becomes a container item before it is activated and configured.
            AddItem(calculationChannelFacade);
            calculationChannelFacade.IsActive.Value = true;
            // SpecialCalculation and IsMean set to false are the settings GetPrimaryTaskType
            // requires to recognise leakage.
            calculationChannelFacade.Calculation.CalculationType.Value = ECalculationType.SpecialCalculation;
            calculationChannelFacade.Calculation.IsMean.Value = false;
            // Invalid is not pushed, so with mixed point results the new channel keeps its own
            // result id.
            if (EPrimaryResultId.Invalid != SecondaryMeasurementTaskType.Value)
            {
                calculationChannelFacade.Measure.PrimaryMeasureResult.Value = SecondaryMeasurementTaskType.Value;
            }
            m_CalculationChannels.Add(calculationChannelFacade);
            m_IsMeasurementTaskChanged = true;
            m_MeasurementTasks.LogicSetup.UpdateRulesForLinkagesRemoteActionsAndProcessInputs();
            // The facade is synced and given its rules only after the setup refresh.
            calculationChannelFacade.Synchronized();

            // Add rules for the new calculation channel
            calculationChannelFacade.AddRules();

            if (null != MeasurementPointsChanged)
                MeasurementPointsChanged(this, null);
        }

        /// <summary>
        /// Adjusts the calculation channel count.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        private bool AdjustCalculationChannelCount(int count)
        {
            // Removes channels from the end until the count is reached. For example, a count of 0
            // with two channels destroys both, the last one first.
            while (m_CalculationChannels.Count > count)
            {
                CalculationChannelFacade calculationChannel = m_CalculationChannels.Last();
                if (null == calculationChannel)
                {
                    return false;
                }
                DestroyCalculationChannel(calculationChannel);
                m_CalculationChannels.Remove(calculationChannel);
            }

            while (m_CalculationChannels.Count < count)
            {
                // Missing channels come from the setup's inactive pool. An empty pool returns
                // false, and the channels added or removed so far stay as they are.
                CalculationChannelProxy calculationChannelProxy = m_MeasurementTasks.LogicSetup.GetInactiveCalculationChannel();
                if (null == calculationChannelProxy)
                {
                    return false;
                }

                AddCalculationChannel(calculationChannelProxy);
            }

            return true;
        }

        /// <summary>
        /// Adjusts the ultrasonic measurement point count.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        private bool AdjustUltrasonicMeasurementPointCount(int count)
        {
            // Trims points from the end until at most the requested count remains.
            while (m_MeasurementPoints.Count > count)
            {
                MeasurementPoint measurementPoint = m_MeasurementPoints.Last();
                if (null == measurementPoint)
                {
                    return false;
                }

                DestroyMeasurementPoint(measurementPoint);
                m_MeasurementPoints.Remove(measurementPoint);
            }

            while (m_MeasurementPoints.Count < count)
            {
                // AddUltrasonicMeasurementPoint returns false only on a read-only setup. Each call
                // also rebuilds the fluid-type rule and raises MeasurementPointsChanged.
                bool result = AddUltrasonicMeasurementPoint();
                if (!result)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Destroys the measurement point.
        /// </summary>
        /// <param name="measurementPoint">The measurement point.</param>
        private void DestroyMeasurementPoint(MeasurementPoint measurementPoint)
        {
            // Leaves the list untouched; callers remove the point from m_MeasurementPoints right
            // after this call.
            measurementPoint.IsActive.Value = false;
            measurementPoint.DestroyItems();
            RemoveItem(measurementPoint);
        }

        /// <summary>
        /// Destroys the calculation channel.
        /// </summary>
        /// <param name="calculationChannelFacade">The calculation channel facade.</param>
        private void DestroyCalculationChannel(CalculationChannelFacade calculationChannelFacade)
        {
            // Leaves the list untouched; callers remove the facade from m_CalculationChannels
            // right after this call.
            calculationChannelFacade.IsActive.Value = false;
            calculationChannelFacade.DestroyItems();
            RemoveItem(calculationChannelFacade);
        }

        /// <summary>
        /// Initializes the secondary measurement task.
        /// </summary>
        private void InitializeSecondaryMeasurementTask()
        {
            // With no primary type the secondary type keeps its value. Otherwise it becomes the
            // first result the definitions list for the type, or NotAvailable when the list is
            // empty.
            if (EPrimaryMeasurementTaskType.NotAvailable == m_PrimaryMeasurementTaskType.Value)
            {
                return;
            }
            EPrimaryResultId[] primaryResultIds = MeasurementTaskDefinitions.GetPrimaryResults(m_PrimaryMeasurementTaskType.Value).ToArray();
            m_SecondaryMeasurementTaskType.Value = primaryResultIds.Any() ? primaryResultIds.FirstOrDefault() : EPrimaryResultId.NotAvailable;
        }

        /// <summary>
        /// Unlinks the physical channels from all calculations.
        /// </summary>
        /// <param name="physicalChannels">The physical channels.</param>
        private void UnlinkPhysicalChannelsFromCalculations(IEnumerable<PhysicalChannelProxy> physicalChannels)
        {
            // Each calculation channel of this task is asked to drop the given physical channels
            // as sources.
            if (null == CalculationChannels)
            {
                return;
            }

            // The channels are materialised once, so that every calculation channel gets the same
            // array instead of running a lazy sequence again.
            var removedPhysicalChannels = physicalChannels as PhysicalChannelProxy[] ?? physicalChannels.ToArray();
            foreach (CalculationChannelFacade calculationChannel in m_CalculationChannels)
            {
                calculationChannel.UnlinkPhysicalChannels(removedPhysicalChannels);
            }
        }

        #endregion Helper functions for measurement point action

        #region Event Handling

        /// <summary>
        /// Subscribes to all events.
        /// </summary>
        private void SubscribeEvents()
        {
            // Detaching first means repeated calls never attach a handler twice. Removing a
            // handler that was never attached has no effect on a C# event.
            UnsubscribeEvents();
            m_PrimaryMeasurementTaskType.ValueChanged += OnPrimaryMeasurementTaskTypeChanged;
            m_SecondaryMeasurementTaskType.ValueChanged += OnSecondaryMeasurementTaskTypeChanged;

            // The sound speed unit has no handler here, and UpdateUnit has no sound speed case, so
            // changes to it are not copied to the channel measures.
            m_FlowVelocityUnit.ValueChanged += OnFlowVelocityUnitChanged;
            m_VolumeFlowUnit.ValueChanged += OnVolumeFlowUnitChanged;
            m_MassFlowUnit.ValueChanged += OnMassFlowUnitChanged;
            m_HeatFlowUnit.ValueChanged += OnHeatFlowUnitChanged;
            m_VolumeFlowTotal.ValueChanged += OnVolumeFlowTotalUnitChanged;
            m_MassFlowTotal.ValueChanged += OnMassFlowTotalUnitChanged;
            m_HeatFlowTotal.ValueChanged += OnHeatFlowTotalUnitChanged;
        }

        /// <summary>
        /// Unsubscribes from all events.
        /// </summary>
        private void UnsubscribeEvents()
        {
            m_PrimaryMeasurementTaskType.ValueChanged -= OnPrimaryMeasurementTaskTypeChanged;
            m_SecondaryMeasurementTaskType.ValueChanged -= OnSecondaryMeasurementTaskTypeChanged;

            m_FlowVelocityUnit.ValueChanged -= OnFlowVelocityUnitChanged;
            m_VolumeFlowUnit.ValueChanged -= OnVolumeFlowUnitChanged;
            m_MassFlowUnit.ValueChanged -= OnMassFlowUnitChanged;
            m_HeatFlowUnit.ValueChanged -= OnHeatFlowUnitChanged;
            m_VolumeFlowTotal.ValueChanged -= OnVolumeFlowTotalUnitChanged;
            m_MassFlowTotal.ValueChanged -= OnMassFlowTotalUnitChanged;
            m_HeatFlowTotal.ValueChanged -= OnHeatFlowTotalUnitChanged;
        }

        private void OnPrimaryMeasurementTaskTypeChanged(object sender, EventArgs e)
        {
            // The secondary type is set before configuring, so the SetPrimaryMeasureResultValue
            // calls inside ConfigureMeasurementTask push the new result id.
            InitializeSecondaryMeasurementTask();
            bool success = ConfigureMeasurementTask();
            if (!success)
            {
                //revert Primary MeasurementTask to last value set for it.
                m_PrimaryMeasurementTaskType.Value = m_LastMeasurementTaskType;
                return;
            }

            // Recorded only after success, so that the next failed change reverts to this type.
            m_LastMeasurementTaskType = m_PrimaryMeasurementTaskType.Value;

            switch (m_PrimaryMeasurementTaskType.Value)
            {
                default:
                    break;

                // HPI types force every point to gas. The single-point and leakage types turn gas
                // points into liquid and leave others alone. Any other type, such as NotAvailable,
                // leaves the fluids unchanged.
                case EPrimaryMeasurementTaskType.PrimaryTypeHpiInterface:
                case EPrimaryMeasurementTaskType.PrimaryTypeHpi:
                    foreach (MeasurementPoint measurementPoint in m_MeasurementPoints)
                    {
                        measurementPoint.MeasurementAndFluid.SelectedFluid.FluidType.Value = EFluidType.Gas;
                    }
                    break;

                case EPrimaryMeasurementTaskType.PrimaryTypeIndividual:
                case EPrimaryMeasurementTaskType.PrimaryTypeVolumeFlow:
                case EPrimaryMeasurementTaskType.PrimaryTypeMassFlow:
                case EPrimaryMeasurementTaskType.PrimaryTypeHeatFlow:
                case EPrimaryMeasurementTaskType.PrimaryTypeLeakage:
                    foreach (MeasurementPoint measurementPoint in m_MeasurementPoints)
                    {
                        if (measurementPoint.MeasurementAndFluid.SelectedFluid.FluidType.Value == EFluidType.Gas)
                        {
                            measurementPoint.MeasurementAndFluid.SelectedFluid.FluidType.Value = EFluidType.Liquid;
                        }
                    }
                    break;
            }
        }

        private void OnSecondaryMeasurementTaskTypeChanged(object sender, EventArgs e)
        {
            // Keeps every point and calculation channel measure on the task's secondary result,
            // except while it is Invalid.
            SetPrimaryMeasureResultValue();
        }

        private void OnFlowVelocityUnitChanged(object sender, EventArgs e)
        {
            UpdateTransmitterUnit(GPP.FlowVelocity);
        }

        private void OnVolumeFlowUnitChanged(object sender, EventArgs e)
        {
            UpdateTransmitterUnit(GPP.VolumeFlow);
        }

        private void OnMassFlowUnitChanged(object sender, EventArgs e)
        {
            UpdateTransmitterUnit(GPP.MassFlow);
        }

        private void OnHeatFlowUnitChanged(object sender, EventArgs e)
        {
            UpdateTransmitterUnit(GPP.HeatFlow);
        }

        private void OnVolumeFlowTotalUnitChanged(object sender, EventArgs e)
        {
            UpdateTransmitterUnit(GPP.VolumeTotal);
        }

        private void OnMassFlowTotalUnitChanged(object sender, EventArgs e)
        {
            UpdateTransmitterUnit(GPP.MassTotal);
        }

        private void OnHeatFlowTotalUnitChanged(object sender, EventArgs e)
        {
            UpdateTransmitterUnit(GPP.HeatTotal);
        }

        private void UpdateTransmitterUnit(GPP measureGpp)
        {
            // Skipped while the points report mixed results. Otherwise the task-level unit is
            // copied into every point and calculation channel measure; for example, a change of
            // the volume total unit sets each measure's VolumeFlowTotalUnit.
            if (EPrimaryResultId.Invalid == m_SecondaryMeasurementTaskType.Value)
            {
                return;
            }

            foreach (MeasurementPoint measurementPoint in m_MeasurementPoints)
            {
                UpdateUnit(measurementPoint.Measure, measureGpp);
            }

            foreach (CalculationChannelFacade calculationChannel in m_CalculationChannels)
            {
                UpdateUnit(calculationChannel.Measure, measureGpp);
            }
        }

        private void UpdateUnit(ILogicChannelMeasure measure, GPP measureGpp)
        {
            // Copies the one task-level unit that matches the parameter. An unlisted parameter
            // leaves the measure unchanged.
            switch (measureGpp)
            {
                default:
                    return;

                case GPP.FlowVelocity:
                    measure.FlowVelocityUnit.Value = m_FlowVelocityUnit.Value;
                    return;

                case GPP.VolumeFlow:
                    measure.VolumeFlowUnit.Value = m_VolumeFlowUnit.Value;
                    return;

                case GPP.MassFlow:
                    measure.MassFlowUnit.Value = m_MassFlowUnit.Value;
                    return;

                case GPP.HeatFlow:
                    measure.HeatFlowUnit.Value = m_HeatFlowUnit.Value;
                    return;

                case GPP.VolumeTotal:
                    measure.VolumeFlowTotalUnit.Value = m_VolumeFlowTotal.Value;
                    return;

                case GPP.MassTotal:
                    measure.MassFlowTotalUnit.Value = m_MassFlowTotal.Value;
                    return;

                case GPP.HeatTotal:
                    measure.HeatFlowTotalUnit.Value = m_HeatFlowTotal.Value;
                    return;
            }
        }
        #endregion Event Handling

        #region private fields

        #region TransmitterValues

        /// <summary>
        /// Task-level transmitter values. They are created in Initialize, registered as container
        /// items and, except for sound speed and HPI, watched by the handlers above.
        /// </summary>
        private TransmitterValue<EPrimaryMeasurementTaskType> m_PrimaryMeasurementTaskType;
        private TransmitterValue<EPrimaryResultId> m_SecondaryMeasurementTaskType;
        private TransmitterValue<uint> m_SoundSpeedUnit;
        private TransmitterValue<uint> m_FlowVelocityUnit;
        private TransmitterValue<uint> m_VolumeFlowUnit;
        private TransmitterValue<uint> m_MassFlowUnit;
        private TransmitterValue<uint> m_HeatFlowUnit;
        private TransmitterValue<uint> m_VolumeFlowTotal;
        private TransmitterValue<uint> m_MassFlowTotal;
        private TransmitterValue<uint> m_HeatFlowTotal;
        private TransmitterValue<bool> m_IsHpiMeasure;

        #endregion TransmitterValues

        private bool m_IsMeasurementTaskChanged;

        /// <summary>
        /// Current fluid-type rule, kept so it can be removed before it is rebuilt. It is null
        /// until the first build with at least one point, and after each removal.
        /// </summary>
        private IRule m_MeasurementPointRule;

        #endregion private fields
    }
}
