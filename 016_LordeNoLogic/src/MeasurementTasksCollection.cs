/*
 * Groups a logic setup's active physical and calculation channels into numbered measurement tasks,
 * and keeps that list editable. The constructor runs a pipeline through Initialize.
 * IdentifyRawMeasurementPoints groups channels, IsolateMeasurementPoints splits each group by the
 * calculation that averages it, and IdentifyMeasurementTasks attaches calculations and merges
 * tasks that share physical channels. Add and Remove change the list at runtime, mark the
 * collection and the setup as changed, and raise MeasurementTasksChanged. Apply derives the gas,
 * Hpi and analytics enabled flags from the selected fluids before the base apply runs. The lookup
 * helpers find the point that owns a channel id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.MediaLibraries;
using LordeNo.Localization.Setup;

namespace LordeNo.Logic
{
	/// <summary>
	/// Collection of measurement tasks
	/// </summary>
	public class MeasurementTasksCollection : TransmitterItemContainerBase, ILogicMeasurementTasks, IEditState
	{
		#region member variables

		/// <summary>
		/// Kept in step with the items registered in the base container: every AddItem and
		/// RemoveItem call here is paired with a matching list change. Initialize replaces the
		/// list.
		/// </summary>
		private List<MeasurementTask> m_MeasurementTasks;

		private readonly LogicSetup m_LogicSetup;
		private readonly LogicDefinitions m_LogicDefinitions;
		private readonly GlobalSettings m_GlobalSettings;

		private readonly IFallbackValuesCalculation m_FallbackValuesCalculation;
		private readonly IMediaDefinitions m_MediaDefinitions;
		private readonly ITransducerModelBuilder m_TransducerModelBuilder;

		/// <summary>
		/// Only Add and Remove set this to true; it is read and reset through
		/// IsMeasurementTaskCollectionChanged, separately from IsChanged.
		/// </summary>
		private bool m_MeasurementTaskCollectionChanged;

		#endregion

		#region constructor

		public MeasurementTasksCollection(LogicSetup setup, LocalizationInfo nameLocalizationInfo, IMediaLibrariesFactory mediaLibrariesFactory,
			GlobalSettings globalSettings, LogicDefinitions definitions)
			: base(setup, nameLocalizationInfo, true)
		{
			m_LogicSetup = setup;
			m_GlobalSettings = globalSettings;
			m_LogicDefinitions = definitions;
			m_MeasurementTasks = new List<MeasurementTask>();
			
			m_MeasurementTaskCollectionChanged = false;

			// Each media library helper is created once per collection and exposed through the
			// internal properties below.
			m_FallbackValuesCalculation = mediaLibrariesFactory.CreateFallbackValuesCalculator();
			m_MediaDefinitions = mediaLibrariesFactory.CreateMediaDefinitions();
			m_TransducerModelBuilder = mediaLibrariesFactory.CreateTransducerModelBuilder();

			// Runs last because it passes this to every MeasurementTask it creates, so every field
			// above is already assigned.
			Initialize();
		}

		#endregion

		#region methods (public)

		public override void Apply()
		{
			// The flags are derived first, so the global settings reflect the current fluid
			// selection by the time the base apply runs.
			UpdateGlobalMeasureEnabledFlags();

			base.Apply();
		}

		#endregion

		#region ILogicMeasurementTasks

		public IEnumerable<ILogicMeasurementTask> MeasurementTasks
		{
			get { return m_MeasurementTasks; }
		}

		public void Add()
		{
			// A read-only setup makes Add a silent no-op: nothing is created and no event is
			// raised.
			if (m_LogicSetup.IsReadOnly)
				return;

			// The zero-based task number is the current count, and the label shows it one-based;
			// with two tasks present, the new task gets number 2 and the label text "3".
			int taskNumber = m_MeasurementTasks.Count;

			LocalizationInfo labelInfo = new LocalizationInfo(() => Setup.MeasurementTaskContainer, (taskNumber+1).ToString());

			// A task added by hand starts with no measurement points and no calculation channels.
			MeasurementTask task = new MeasurementTask(this, labelInfo, m_LogicSetup.DeviceDescription, m_LogicSetup.ProcessInputs, new List<RawMeasurementPoint>(),
							   new List<CalculationChannelProxy>(), taskNumber);

			m_MeasurementTasks.Add(task);
			// Registered both in the local list and in the base container, so both views contain
			// the new task.
			AddItem(task);

			IsChanged = true;
			// Both change markers and the setup's flag are set before the event fires, so handlers
			// see the changed state.
			m_MeasurementTaskCollectionChanged = true;
			if (m_LogicSetup != null)
				m_LogicSetup.SetIsChanged(true);

			if (MeasurementTasksChanged != null)
				MeasurementTasksChanged(this, null);
		}

		/// <summary>
		/// Returns false for a read-only setup or for anything that is not a MeasurementTask,
		/// including null, because the as cast yields null. Otherwise it returns true, whatever the
		/// list's Remove reports.
		/// </summary>
		public bool Remove(ILogicMeasurementTask measurementTask)
		{
			if (m_LogicSetup.IsReadOnly)
				return false;

			MeasurementTask task = measurementTask as MeasurementTask;

			if (task == null)
				return false;

			// The task is deactivated and its items destroyed while it is still attached to the
			// container; only then is it detached and dropped from the list.
			task.Deactivate();
			task.DestroyItems();

			RemoveItem(task);

			m_MeasurementTasks.Remove(task);

			IsChanged = true;
			m_MeasurementTaskCollectionChanged = true;
			if (m_LogicSetup != null)
				m_LogicSetup.SetIsChanged(true);

			if (MeasurementTasksChanged != null)
				MeasurementTasksChanged(this, null);

			return true;
		}

		#endregion

		#region event MeasurementTasksChanged

		public event EventHandler MeasurementTasksChanged;

		#endregion

		#region internal properties

		internal LogicSetup			LogicSetup				{ get { return m_LogicSetup; } }
		internal IFallbackValuesCalculation FallbackValuesCalculation { get { return m_FallbackValuesCalculation; } }

		internal IMediaDefinitions MediaDefinitions { get { return m_MediaDefinitions; } }
		internal ITransducerModelBuilder TransducerModelBuilder { get { return m_TransducerModelBuilder; } }

		internal GlobalSettings		GlobalSettings			{ get { return m_GlobalSettings; } }
		internal LogicDefinitions	Definitions				{ get { return m_LogicDefinitions; } }

		internal IEnumerable<MeasurementTask>			MeasurementTaskList		{ get { return m_MeasurementTasks; } }

		internal bool									IsMeasurementTaskCollectionChanged	{ get { return m_MeasurementTaskCollectionChanged; } set { m_MeasurementTaskCollectionChanged = value; } }

		#endregion

		#region internal methods

		/// <summary>
		/// Matches the channel id against the setup's set of active channel names.
		/// </summary>
		internal bool IsChannelActive(string channelId)
		{
			return m_LogicSetup.AllActiveChannelsNames.Contains(channelId);
		}

		/// <summary>
		/// In each task, points that use the channel physically are searched before points whose
		/// calculation channel has that id. The first task with a match wins, and null means no
		/// task has one.
		/// </summary>
		internal ILogicUltraSonicMeasurementPoint GetUltransonicMeasurementPoint(string channelId)
		{
			foreach (MeasurementTask task in m_MeasurementTasks)
			{
				ILogicUltraSonicMeasurementPoint ultraSonicPoint;

				ultraSonicPoint = task.UltraSonicMeasurementPoints.FirstOrDefault(
					mp => mp.UsedPhysicalChannels.Contains(channelId));
				if (ultraSonicPoint != null)
					return ultraSonicPoint;

				ultraSonicPoint = task.UltraSonicMeasurementPoints.FirstOrDefault(
					mp => mp.CalculationChannel != null && mp.CalculationChannel.ChannelId == channelId);
				if (ultraSonicPoint != null)
					return ultraSonicPoint;				
			}

			return null;
		}

		/// <summary>
		/// Same two-stage search as GetUltransonicMeasurementPoint, limited to refractometer
		/// points.
		/// </summary>
		internal ILogicRefractometerMeasurementPoint GetRefractometerMeasurementPoint(string channelId)
		{
			foreach (MeasurementTask task in m_MeasurementTasks)
			{
				ILogicRefractometerMeasurementPoint refractoPoint;

				refractoPoint = task.RefractometerMeasurementPoints.FirstOrDefault(
					mp => mp.UsedPhysicalChannels.Contains(channelId));
				if (refractoPoint != null)
					return refractoPoint;

				refractoPoint = task.RefractometerMeasurementPoints.FirstOrDefault(
					mp => mp.CalculationChannel != null && mp.CalculationChannel.ChannelId == channelId);
				if (refractoPoint != null)
					return refractoPoint;
			}

			return null;
		}

		/// <summary>
		/// Same two-stage search over every measurement point of each task, whatever its kind.
		/// </summary>
		internal ILogicMeasurementPoint GetMeasurementPoint(string channelId)
		{
			foreach (MeasurementTask task in m_MeasurementTasks)
			{
				ILogicMeasurementPoint extraPoint;

				extraPoint = task.MeasurementPoints.FirstOrDefault(
					mp => mp.UsedPhysicalChannels.Contains(channelId));
				if (extraPoint != null)
					return extraPoint;

				extraPoint = task.MeasurementPoints.FirstOrDefault(
					mp => mp.CalculationChannel != null && mp.CalculationChannel.ChannelId == channelId);
				if (extraPoint != null)
					return extraPoint;
			}

			return null;
		}
		#endregion

		#region methods (private)

		void Initialize()
		{
			// Steps of the pipeline: group active channels, split the groups by owning calculation
			// into isolated points, then form tasks from those points and the calculation
			// channels.
			IEnumerable<HashSet<PhysicalChannelProxy>> rawMeasurementPoints = IdentifyRawMeasurementPoints(m_LogicSetup.PhysicalChannels);
			RawMeasurementPoint[] isolatedMeasurementPoints = IsolateMeasurementPoints(
				rawMeasurementPoints, m_LogicSetup.PhysicalChannels, m_LogicSetup.CalculationChannels).ToArray();

			IEnumerable<RawMeasurementTask> rawMeasurementTasks = IdentifyMeasurementTasks(isolatedMeasurementPoints, m_LogicSetup.CalculationChannels);

			if (rawMeasurementTasks == null)
			{
				return;
			}

			int taskNumber = 0;
			// Task numbers and labels follow the order in which IdentifyMeasurementTasks yields
			// its tasks, starting at 0, with labels starting at "1".
			m_MeasurementTasks = new List<MeasurementTask>();
			foreach (RawMeasurementTask rawTask in rawMeasurementTasks)
			{
				LocalizationInfo labelInfo = new LocalizationInfo(() => Setup.MeasurementTaskContainer, (taskNumber + 1).ToString());
				MeasurementTask task = new MeasurementTask(this, labelInfo,  m_LogicSetup.DeviceDescription, m_LogicSetup.ProcessInputs, rawTask.RawMeasurementPoints,
				                                     rawTask.CalculationChannels, taskNumber);
				taskNumber++;
				m_MeasurementTasks.Add(task);
				AddItem(task);
			}
		}

		/// <summary>
		/// Builds raw tasks in five stages. Each point that owns a calculation becomes a task, and
		/// unused active calculations that read one of its channels join that task. Each
		/// calculation still left forms a task from the points it reads. Tasks that share any
		/// physical channel are merged. Finally, every point not yet claimed becomes a task of its
		/// own.
		/// </summary>
		static IEnumerable<RawMeasurementTask> IdentifyMeasurementTasks(RawMeasurementPoint[] isolatedMeasurementPoints,
			IEnumerable<CalculationChannelProxy> calculationChannels)
		{
			//create measurement tasks containing calculation channels
			IEnumerable<CalculationChannelProxy> activeCalculations = calculationChannels.Where(cc => cc.IsActive.Value);
			HashSet<CalculationChannelProxy> usedCalculations = new HashSet<CalculationChannelProxy>();
			HashSet<RawMeasurementPoint> pointsToCheck = new HashSet<RawMeasurementPoint>(isolatedMeasurementPoints);
			HashSet<RawMeasurementTask> rawMeasurementTasks = new HashSet<RawMeasurementTask>();

			foreach (RawMeasurementPoint rawMeasurementPoint in isolatedMeasurementPoints)
			{
				if(rawMeasurementPoint.CalculationChannel != null)
					usedCalculations.Add(rawMeasurementPoint.CalculationChannel);
			}

			// Active calculations that no isolated point owns. For example, with active A, B and
			// C, and one point owning A, this holds B and C.
			CalculationChannelProxy[] unusedCalculations = activeCalculations.Except(usedCalculations).ToArray();

			//create tasks for measurement points with a calculation channel
			{
				HashSet<CalculationChannelProxy> used = new HashSet<CalculationChannelProxy>();
				foreach (RawMeasurementPoint rawMeasurementPoint in isolatedMeasurementPoints)
				{
					if (rawMeasurementPoint.CalculationChannel == null)
						continue;

				    usedCalculations.Add(rawMeasurementPoint.CalculationChannel);

				    List<RawMeasurementPoint> rmp = new List<RawMeasurementPoint>
				    {
				        rawMeasurementPoint
				    };

				    RawMeasurementTask rmt = new RawMeasurementTask(rmp, new List<CalculationChannelProxy>());
					rawMeasurementTasks.Add(rmt);

					// Because unusedCalculations is only narrowed after the loop, a calculation
					// whose sources lie in several points is attached to the task of each such
					// point. The break after the first matching source keeps it from being added
					// twice to one task.
					foreach (var calculationChannel in unusedCalculations)
					{
						foreach (var source in calculationChannel.Calculation.SourceChannels)
						{
							var enm = rawMeasurementPoint.PhysicalChannels;
						    if (!enm.Any(ch => ch.ChannelId == source.ChannelId.Value))
						        continue;

						    rmt.AddCalculationChannel(calculationChannel);
						    used.Add(calculationChannel);
						    break;
						}
					}

					// Points handled here are taken out of the final single-point pass.
					pointsToCheck.Remove(rawMeasurementPoint);
				}
				// Any calculation attached in the loop above is dropped here, so only calculations
				// matching no point with its own calculation remain.
				unusedCalculations = unusedCalculations.Except(used).ToArray();
			}

			//create rmt's for remaining calculations
			foreach (CalculationChannelProxy calculationChannel in unusedCalculations)		
			{
				// Points are matched to sources by their first physical channel only, and a source
				// with no matching point is skipped, so such a task can hold fewer points than the
				// calculation has sources, or none.
				HashSet<RawMeasurementPoint> srcRawMPoints = new HashSet<RawMeasurementPoint>();

				foreach (var source in calculationChannel.Calculation.SourceChannels)
				{
					RawMeasurementPoint srcRawMPoint = isolatedMeasurementPoints.FirstOrDefault(mp => mp.PhysicalChannels.First().ChannelId == source.ChannelId.Value);
					if (srcRawMPoint != null)
						srcRawMPoints.Add(srcRawMPoint);
				}

				RawMeasurementTask rawTask = new RawMeasurementTask(srcRawMPoints, new[] {calculationChannel});
				rawMeasurementTasks.Add(rawTask);

				// The points this calculation claimed are kept out of the final single-point pass.
				pointsToCheck.RemoveWhere(srcRawMPoints.Contains);
			}

			// Merge loop: take a task out of the set, then scan the rest. Each task whose physical
			// channels overlap the growing channel set is folded into a new merged task and
			// removed from the set. When the scan ends, the result goes to mergedtasks and the
			// next remaining task is taken.
			RawMeasurementTask xtask = rawMeasurementTasks.FirstOrDefault();
			
			HashSet<RawMeasurementTask> mergedtasks = new HashSet<RawMeasurementTask>();
			while (xtask != null)
			{
				rawMeasurementTasks.Remove(xtask);

				IEnumerable<PhysicalChannelProxy> taskChannels = new HashSet<PhysicalChannelProxy>();
				foreach (RawMeasurementPoint measurementPoint in xtask.RawMeasurementPoints)
				{
					// Concatenates the channels of all the task's points, which gives the channel
					// set compared against the other tasks.
					taskChannels = taskChannels.Concat(measurementPoint.PhysicalChannels);
				}
	
				foreach (RawMeasurementTask otherTask in rawMeasurementTasks.ToArray())
				{
					IEnumerable<PhysicalChannelProxy> otherTaskChannels = new HashSet<PhysicalChannelProxy>();
					foreach (RawMeasurementPoint measurementPoint in otherTask.RawMeasurementPoints)
					{
						otherTaskChannels = otherTaskChannels.Concat(measurementPoint.PhysicalChannels);
					}

					IEnumerable<PhysicalChannelProxy> intersection = taskChannels.Intersect(otherTaskChannels);
					if (intersection.Any())
					{
						IEnumerable<PhysicalChannelProxy> union = taskChannels.Union(otherTaskChannels); //hast to be executed before removing other task
						
						// added calcs do not have to unified -> direct transfer
						List<CalculationChannelProxy> calcEnum = xtask.CalculationChannels.ToList();
						// Both the task-level calculations and each point's own calculation move
						// into the merged task's list, because the rebuilt points below carry no
						// calculation.
						foreach (RawMeasurementPoint measurementPoint in xtask.RawMeasurementPoints)
						{
							var calc = measurementPoint.CalculationChannel;
							if (calc != null)
							{
								calcEnum.Add(calc);
							}
						}
						calcEnum.AddRange(otherTask.CalculationChannels);
						foreach (RawMeasurementPoint measurementPoint in otherTask.RawMeasurementPoints)
						{
							var calc = measurementPoint.CalculationChannel;
							if (calc != null)
							{
								calcEnum.Add(calc);
							}
						}

					    // A calculation reached through both tasks, or both through a point and at
					    // task level, is kept only once.
					    calcEnum = calcEnum.Distinct().ToList();


						HashSet<RawMeasurementPoint> hs = new HashSet<RawMeasurementPoint>();
						foreach (PhysicalChannelProxy pc in union)
						{
					        // A merged task loses its point grouping: each channel becomes a
					        // separate point with no calculation. For example, {P1,P2} with C
					        // merged with {P2,P3} gives the points {P1}, {P2} and {P3}, with C
					        // moved to the task level.
					        RawMeasurementPoint rmp = new RawMeasurementPoint(new[] {pc}, null);
							hs.Add(rmp);
						}

						xtask = new RawMeasurementTask(hs, calcEnum);
						// Widening taskChannels lets later tasks in the same scan merge through
						// channels that came from tasks merged earlier in it.
						taskChannels = union;
						rawMeasurementTasks.Remove(otherTask);
					}
				}

				// A task that overlapped nothing is added unchanged.
				mergedtasks.Add(xtask);
				xtask = rawMeasurementTasks.FirstOrDefault();
			}

			// The final single-point tasks are appended to the merged set, and that set is what
			// the method returns.
			rawMeasurementTasks = mergedtasks;

			//remaining measurement points that are not connected -> do not have to be unified -> direct transfer
			foreach (RawMeasurementPoint measurementPoint in pointsToCheck)
			{
				// Only points that own no calculation and feed no leftover calculation reach this
				// loop.
				List<RawMeasurementPoint> l = new List<RawMeasurementPoint>();
				l.Add(measurementPoint);

				RawMeasurementTask task = new RawMeasurementTask(l,
				                                                 new List<CalculationChannelProxy>());
				rawMeasurementTasks.Add(task);
			}

			return rawMeasurementTasks;
		}

		/// <summary>
		/// Each flag is true when any point of any task has a selected fluid of that type. All
		/// three setters are called every time, so a type no longer in use is switched off, and
		/// with no tasks all three become false.
		/// </summary>
		void UpdateGlobalMeasureEnabledFlags()
		{
			bool gasEnabled = false, hpiEnabled = false, analyticsEnabled = false;

			foreach (MeasurementTask measurementTask in m_MeasurementTasks)
			{
				foreach (ILogicMeasurementPoint measurementPoint in measurementTask.MeasurementPoints)
				{
					if (EFluidType.Gas == measurementPoint.MeasurementAndFluid.SelectedFluid.FluidType.Value)
						gasEnabled = true;
					if (EFluidType.Hpi == measurementPoint.MeasurementAndFluid.SelectedFluid.FluidType.Value)
						hpiEnabled = true;
					if (EFluidType.Analytics == measurementPoint.MeasurementAndFluid.SelectedFluid.FluidType.Value)
						analyticsEnabled = true;
				}
			}

			m_GlobalSettings.SetIsGasMeasureEnabled(gasEnabled);
			m_GlobalSettings.SetIsHpiMeasureEnabled(hpiEnabled);
			m_GlobalSettings.SetIsAnalyticsMeasureEnabled(analyticsEnabled);
		}


		/// <summary>
		/// Generates a list of unique measurement points
		/// </summary>
		static IEnumerable<HashSet<PhysicalChannelProxy>> IdentifyRawMeasurementPoints(IEnumerable<PhysicalChannelProxy> physicalChannels)
		{
			// Only active channels take part. A channel with an enabled alarm or remote action
			// forms its own one-channel point.
			PhysicalChannelProxy[] channels = physicalChannels.Where(pc => pc.IsActive.Value).ToArray();
			HashSet<PhysicalChannelProxy> used = new HashSet<PhysicalChannelProxy>();
			List<HashSet<PhysicalChannelProxy>> measurementPoints = new List<HashSet<PhysicalChannelProxy>>();

			foreach (PhysicalChannelProxy channel in channels)
			{
				//ur/temp sensors don't build measurement points
				if (!channel.Alarms.Alarms.Any(al => al.IsEnabled.Value) &&
					!channel.RemoteActions.RemoteActions.Any(ra => ra.IsEnabled.Value))
				{
					continue;
				}
				HashSet<PhysicalChannelProxy> hs = new HashSet<PhysicalChannelProxy>();
				measurementPoints.Add(hs);
				hs.Add(channel);
				used.Add(channel);
			}
			
			// Deferred until the loop below enumerates it, so by then used holds every alarm or
			// remote-action channel.
			IEnumerable<PhysicalChannelProxy> unused = channels.Except(used);

			//for other channels find compatible measurement points, if none are found build a new one
			HashSet<HashSet<PhysicalChannelProxy>> appendedMeasurementPoints = new HashSet<HashSet<PhysicalChannelProxy>>();
			foreach (PhysicalChannelProxy channel in unused)
			{
				// Compatibility is tested only against a group's first channel. A channel joins
				// the first compatible group found, or starts a new group.
				HashSet<PhysicalChannelProxy> mpint = appendedMeasurementPoints.FirstOrDefault(
					mp => Helpers.IsCompatibleMeasurementPoint(mp.First(), channel));
				if (mpint != null)
					mpint.Add(channel);
				else
				{
					HashSet<PhysicalChannelProxy> hs = new HashSet<PhysicalChannelProxy>();
					appendedMeasurementPoints.Add(hs);
					hs.Add(channel);
				}
			}
			measurementPoints.AddRange(appendedMeasurementPoints);

			return measurementPoints;
		}

		/// <summary>
		/// Flattens the isolated points of every group into one set.
		/// </summary>
		static IEnumerable<RawMeasurementPoint> IsolateMeasurementPoints(IEnumerable<IEnumerable<PhysicalChannelProxy>> rawMeasurementPoints,
																		IEnumerable<PhysicalChannelProxy>			physicalChannels,
																		IEnumerable<CalculationChannelProxy>		calculationChannels)
		{
			HashSet<RawMeasurementPoint> newmps = new HashSet<RawMeasurementPoint>();

			foreach (IEnumerable<PhysicalChannelProxy> mp in rawMeasurementPoints)
			{
				IEnumerable<RawMeasurementPoint> x = IsolateMeasurementPointsOfRawMeasurementPoint(mp, physicalChannels, calculationChannels);

				foreach (RawMeasurementPoint rawMeasurementPoint in x)
				{
					newmps.Add(rawMeasurementPoint);
				}
			}

			return newmps;
		}

		static IEnumerable<RawMeasurementPoint> IsolateMeasurementPointsOfRawMeasurementPoint(IEnumerable<PhysicalChannelProxy> rawMeasurementPoint,
																							IEnumerable<PhysicalChannelProxy> physicalChannels,
																							IEnumerable<CalculationChannelProxy> calculationChannels)
		{
			// Each channel is assigned to the first active calculation that averages it. Channels
			// without such a calculation become single-channel points with no calculation.
			IEnumerable<CalculationChannelProxy> activeCalculations = calculationChannels.Where(cc => cc.IsActive.Value);
			List<RawMeasurementPoint> result = new List<RawMeasurementPoint>();
			Dictionary<CalculationChannelProxy, HashSet<PhysicalChannelProxy>> mapping = new Dictionary<CalculationChannelProxy, HashSet<PhysicalChannelProxy>>();
			foreach (PhysicalChannelProxy physicalChannel in rawMeasurementPoint)
			{
				CalculationChannelProxy calculationChannel = activeCalculations.FirstOrDefault(cc => CalculatesResultsOf(cc, physicalChannel));
				if (calculationChannel == null)
				{
					IEnumerable<PhysicalChannelProxy> enm = new List<PhysicalChannelProxy> { physicalChannel };
					result.Add(new RawMeasurementPoint(enm, null));
				}
				else
				{
					HashSet<PhysicalChannelProxy> usedPhysicalChannels;
					bool exists = mapping.TryGetValue(calculationChannel, out usedPhysicalChannels);
					if (exists)
						usedPhysicalChannels.Add(physicalChannel);
					else
					{
						usedPhysicalChannels = new HashSet<PhysicalChannelProxy> { physicalChannel };
						mapping.Add(calculationChannel, usedPhysicalChannels);
					}
				}
			}

			// A calculation's channels become one point that keeps the calculation only when all
			// of these hold: there is more than one channel, the channel count equals the number
			// of its sources found among the known physical channels, and, for SpecialCalculation,
			// all those sources share one sign handling. Otherwise each channel becomes a plain
			// single point. For example, with three known sources but two channels in the group,
			// the result is two single points.
			foreach (CalculationChannelProxy calculationChannel in mapping.Keys)
			{
				HashSet<PhysicalChannelProxy> usedPhysicalChannels = mapping[calculationChannel];
				bool clean = false;
				if (usedPhysicalChannels.Count > 1)
				{
					CalculationProxy calculationProxy = calculationChannel.Calculation;
					// The known channels are the full list passed to Initialize, not just the
					// channels in this group.
					CalculationSourceChannelProxy[] calculationSourceChannelProxies = calculationProxy.SourceChannels.Where(sc => IsLinkedToKnownChannel(sc, physicalChannels)).ToArray();
					if (calculationSourceChannelProxies.Length == usedPhysicalChannels.Count)
					{
						clean = true;
						if (calculationProxy.CalculationType.Value == ECalculationType.SpecialCalculation)
						{
							ESignHandlingType commonSignHandling = calculationSourceChannelProxies.First().SignHandling.Value;
							CalculationSourceChannelProxy signHandlingDifferentSource = calculationSourceChannelProxies.FirstOrDefault(
								sc => sc.SignHandling.Value != commonSignHandling);
							if (signHandlingDifferentSource != null)
								clean = false;
						}
					}
				}

				if (clean)
				{
					result.Add(new RawMeasurementPoint(usedPhysicalChannels, calculationChannel));
				}
				else
				{
					foreach (PhysicalChannelProxy physicalChannel in usedPhysicalChannels)
					{
						IEnumerable<PhysicalChannelProxy> enm = new List<PhysicalChannelProxy> { physicalChannel };
						result.Add(new RawMeasurementPoint(enm, null));
					}
				}
			}

			return result;
		}

		static bool IsLinkedToKnownChannel(CalculationSourceChannelProxy sourceChannel, IEnumerable<PhysicalChannelProxy> physicalChannels)
		{
			// True when at least one physical channel has the source's channel id.
			return (0 != physicalChannels.Count(pc => pc.ChannelId == sourceChannel.ChannelId.Value));
		}

		/// <summary>
		/// True only for MeanWithAnd, MeanWithOr, or a SpecialCalculation with IsMean set, and only
		/// when one of the calculation's sources has the physical channel's id. A missing
		/// calculation gives false.
		/// </summary>
		static bool CalculatesResultsOf(CalculationChannelProxy calculationChannel, PhysicalChannelProxy physicalChannel)
		{
			CalculationProxy calc = calculationChannel.Calculation;

			if (calc == null)
				return false;

			switch (calc.CalculationType.Value)
			{
				case ECalculationType.SpecialCalculation:
				case ECalculationType.MeanWithAnd:
				case ECalculationType.MeanWithOr:
					if (calc.CalculationType.Value == ECalculationType.SpecialCalculation && !calc.IsMean.Value)
						return false;
					CalculationSourceChannelProxy source = calc.SourceChannels.FirstOrDefault(sc => sc.ChannelId.Value == physicalChannel.ChannelId);
					return (null != source);
			}
			return false;
		}

		#endregion
	}
}
