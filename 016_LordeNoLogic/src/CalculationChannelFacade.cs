/*
 * Wraps one calculation channel proxy as a tree of editable facades: an active flag, a measure
 * part, the calculation, remote actions and alarms, each added to this container. The constructor
 * casts its container to MeasurementTask; when that gives null, the calculation, remote-action and
 * alarm parts get localization built from this channel's id instead of the shared
 * measurement-point texts. After setup, SetSourceChannels fills the calculation's source slots
 * from a list of physical channels in order. UnlinkPhysicalChannel(s) resets any slot that still
 * names a removed channel to "-", which marks an empty slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models.Setup;
using LordeNo.Localization;
using LordeNo.Localization.Setup;

namespace LordeNo.Logic
{
	public class CalculationChannelFacade : TransmitterItemContainerBase,
			ILogicCalculationChannel, IEditState
	{
		private readonly CalculationChannelProxy m_CalculationChannel;
		private string m_ChannelId;
		private TransmitterValueFacade<bool> m_IsActive;
		private CalculationChannelMeasureFacade m_Measure;
		private RemoteActionsCollectionFacade m_RemoteActions;
		private AlarmsCollectionFacade m_Alarms;
		private CalculationFacade m_Calculation;


		public CalculationChannelFacade(
			ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
			CalculationChannelProxy calculationChannel,
			IEnumerable<string> physicalChannelsList)
			: base(container, nameLocalizationInfo, true)
		{
			m_CalculationChannel = calculationChannel;
			// The `as` cast yields null when the container is not a MeasurementTask, and
			// Initialize then takes its null branch for localization.
			var measurementTask = container as MeasurementTask;
			Initialize(measurementTask, physicalChannelsList);
		}

		/// <summary>
		/// Gets the channel id.
		/// </summary>
		public string ChannelId
		{
			get { return m_ChannelId; }
		}

		/// <summary>
		/// Gets/sets the flag to (de)activate the whole measuring point.
		/// </summary>
		public ITransmitterValue<bool> IsActive
		{
			get { return m_IsActive; }
		}

		/// <summary>
		/// Gets the measure part of the channel.
		/// </summary>
		public ILogicChannelMeasure Measure
		{
			get { return m_Measure; }
		}

		/// <summary>
		/// Gets the remote action part of the channel.
		/// </summary>
		public ILogicRemoteActions RemoteActions
		{
			get { return m_RemoteActions; }
		}

		/// <summary>
		/// Gets the alarms parameter of the channel.
		/// </summary>
		public ILogicAlarms Alarms
		{
			get { return m_Alarms; }
		}

		/// <summary>
		/// Gets the calculation parameter of the channel.
		/// </summary>
		public ILogicCalculation Calculation
		{
			get { return m_Calculation; }
		}

		internal CalculationChannelProxy GetProxy()
		{
			return m_CalculationChannel;
		}

		internal CalculationFacade GetCalculationFacade()
		{
			return m_Calculation;
		}

		#region ™Setup

		private void Initialize(MeasurementTask measurementTask,
			IEnumerable<string> physicalChannelsList)
		{
			// The id has to be read first, because the null branch below passes it to each
			// LocalizationInfo it builds.
			m_ChannelId = m_CalculationChannel.ChannelId;

			// Initialize internal value - materialized it!
			m_IsActive = new TransmitterValueFacade<bool>(this, m_CalculationChannel.IsActive);
			AddItem(m_IsActive);

			m_Measure = new CalculationChannelMeasureFacade(this,
				Localization.CalculationParameterContainerMeasure, measurementTask, m_CalculationChannel);
			AddItem(m_Measure);

			var calculationLocalizationInfo = Localization.MeasurementPointParameterContainerCalculation;
			var remoteActionsLocalizationInfo = Localization.MeasurementPointParameterContainerRemoteActions;
			var alarmsLocalizationInfo = Localization.MeasurementPointParameterContainerEventTrigger;

			// Without a measurement task, each tab gets its own container name and tooltip,
			// labelled with this channel's id.
			if (measurementTask == null)
			{
				calculationLocalizationInfo = new LocalizationInfo(
					() => Setup.CalculationContainer,
					() => Setup.CalculationChannelCalculationTabToolTip,
					m_ChannelId);
				remoteActionsLocalizationInfo = new LocalizationInfo(
					() => Setup.RemoteActionsContainer,
					() => Setup.MeasuringPointRemoteActionsTabToolTip,
					m_ChannelId);
				alarmsLocalizationInfo = new LocalizationInfo(
					() => Setup.AlarmsContainer, 
					() => Setup.MeasuringPointEventTriggerTabToolTip,
					m_ChannelId);
			}

			m_Calculation = new CalculationFacade(
				this, calculationLocalizationInfo, m_CalculationChannel.Calculation, physicalChannelsList);
			AddItem(m_Calculation);

			// The remote-action facade takes a set of collection proxies; here the set holds only
			// this channel's own collection.
			var remoteActionsContainers = new HashSet<RemoteActionsCollectionProxy>
			{
				m_CalculationChannel.RemoteActions
			};

			m_RemoteActions = new RemoteActionsCollectionFacade(this, remoteActionsLocalizationInfo, 
				remoteActionsContainers, true);

			var checkLimitContainers = new HashSet<AlarmsCollectionProxy>
			{
				m_CalculationChannel.Alarms
			};

			m_Alarms = new AlarmsCollectionFacade(this, alarmsLocalizationInfo, checkLimitContainers);
			// The remote actions and alarms are added after the calculation, so the item order is
			// IsActive, Measure, Calculation, RemoteActions, Alarms.
			AddItem(m_RemoteActions);
			AddItem(m_Alarms);
		}

		#endregion

		/// <summary>
		/// Assigns physical channels to source slots by position, so the slot count decides how
		/// many channels are used and any extra physical channels are ignored. For example, with
		/// physicalChannels [A, B], three slots and isDifference true, the slots become A with
		/// KeepSign, B with NegateValue, and "-" with KeepSign.
		/// </summary>
		internal void SetSourceChannels(List<PhysicalChannelProxy> physicalChannels, bool isDifference)
		{
			var sourceChannels = m_Calculation.SourceChannels;
			int index = 0;

			foreach (var sourceChannel in sourceChannels)
			{
				// "-" is the empty-slot marker for slots beyond the end of the physical list.
				string channelId = "-";

				if (index < physicalChannels.Count)
				{
					channelId = physicalChannels[index].ChannelId;
				}

				sourceChannel.ChannelId.Value = channelId;

				// For a difference, only the second slot (index 1) is negated, so the result reads
				// as first minus second; every other slot is reset to KeepSign.
				if (isDifference && index == 1)
				{
					sourceChannel.SignHandling.Value = ESignHandlingType.NegateValue;
				}
				else
				{
					sourceChannel.SignHandling.Value = ESignHandlingType.KeepSign;
				}

				index++;
			}
		}

		internal void UnlinkPhysicalChannels(IEnumerable<PhysicalChannelProxy> physicalChannels)
		{
			foreach (var physicalChannel in physicalChannels)
			{
				UnlinkPhysicalChannel(physicalChannel);
			}
		}

		/// <summary>
		/// Matching is by channel id, so every slot naming this channel is cleared, duplicates
		/// included. The sign handling of a cleared slot is left as it was.
		/// </summary>
		internal void UnlinkPhysicalChannel(PhysicalChannelProxy physicalChannel)
		{
			var sourceChannels = m_Calculation.SourceChannels
				.Where(s => physicalChannel.ChannelId == s.ChannelId.Value);

			foreach (var sourceChannel in sourceChannels)
			{
				sourceChannel.ChannelId.Value = "-";
			}
		}

	}
}
