/*
 * Base for process output view models. It wraps an output's active flag, source selection
 * (channel, category, item, take-status) and scaling in per-value view models, and keeps the
 * selectable channel and item lists in step with the model. The constructor builds the channel
 * list and the item list for the current category, then subscribes to source changes. A channel
 * change refreshes the channel list, the calculation-channel flag and the category choices. A
 * category change rebuilds the item list, while item or alarm changes rebuild it only in the alarm
 * category. UnsubscribeEvents detaches these handlers before releasing the children.
 */
namespace LordeNo.UI.SetupView
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Localization;
    using Contracts.Logic;
    using Contracts.DataSource;
    using Definitions;

    public abstract class OutputViewModelBase : TableViewModelBase
    {
        private readonly ILogicProcessOutput m_Output;
        private readonly EHpiMode m_HpiMode;
        /// <summary>
        /// Alarms of the source channel. Stays null until the alarm item list is first built, and
        /// while loaded its IsEnabled changes are subscribed to OnAlarmChanged.
        /// </summary>
        private IEnumerable<ILogicAlarm> m_Alarms;
        /// <summary>
        /// True when the source channel is among the active calculation channels. It shapes the
        /// category choices and hides SDCC from the signal diagnostics items.
        /// </summary>
        private bool m_IsCalculationChannel;

        protected OutputViewModelBase(IEditState editState, ILogicProcessOutput output, bool isFirst,
            ILogicMeasurementTasks measurementTasks, EHpiMode hpiMode, bool isHartModuleOutput)
            : base(editState, isFirst, isHartModuleOutput ? String.Format("{0} ({1})", output.Name, Localization.Setup.Setup.HartOutput) : output.Name)
        {
            m_Output = output;
            m_HpiMode = hpiMode;
            ILogicSetup logicSetup = ActiveDataSet.DataSet.LogicSetup;
            IProcessOutputSource source = output.Source;
            // The channel list is built before SourceChannel exists and keeps the current channel
            // even if that channel is inactive.
            IEnumerable<String> sourceChannels = GetAvailableSourceChannels();
            // The flag must be set before SourceCategory and the item list are built, because both
            // read it.
            m_IsCalculationChannel = logicSetup.AllActiveCalculationChannelsNames.Contains(source.ChannelId.Value);

            IsActive = new TransmitterValueBoolViewModel(output.IsActive);
            SourceChannel = new TransmitterValueStringEnumViewModel(source.ChannelId, sourceChannels, false);
            SourceCategory = new TransmitterValueOutputSourceCategoryViewModel(source.SourceCategory, output, measurementTasks, m_IsCalculationChannel);
            // The item list depends on the category stored in the model. In the alarm category
            // this call also loads m_Alarms and attaches the alarm handlers.
            IEnumerable<CommonValue> sources = GetSourceRidsForSelectedCategory();
            SourceRid = new TransmitterValueEnumViewModel<EProcessOutputSourceRid>(source.ItemRid, sources);
            SourceParam = new TransmitterValueEnumViewModel<EProcessOutputSourceTakeStatus>(source.TakeStatus);
            ScalingSourceMin = new TransmitterValueGppViewModel(output.Scaling.SourceMin);
            ScalingSourceMax = new TransmitterValueGppViewModel(output.Scaling.SourceMax);
            ScalingTakeAbsolut = new TransmitterValueBoolViewModel(output.Scaling.TakeAbsoluteSourceValue);
            ScalingErrorMode = new TransmitterValueEnumViewModel<EErrorModeType>(output.Scaling.ErrorMode);
            ScalingOutputMin = new TransmitterValueGppViewModel(output.Scaling.OutputMin);
            ScalingOutputMax = new TransmitterValueGppViewModel(output.Scaling.OutputMax);
            ScalingOutputError = new TransmitterValueGppViewModel(output.Scaling.OutputError);

            // Subscription comes last because the handlers use SourceChannel, SourceCategory and
            // SourceRid, which must already exist.
            Subscribe();
        }

        public TransmitterValueBoolViewModel IsActive { get; private set; }
        public TransmitterValueStringEnumViewModel SourceChannel { get; private set; }
        public TransmitterValueOutputSourceCategoryViewModel SourceCategory { get; private set; }
        public TransmitterValueEnumViewModel<EProcessOutputSourceRid> SourceRid { get; private set; }
        public TransmitterValueEnumViewModel<EProcessOutputSourceTakeStatus> SourceParam { get; private set; }
        public TransmitterValueGppViewModel ScalingSourceMin { get; private set; }
        public TransmitterValueGppViewModel ScalingSourceMax { get; private set; }
        public TransmitterValueBoolViewModel ScalingTakeAbsolut { get; private set; }
        public TransmitterValueEnumViewModel<EErrorModeType> ScalingErrorMode { get; private set; }
        public TransmitterValueGppViewModel ScalingOutputMin { get; private set; }
        public TransmitterValueGppViewModel ScalingOutputMax { get; private set; }
        public TransmitterValueGppViewModel ScalingOutputError { get; private set; }

        public string SourceHeader
        {
            get { return Localization.Localizator.GetText(ECategory.Output, "CommonSource"); }
        }

        public override void UnsubscribeEvents()
        {
            // Handlers are detached first so that no model change reaches half-released children.
            Unsubscribe();
            IsActive.UnsubscribeEvents();
            SourceChannel.UnsubscribeEvents();
            SourceCategory.UnsubscribeEvents();
            SourceRid.UnsubscribeEvents();
            SourceParam.UnsubscribeEvents();
            ScalingSourceMin.UnsubscribeEvents();
            ScalingSourceMax.UnsubscribeEvents();
            ScalingTakeAbsolut.UnsubscribeEvents();
            ScalingErrorMode.UnsubscribeEvents();
            ScalingOutputMin.UnsubscribeEvents();
            ScalingOutputMax.UnsubscribeEvents();
            ScalingOutputError.UnsubscribeEvents();
            base.UnsubscribeEvents();
        }

        private void Subscribe()
        {
            // Removing a handler that was never added does nothing, so unsubscribing first leaves
            // each handler attached at most once. This also removes the alarm handlers already
            // attached during construction, before they are attached again.
            Unsubscribe();
            SubscribeAlarms();
            m_Output.Source.ChannelId.ValueChanged += OnSourceChannelChanged;
            m_Output.Source.SourceCategory.ValueChanged += OnSourceCategoryValueChanged;
            m_Output.Source.ItemRid.ValueChanged += OnSourceRidChanged;
        }

        private void SubscribeAlarms()
        {
            // Null means the alarm list has not been loaded, so there is nothing to attach.
            if (m_Alarms == null)
            {
                return;
            }

            foreach (ILogicAlarm alarm in m_Alarms)
            {
                alarm.IsEnabled.ValueChanged += OnAlarmChanged;
            }
        }

        private void UnsubscribeAlarms()
        {
            if (m_Alarms == null)
            {
                return;
            }

            foreach (ILogicAlarm alarm in m_Alarms)
            {
                alarm.IsEnabled.ValueChanged -= OnAlarmChanged;
            }
        }

        private void Unsubscribe()
        {
            UnsubscribeAlarms();
            m_Output.Source.ItemRid.ValueChanged -= OnSourceRidChanged;
            m_Output.Source.ChannelId.ValueChanged -= OnSourceChannelChanged;
            m_Output.Source.SourceCategory.ValueChanged -= OnSourceCategoryValueChanged;
        }

        private IEnumerable<String> GetAvailableSourceChannels()
        {
            // Copied to an array so the membership check below runs on a snapshot.
            var channels = ActiveDataSet.DataSet.LogicSetup.AllActiveChannelsNames.ToArray();
            var result = new List<String>(channels);

            String current = m_Output.Source.ChannelId.Value;
            // A current channel that is no longer active is kept so it can still be shown as
            // selected. Active channels {A, B} with current C give {A, B, C}.
            if (!channels.Contains(current))
            {
                result.Add(current);
            }
            return result;
        }

        private void UpdateAvailableSourceChannels()
        {
            IEnumerable<String> channels = GetAvailableSourceChannels();
            // SourceChannel keeps its binding and only gets a new choice list.
            SourceChannel.UpdateStringList(channels);
        }

        private void UpdateSourceValues()
        {
            IEnumerable<CommonValue> sources = GetSourceRidsForSelectedCategory();
            SourceRid.UpdateSourceValues(sources);
        }

        private IEnumerable<CommonValue> GetSourceRidsForSelectedCategory()
        {
            // Maps the selected category to its item list. An unlisted category, such as no
            // source, gets an empty list.
            switch (m_Output.Source.SourceCategory.Value)
            {
                case ESourceCategory.SourceAlarmStatus:
                    {
                        return GetAlarmSourceRidsEnumValues();
                    }

                case ESourceCategory.SourceFlowMoment:
                    {
                        return GetSourceRidsEnumValues(ProcessOutputSources.FlowMoment);
                    }

                case ESourceCategory.SourceHpi:
                    {
                        // In interface-only HPI mode, only the HPI interface items are offered.
                        if (EHpiMode.InterfaceOnly == m_HpiMode)
                        {
                            return GetSourceRidsEnumValues(ProcessOutputSources.HpiInterface);
                        }
                        
                        return GetSourceRidsEnumValues(ProcessOutputSources.Hpi);
                    }

                case ESourceCategory.SourceImpulse:
                    {
                        return GetSourceRidsEnumValues(ProcessOutputSources.Impulse);
                    }

                case ESourceCategory.SourceMiscInfo:
                    {
                        return GetSourceRidsEnumValues(ProcessOutputSources.MiscInfo);
                    }

                case ESourceCategory.SourceProperties:
                    {
                        return GetSourceRidsEnumValues(ProcessOutputSources.Properties);
                    }

                case ESourceCategory.SourceSignalDiagnostics:
                    {
                        return GetSignalDiagnosticsEnumValues();
                    }

                case ESourceCategory.SourceSoundspeed:
                    {
                        return GetSourceRidsEnumValues(ProcessOutputSources.Soundspeed);
                    }

                case ESourceCategory.SourceTotalizing:
                    {
                        return GetSourceRidsEnumValues(ProcessOutputSources.Totalizing);
                    }

				case ESourceCategory.SourceExtendedDiagnostics:
					{
						return GetSourceRidsEnumValues(ProcessOutputSources.ExtendedDiagnostics);
					}

                default:
                    {
                        return new List<CommonValue>();
                    }
            }
        }

        /// <summary>
        /// Names that do not parse to an EProcessOutputSourceRid, matched case-insensitively, are
        /// skipped. Each kept item gets its localized text from the Isource category.
        /// </summary>
        private static IEnumerable<CommonValue> GetSourceRidsEnumValues(IEnumerable<String> sources)
        {
            var sourceRids = new List<CommonValue>();
            EProcessOutputSourceRid sourceEnumValue;
            foreach (String source in sources)
            {
                if (Enum.TryParse(source, true, out sourceEnumValue))
                {
                    AddCommonValue(source, sourceEnumValue, sourceRids);
                }
            }
            return sourceRids;
        }

        private IEnumerable<CommonValue> GetSignalDiagnosticsEnumValues()
        {
            var sourceRids = new List<CommonValue>();
            EProcessOutputSourceRid sourceEnumValue;
            foreach (String source in ProcessOutputSources.SignalDiagnostics)
            {
                if (Enum.TryParse(source, true, out sourceEnumValue))
                {
                    // SDCC is offered only when the source channel is not a calculation channel.
                    if (EProcessOutputSourceRid.SDCC != sourceEnumValue || !m_IsCalculationChannel)
                    {
                        AddCommonValue(source, sourceEnumValue, sourceRids);
                    }
                }
            }
            return sourceRids;
        }

        private static void AddCommonValue(String source, EProcessOutputSourceRid sourceEnumValue,
            List<CommonValue> sourceRids)
        {
            // The raw source name doubles as the localization key.
            String description = Localization.Localizator.GetText(ECategory.Isource, source);
            var commonValue = new CommonValue(description, sourceEnumValue);
            sourceRids.Add(commonValue);
        }

        /// <summary>
        /// Reloads the alarms for the current channel on each call. The alarm handlers move from
        /// the old alarm set to the new one. If no alarms come back, the list is empty and m_Alarms
        /// stays null.
        /// </summary>
        private IEnumerable<CommonValue> GetAlarmSourceRidsEnumValues()
        {
            String channelId = m_Output.Source.ChannelId.Value;
            if (m_Alarms != null)
            {
                UnsubscribeAlarms();
            }
            m_Alarms = ActiveDataSet.DataSet.LogicSetup.GetAlarmsForGivenChannelId(channelId);
            if (m_Alarms == null)
            {
                return new List<CommonValue>();
            }

            SubscribeAlarms();
            IEnumerable<CommonValue> values = GetAvailableAlarmSources();
            return values;
        }

        private IEnumerable<CommonValue> GetAvailableAlarmSources()
        {
            var sourceRids = new List<CommonValue>();
            if (m_Alarms == null)
            {
                // Fallback for when alarms were never loaded, as when an item change arrives
                // before the alarm list was built.
                m_Alarms = ActiveDataSet.DataSet.LogicSetup.GetAlarmsForGivenChannelId(m_Output.Source.ChannelId.Value).ToArray();
            }
            foreach (String source in ProcessOutputSources.AlarmStatus)
            {
                //let alarm id name long like this "A1min3s"
                String alarmName = source.Substring(0, 2);
                ILogicAlarm alarm = m_Alarms.FirstOrDefault(al => al.Id == alarmName);
                EProcessOutputSourceRid sourceEnumValue;
                if (alarm != null && Enum.TryParse(source, true, out sourceEnumValue))
                {
                    // An item is listed if its alarm is enabled or it is the current selection.
                    // This keeps a selected item of a disabled alarm visible rather than dropping
                    // it.
                    if (alarm.IsEnabled.Value || m_Output.Source.ItemRid.Value == sourceEnumValue)
                    {
                        String description = Localization.Localizator.GetText(ECategory.Isource, source);
                        var commonValue = new CommonValue(description, sourceEnumValue);
                        sourceRids.Add(commonValue);
                    }
                }
            }
            return sourceRids;
        }

        private void UpdateAlarmSources()
        {
            // Alarm enablement only affects the item list in the alarm category.
            if (ESourceCategory.SourceAlarmStatus != m_Output.Source.SourceCategory.Value)
            {
                return;
            }

            IEnumerable<CommonValue> potentialAvailableAlarmSources = GetAvailableAlarmSources();
            SourceRid.UpdateSourceValues(potentialAvailableAlarmSources);
        }

        #region Event handling

        private void OnSourceChannelChanged(object sender, EventArgs e)
        {
            UpdateAvailableSourceChannels();
            // The flag is recomputed from the channel now selected, after the channel list has
            // been refreshed.
            m_IsCalculationChannel = ActiveDataSet.DataSet.LogicSetup.AllActiveCalculationChannelsNames.Contains(SourceChannel.SelectedValue.Item);
            SourceCategory.Update(m_IsCalculationChannel);

            // The alarm items belong to the new channel's alarms, so they must be reloaded.
            if (ESourceCategory.SourceAlarmStatus == m_Output.Source.SourceCategory.Value)
            {
                UpdateSourceValues();
            }
            else if (!m_IsCalculationChannel && ESourceCategory.SourceExtendedDiagnostics == m_Output.Source.SourceCategory.Value)
            {
                // Extended diagnostics are kept only for calculation channels. With any other
                // channel the category falls back to no source.
                m_Output.Source.SourceCategory.Value = ESourceCategory.SourceNoSource;
                UpdateSourceValues();
            }
            else if (ESourceCategory.SourceSignalDiagnostics == m_Output.Source.SourceCategory.Value)
            {
                // Signal diagnostics depend on the calculation flag through SDCC, so the list is
                // rebuilt.
                UpdateSourceValues();
            }
        }

        private void OnSourceCategoryValueChanged(object sender, EventArgs e)
        {
            // Each category has its own item list.
            UpdateSourceValues();
        }

        private void OnSourceRidChanged(object sender, EventArgs e)
        {
            // Changing the selected item can remove a disabled alarm's item from the list or bring
            // it back.
            UpdateAlarmSources();
        }

        private void OnAlarmChanged(object sender, EventArgs e)
        {
            // Enabling or disabling an alarm adds or removes its items from the alarm list.
            UpdateAlarmSources();
        }

        #endregion
    }
}
