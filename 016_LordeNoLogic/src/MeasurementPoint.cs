/*
 * A measurement point combines one or more physical sensor channels and an optional calculation
 * channel into one container. The constructor calls Initialize, which builds facades over the
 * channels for measurement and fluid, input linkages, alarms, remote actions and the combined
 * active state. AddNewSensor and RemovePhysicalChannel keep the two channel lists, these facades
 * and the calculation channel in step. Each then rebuilds the localization argument from the
 * channel ids and renames the point through the owning measurement task. Compare entries are built
 * from the points of the measurement tasks; their CompareChanged events rebuild the compare sets
 * and restart the matcher. DestroyItems drops those handlers and disposes the matcher before it
 * clears the proxy collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Logic.Setup.MeasurementTask;
using LordeNo.Contracts.MediaLibraries;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Localization.UI;

namespace LordeNo.Logic
{
    /// <summary>
    /// Subclasses only supply Type and a typed constructor; all channel, facade, rule and compare
    /// handling lives here.
    /// </summary>
    public abstract class MeasurementPoint : TransmitterItemContainerBase, ILogicMeasurementPoint
    {
        /// <summary>
        /// Owning task, kept with its concrete type. It supplies global settings, definitions,
        /// fallback and transducer services, access to free calculation channels through its setup,
        /// and the rename hook.
        /// </summary>
        private readonly MeasurementTask m_MeasurementTask;
        private readonly ILogicProcessInputs m_ProcessInputs;
        private readonly GlobalSettings m_GlobalSettings;
        private readonly LogicDefinitions m_LogicDefinitions;

        /// <summary>
        /// Null while the point has no calculation channel. Initialize or AddNewSensor sets it, and
        /// RemovePhysicalChannel clears it when fewer than two sensors remain.
        /// </summary>
        private CalculationChannelFacade m_CalculationChannel;
        private MeasurementAndFluidFacade m_MeasurementAndFluid;
        private ProcessInputLinkagesCollectionFacade m_InputLinkages;
        private RemoteActionsCollectionFacade m_RemoteActions;
        private AlarmsCollectionFacade m_Alarms;
        /// <summary>
        /// Combines the IsActive value of every proxy in m_Channels, so the calculation channel
        /// counts as soon as its proxy is in that list.
        /// </summary>
        private TransmitterValueCollectionFacade<ChannelProxy, bool> m_IsActive;

        /// <summary>
        /// m_Channels holds the sensors and also the calculation channel proxy when one exists.
        /// m_PhysicalChannels holds only the sensors. Every add or remove must touch both lists.
        /// </summary>
        private readonly ObservableCollection<ChannelProxy> m_Channels;
        private readonly ObservableCollection<PhysicalChannelProxy> m_PhysicalChannels;

        /// <summary>
        /// Points of the compare entries currently marked IsCompare;
        /// OnCompareMeasurementPointsChanged rebuilds it.
        /// </summary>
        private readonly List<ILogicMeasurementPoint> m_CompareSets;
        private readonly List<ICompareMeasurementPoint> m_CompareMeasurementPoints;
        /// <summary>
        /// StartMatching creates it lazily, and ReleaseMeasurementPointMatcher disposes it and sets
        /// it back to null.
        /// </summary>
        private MeasurementPointMatcher m_MeasurementPointMatcher;

        /// <summary>
        /// The base constructor gets its localization from the static CreateLocalizationInfo,
        /// because no instance field is set at that point.
        /// </summary>
        protected MeasurementPoint(MeasurementTask measurementTask, ILogicDeviceDescription deviceDescription, ILogicProcessInputs processInputs,
            IEnumerable<PhysicalChannelProxy> physicalChannels,
            CalculationChannelProxy calculationChannelProxy, int measurementTaskIndex)
            : base(measurementTask, CreateLocalizationInfo(physicalChannels, calculationChannelProxy), true)
        {
            m_MeasurementTask = measurementTask;
            m_ProcessInputs = processInputs;
            // Holds the same object as m_MeasurementTask, exposed through the interface.
            MeasurementTask = measurementTask;
            MeasurementTaskIndex = measurementTaskIndex;

            m_GlobalSettings = measurementTask.GlobalSettings;
            m_LogicDefinitions = measurementTask.Definitions;

            // The collections must exist before Initialize fills them.
            m_Channels = new ObservableCollection<ChannelProxy>();
            m_PhysicalChannels = new ObservableCollection<PhysicalChannelProxy>();
            m_CompareMeasurementPoints = new List<ICompareMeasurementPoint>();
            m_CompareSets = new List<ILogicMeasurementPoint>();

            // Runs last because it reads m_GlobalSettings and m_MeasurementTask and needs the
            // empty collections.
            Initialize(physicalChannels, calculationChannelProxy, deviceDescription, processInputs);
        }

        public abstract EPhysicalChannelType Type { get; }

        /// <summary>
        /// Set only by UpdateNameAndId from the localization argument, and always equal to
        /// ChannelId.
        /// </summary>
        public string Name { get; private set; }

        public int MeasurementTaskIndex { get; private set; }

        public ILogicMeasurementTask MeasurementTask { get; private set; }

        /// <summary>
        /// The calculation channel if any.
        /// </summary>
        public ILogicCalculationChannel CalculationChannel
        {
            get { return m_CalculationChannel; }
        }

        /// <summary>
        /// A list of the unique ids of all the physical channel ids used for calculation channel.
        /// </summary>
        public IEnumerable<string> UsedPhysicalChannels
        {
            // Each read builds a new list of the current sensor ids.
            get { return GetUsedPhysicalChannelsIds(); }
        }

        public ILogicMeasurementAndFluid MeasurementAndFluid
        {
            get { return m_MeasurementAndFluid; }
        }

        public ILogicInputLinkages InputLinkages
        {
            get { return m_InputLinkages; }
        }

        public IEnumerable<ICompareMeasurementPoint> CompareMeasurementPoints
        {
            get { return m_CompareMeasurementPoints; }
        }

        public IEnumerable<ILogicMeasurementPoint> CompareSets
        {
            get { return m_CompareSets; }
        }

        /// <summary>
        /// Does nothing when a matcher already exists or there are no compare sets. To restart
        /// matching, call ReleaseMeasurementPointMatcher first.
        /// </summary>
        public void StartMatching()
        {
            if (m_MeasurementPointMatcher != null)
            {
                return;
            }

            if (!CompareSets.Any())
            {
                return;
            }

            // Compare sets are cast to MeasurementPoint with as and handed to the matcher together
            // with this point.
            var measurementTasks = CompareSets.Select(compareMeasurementPoint => compareMeasurementPoint as MeasurementPoint).ToList();

            m_MeasurementPointMatcher = new MeasurementPointMatcher(this, measurementTasks);
        }

        private void ReleaseMeasurementPointMatcher()
        {
            // Can be called repeatedly; after the first call it returns at once.
            if (m_MeasurementPointMatcher == null) return;

            m_MeasurementPointMatcher.Dispose();
            m_MeasurementPointMatcher = null;
        }

        public string ChannelId { get; private set; }

        public ITransmitterValue<bool> IsActive
        {
            get { return m_IsActive; }
        }

        public ILogicChannelMeasure Measure
        {
            // Comes from the measurement and fluid facade, not from a field of its own.
            get { return MeasurementAndFluid.Measure; }
        }

        public ILogicRemoteActions RemoteActions
        {
            get { return m_RemoteActions; }
        }

        public ILogicAlarms Alarms
        {
            get { return m_Alarms; }
        }

        /// <summary>
        /// Handlers are removed before the matcher is released, so a late CompareChanged cannot
        /// start a new matcher during teardown. The base class destroys the child facades last.
        /// </summary>
        public override void DestroyItems()
        {
            UnsubscribeCompareMeasurementPointsEvents();

            ReleaseMeasurementPointMatcher();

            Helpers.ClearProxyCollection(m_Channels);
            Helpers.ClearProxyCollection(m_PhysicalChannels);

            base.DestroyItems();
        }

        internal IEnumerable<PhysicalChannelProxy> PhysicalChannels
        {
            get { return m_PhysicalChannels; }
        }

        private ILogicMeasurementTasks MeasurementTasks
        {
            get { return m_MeasurementTask.MeasurementTasks; }
        }

        internal MeasurementTask GetMeasurementTask
        {
            get { return m_MeasurementTask; }
        }

        internal IFallbackValuesCalculation FallbackValuesCalculation
        {
            get { return m_MeasurementTask.FallbackValuesCalculation; }
        }

        internal ITransducerModelBuilder TransducerModelBuilder
        {
            get { return m_MeasurementTask.TransducerModelBuilder; }
        }

        internal IEnumerable<ILogicUserFluid> UserFluids
        {
            get { return m_LogicDefinitions.FluidDefinitions.UserFluids.UserFluids; }
        }

        internal IEnumerable<ILogicUserMaterial> UserMaterials
        {
            get { return m_LogicDefinitions.MaterialDefinitions.UserMaterials.UserMaterials; }
        }

        internal GlobalSettings GlobalSettings
        {
            get { return m_GlobalSettings; }
        }

        internal LogicDefinitions LogicDefinitions
        {
            get { return m_LogicDefinitions; }
        }

        internal MeasurementAndFluidFacade MeasurementAndFluidFacade
        {
            get { return m_MeasurementAndFluid; }
        }

        /// <summary>
        /// Returns Failed when no calculation channel can be had, and Canceled when the callback
        /// aborts. Otherwise it returns Success after adding the sensor, activating it and renaming
        /// the point.
        /// </summary>
        internal virtual EAddSensorOperationResult AddNewSensor(PhysicalChannelProxy physicalChannel, Func<AddSensorConflicts, EAddSensorConflictResolution> conflictCallback)
        {
            // A point without a calculation channel needs a free one for the new pair; without it
            // the point is left as it is.
            if (m_CalculationChannel == null && m_MeasurementTask.MeasurementTasks.LogicSetup.GetInactiveCalculationChannel() == null)
            {
                return EAddSensorOperationResult.Failed;
            }

            // Conflicts are checked only when exactly one sensor exists, which is when the point
            // turns from a single sensor into a pair. With two or more sensors there is no check.
            if (m_PhysicalChannels.Count == 1)
            {
                var existingChannel = m_PhysicalChannels.First();
                var conflictChecker = new AddSensorConflictChecker(existingChannel);
                AddSensorConflicts conflicts = conflictChecker.GetConflicts();

                if (conflicts.Conflicts.Any())
                {
                    // Only AbortConflicts, DisableConflicts and MoveConflicts are handled. Any
                    // other resolution goes on with the conflicts left as they are.
                    EAddSensorConflictResolution conflictResolution = conflictCallback.Invoke(conflicts);

                    if (conflictResolution == EAddSensorConflictResolution.AbortConflicts)
                    {
                        return EAddSensorOperationResult.Canceled;
                    }

                    if (conflictResolution == EAddSensorConflictResolution.DisableConflicts)
                    {
                        conflictChecker.DisableConflicts();
                    }
                    else if (conflictResolution == EAddSensorConflictResolution.MoveConflicts)
                    {
                        // Moving needs a free calculation channel. If none exists, Failed is
                        // returned before anything on this point has changed.
                        var inactiveCalculationChannel = m_MeasurementTask.MeasurementTasks.LogicSetup.GetInactiveCalculationChannel();

                        if (inactiveCalculationChannel == null)
                        {
                            return EAddSensorOperationResult.Failed;
                        }

                        conflictChecker.MoveConflicts(inactiveCalculationChannel);
                    }
                }
            }

            // Deactivation runs only when at least one alarm or remote action on the incoming
            // sensor is enabled.
            if (physicalChannel.Alarms.Alarms.Any(a => a.IsEnabled.Value) || physicalChannel.RemoteActions.RemoteActions.Any(ra => ra.IsEnabled.Value))
            {
                /* When a physical channel with enabled alarms or remote actions gets
                 * copied that says that the project is not changed and there are no
                 * unsaved changes that the user would lose! Also since we assume that
                 * the new physical channel is free of conflicts deactivating the alarms
                 * should not trigger any conflicts!
                 */
                Helpers.DeactivateAllAlarmsAndRemoteActions(physicalChannel);
            }

            // The point is changed from here on. The new sensor joins both lists and each facade
            // that Initialize built from the sensors.
            m_Channels.Add(physicalChannel);
            m_PhysicalChannels.Add(physicalChannel);

            m_MeasurementAndFluid.AddProxy(physicalChannel);
            m_InputLinkages.AddProxy(physicalChannel.InputLinkages);
            m_Alarms.AddProxy(physicalChannel.Alarms);
            m_RemoteActions.AddProxy(physicalChannel.RemoteActions);

            // The new sensor is switched on before the calculation channel is created or relinked.
            physicalChannel.IsActive.Value = true;

            // A first pair takes a free calculation channel. It wraps it in a facade, registers it
            // as a child item, synchronizes it, adds its rules, activates it and sets the special
            // calculation type. Only then is the proxy appended to m_Channels.
            if (m_CalculationChannel == null)
            {
                var calculationChannelProxy = m_MeasurementTask.MeasurementTasks.LogicSetup.GetInactiveCalculationChannel();

                if (calculationChannelProxy == null)
                {
                    // Not reached: the check at the start has already failed when no channel is
                    // free.
                    return EAddSensorOperationResult.Failed;
                }

                var allPhysicalChannelNames = m_MeasurementTask.GetAllPhysicalChannelNames();
                var localizationInfo = new LocalizationInfo(() => Setup.CalculationChannelContainer, calculationChannelProxy.ChannelId);

                var calculationChannel = new CalculationChannelFacade(this, localizationInfo,
                                                                        calculationChannelProxy, allPhysicalChannelNames);

                AddItem(calculationChannel);

                calculationChannel.Synchronized();
                calculationChannel.AddRules();
                calculationChannel.IsActive.Value = true;
                calculationChannel.Calculation.CalculationType.Value = ECalculationType.SpecialCalculation;

                m_CalculationChannel = calculationChannel;
                m_Channels.Add(calculationChannelProxy);
            }

            // All current sensors are passed as sources, so an existing calculation channel also
            // picks up the new one.
            m_CalculationChannel.SetSourceChannels(m_PhysicalChannels.ToList(), false);

            // Example: sensors "A" and "B" with calculation channel "C" give the argument "ABC".
            // The ids are joined with no separator.
            var newLocalizationInfo = CreateLocalizationInfo(m_PhysicalChannels, m_CalculationChannel.GetProxy());

            // The rename is handed to the task as a callback. Name and ChannelId change only when
            // that callback runs Rename and UpdateNameAndId.
            m_MeasurementTask.RenameMeasurementPoint(this, () => RenameMeasurementPoint(newLocalizationInfo));
            IsChanged = true;

            return EAddSensorOperationResult.Success;
        }

        /// <summary>
        /// Returns null and changes nothing when fewer than two sensors exist or no sensor has the
        /// id, so the last sensor cannot be removed here. Otherwise it returns the removed proxy.
        /// </summary>
        internal PhysicalChannelProxy RemovePhysicalChannelById(string channelId)
        {
            if (PhysicalChannels.Count() < 2)
            {
                return null;
            }

            var physicalChannel = PhysicalChannels.FirstOrDefault(p => p.ChannelId == channelId);

            if (physicalChannel == null)
            {
                return null;
            }

            RemovePhysicalChannel(physicalChannel);

            return physicalChannel;
        }

        /// <summary>
        /// Rebuilds the compare entries from the points of all measurement tasks, skipping any
        /// point whose Name equals this one. Each entry carries its task's localized name, and
        /// handlers are attached only after the list is complete.
        /// </summary>
        internal void InitializeCompareMeasurementPoints(MeasurementTasksCollection measurementTasks)
        {
            m_CompareMeasurementPoints.Clear();

            foreach (var measurementTask in measurementTasks.MeasurementTasks)
            {
                if (measurementTask.MeasurementPoints.Any())
                {
                    foreach (var measurementPoint in measurementTask.MeasurementPoints)
                    {
                        if (measurementPoint.Name != Name)
                        {
                            var compareMeasurementPoint = new CompareMeasurementPoint(measurementPoint, measurementTask.LocalizedName);
                            m_CompareMeasurementPoints.Add(compareMeasurementPoint);
                        }
                    }
                }
            }

            SubscribeCompareMeasurementPointsEvents();
        }

        private void Initialize(IEnumerable<PhysicalChannelProxy> physicalChannelProxies, CalculationChannelProxy calculationChannelProxy,
            ILogicDeviceDescription deviceDescription, ILogicProcessInputs processInputs)
        {
            // The sequence is made concrete once because it is enumerated here and again by
            // MeasurementAndFluidFacade.
            var enumerable = physicalChannelProxies as PhysicalChannelProxy[] ?? physicalChannelProxies.ToArray();
            foreach (var channel in enumerable)
            {
                m_Channels.Add(channel);
                m_PhysicalChannels.Add(channel);
            }

            // The calculation channel is optional here. Unlike in AddNewSensor, it is only wrapped
            // and registered; it is not synchronized, activated or given a calculation type.
            if (calculationChannelProxy != null)
            {
                m_Channels.Add(calculationChannelProxy);

                var allPhysicalChannels = m_MeasurementTask.GetAllPhysicalChannelNames();
                var localizationInfo = new LocalizationInfo(() => Setup.CalculationChannelContainer, calculationChannelProxy.ChannelId);

                var subFacade = new CalculationChannelFacade(this, localizationInfo,
                                                                calculationChannelProxy, allPhysicalChannels);

                AddItem(subFacade);

                m_CalculationChannel = subFacade;
            }

            // Created after m_Channels is complete, so it covers the sensors and the calculation
            // proxy.
            m_IsActive = new TransmitterValueCollectionFacade<ChannelProxy, bool>(this, m_Channels, c => c.IsActive);
            AddItem(m_IsActive);

            // These are lazy LINQ queries over m_PhysicalChannels. Later sensors are added to the
            // facades explicitly through AddProxy.
            var inputLinkages = m_PhysicalChannels.Select(p => p.InputLinkages);
            var remoteActions = m_PhysicalChannels.Select(p => p.RemoteActions);
            m_RemoteActions = new RemoteActionsCollectionFacade(this, Localization.MeasurementPointParameterContainerRemoteActions, remoteActions, false);
            AddItem(m_RemoteActions);

            m_MeasurementAndFluid = new MeasurementAndFluidFacade(this, Localization.MeasurementPointParameterContainerMeasurementAndFluid, deviceDescription, enumerable);
            AddItem(m_MeasurementAndFluid);
            // The fluid facade feeds the input linkages facade, so MeasurementAndFluid must be
            // built first.
            var fluidFacade = m_MeasurementAndFluid.FluidFacade;

            var fieldbusSettings = m_GlobalSettings.DeviceConnections.FieldbusSettings;
            m_InputLinkages = new ProcessInputLinkagesCollectionFacade(this, Localization.MeasurementPointParameterContainerInputLinkages,
                inputLinkages, fieldbusSettings, processInputs, fluidFacade);
            AddItem(m_InputLinkages);

            var alarms = m_PhysicalChannels.Select(p => p.Alarms);
            m_Alarms = new AlarmsCollectionFacade(this, Localization.MeasurementPointParameterContainerEventTrigger, alarms);
            AddItem(m_Alarms);

            // Takes Name and ChannelId from the localization the base constructor received.
            UpdateNameAndId();
        }

        private IEnumerable<string> GetUsedPhysicalChannelsIds()
        {
            var usedPhysicalChannels = new List<String>();

            if (PhysicalChannels == null)
            {
                return usedPhysicalChannels;
            }

            usedPhysicalChannels.AddRange(PhysicalChannels.Select(channel => channel.ChannelId));

            return usedPhysicalChannels;
        }

        private void UpdateNameAndId()
        {
            // Example: sensors "A" and "B" without a calculation channel give Name and ChannelId
            // "AB".
            Name = GetLocalizationInfo().Argument;
            ChannelId = Name;
        }

        private void RenameMeasurementPoint(LocalizationInfo localizationInfo)
        {
            Rename(localizationInfo);
            UpdateNameAndId();
        }

        /// <summary>
        /// Takes the sensor out of each facade and both lists, deactivates it and unlinks it from
        /// the calculation channel. The point is renamed afterwards.
        /// </summary>
        protected virtual void RemovePhysicalChannel(PhysicalChannelProxy physicalChannel)
        {
            m_MeasurementAndFluid.RemoveProxy(physicalChannel);
            m_InputLinkages.RemoveProxy(physicalChannel.InputLinkages);
            m_Alarms.RemoveProxy(physicalChannel.Alarms);
            m_RemoteActions.RemoveProxy(physicalChannel.RemoteActions);
            m_Channels.Remove(physicalChannel);
            m_PhysicalChannels.Remove(physicalChannel);

            physicalChannel.IsActive.Value = false;

            if (m_CalculationChannel != null)
            {
                m_CalculationChannel.UnlinkPhysicalChannel(physicalChannel);
            }

            // A single sensor needs no calculation channel, so it is deactivated, destroyed and
            // dropped from the channel list and the container.
            if (PhysicalChannels.Count() < 2 && (m_CalculationChannel != null))
            {
                m_CalculationChannel.IsActive.Value = false;
                m_Channels.Remove(m_CalculationChannel.GetProxy());
                m_CalculationChannel.DestroyItems();
                RemoveItem(m_CalculationChannel);
                m_CalculationChannel = null;
            }

            // After a teardown the proxy is null, so the name uses the sensors alone. Example:
            // removing "B" from "A", "B" plus "C" gives "A".
            var calculationChannelProxy = m_CalculationChannel != null ? m_CalculationChannel.GetProxy() : null;

            var localizationInfo = CreateLocalizationInfo(m_PhysicalChannels, calculationChannelProxy);

            m_MeasurementTask.RenameMeasurementPoint(this, () => RenameMeasurementPoint(localizationInfo));
            IsChanged = true;
        }

        /// <summary>
        /// Unsubscribing first keeps repeated calls from attaching a second handler to the same
        /// entries.
        /// </summary>
        private void SubscribeCompareMeasurementPointsEvents()
        {
            UnsubscribeCompareMeasurementPointsEvents();

            foreach (var compareMeasurementPoints in m_CompareMeasurementPoints)
            {
                compareMeasurementPoints.CompareChanged += OnCompareMeasurementPointsChanged;
            }
        }

        private void UnsubscribeCompareMeasurementPointsEvents()
        {
            foreach (var compareMeasurementPoints in m_CompareMeasurementPoints)
            {
                compareMeasurementPoints.CompareChanged -= OnCompareMeasurementPointsChanged;
            }
        }

        /// <summary>
        /// Adds an error for each alarm whose source is among AlarmSources.HpiRids while the fluid
        /// type is not Emulsion. This covers the calculation channel's alarms and then the point's
        /// own alarms.
        /// </summary>
        public override void AddRules()
        {
            base.AddRules();

            if (CalculationChannel != null)
            {
                foreach (var alarm in CalculationChannel.Alarms.Alarms)
	            {
		            Rule.IfRelevantAndEqualsAny(alarm.SourceItemId, AlarmSources.HpiRids)
			            .And.IfRelevantAndEqualsNot(m_MeasurementAndFluid.FluidFacade.FluidType, EFluidType.Emulsion)
			            .SetError(() => UI.SetupViewToolTipErrorHpiAlarmSource,
				            alarm.SourceItemId, m_MeasurementAndFluid.FluidFacade.FluidType);
	            }
            }

			foreach (var alarm in Alarms.Alarms)
			{
				Rule.IfRelevantAndEqualsAny(alarm.SourceItemId, AlarmSources.HpiRids)
					.And.IfRelevantAndEqualsNot(m_MeasurementAndFluid.FluidFacade.FluidType, EFluidType.Emulsion)
					.SetError(() => UI.SetupViewToolTipErrorHpiAlarmSource,
						alarm.SourceItemId, m_MeasurementAndFluid.FluidFacade.FluidType);
			}

            // This part of the code is responsible to change the tooltip of all linkage pins of the project
            foreach (var inputLinkage in InputLinkages.InputLinkages)  
            {
                // One rule is registered for each pair of input linkage and process input, so N
                // linkages and M inputs give N×M rules.
                foreach (var processInput in m_ProcessInputs.AllProcessInputs)
                {
                    // The local copy gives the deferred lambda the process input of this
                    // iteration.
                    var input = processInput;

                    // When the input's IsActive, the linkage's MeasuredByInput or its IsEnabled
                    // changes, the input's connected-linkages text is rebuilt. The text has one
                    // line per linkage, formatted as the entry's value, a colon, then the
                    // localized name of its type.
                    Rule.IfRelevantAndChanges(processInput.IsActive).And
                        .IfRelevantAndChanges(inputLinkage.MeasuredByInput).And
                        .IfRelevantAndChanges(inputLinkage.IsEnabled)
                        .Do(processInput.ConnectedLinkages, item =>
                        {
                            var linkages = Helpers.GetLinkages(MeasurementTasks.MeasurementTasks, input.Name);

                            var list = from kv in linkages
                                let type = Localizator.GetText(ECategory.Options, Enum.GetName(typeof(EInputLinkageType), kv.Key.Type))
                                select String.Format("{0}: {1}", kv.Value, type);

                            item.Value = String.Join(Environment.NewLine, list);
                        });
                }
            }
        }

        /// <summary>
        /// Keeps only the entries marked IsCompare that are CompareMeasurementPoint instances. The
        /// matcher is then rebuilt; it stays null if no compare sets remain.
        /// </summary>
        private void OnCompareMeasurementPointsChanged(object sender, EventArgs e)
        {
            m_CompareSets.Clear();

            foreach (var compareMeasurementPoints in m_CompareMeasurementPoints)
            {
                if (compareMeasurementPoints.IsCompare)
                {
                    var measurementPoint = compareMeasurementPoints as CompareMeasurementPoint;
                    if (measurementPoint != null)
                    {
                        m_CompareSets.Add(measurementPoint.MeasurementPoint);
                    }
                }
            }

            ReleaseMeasurementPointMatcher();
            StartMatching();
        }

        /// <summary>
        /// Static because the constructor calls it in the base call. Sensor ids come first in list
        /// order, followed by the calculation channel id when present.
        /// </summary>
        private static LocalizationInfo CreateLocalizationInfo(
            IEnumerable<PhysicalChannelProxy> physicalChannels,
            CalculationChannelProxy calculationChannelProxy)
        {
            var argument = String.Join("", physicalChannels.Select(c => c.ChannelId));

            if (calculationChannelProxy != null)
            {
                argument += calculationChannelProxy.ChannelId;
            }

            return new LocalizationInfo(() => Setup.MeasurementPointContainer, argument);
        }
    }
}
