/*
 * Presents one process output's source selection as editable transmitter values: channel id,
 * source category, source item RID and take-status mode, each read from or written to the wrapped
 * IProcessOutput. The category is not stored; it is derived from the item RID, and choosing a
 * category writes that category's first RID into the item RID. Changes to the active flag,
 * channel, category or RID rebuild two validation rules. One checks whether the channel is active
 * in the measurement tasks, the other whether the alarm behind an alarm-status source is enabled.
 * Fixed rules for relevance, read-only state and the HPI error are added once through AddRules.
 */
using System;
using System.Linq;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Localization.UI;
using LordeNo.Definitions;

namespace LordeNo.Logic
{
    public class ProcessOutputSource : TransmitterItemContainerBase, IProcessOutputSource
    {
        #region Member Fields

        private readonly IProcessOutput m_ProcessOutput;

        private readonly TransmitterValueString m_ChannelId;
        private readonly TransmitterValue<ESourceCategory> m_SourceCategory;
        private readonly TransmitterValue<EProcessOutputSourceRid> m_ItemRid;
        private readonly TransmitterValue<EProcessOutputSourceTakeStatus> m_TakeStatus;

        private readonly ITransmitterValue<bool> m_IsHpiMeasure;
        private readonly ITransmitterValue<bool> m_IsActive;
        /// <summary>
        /// When true, every RID is treated as status-only, so the rules lock TakeStatus to
        /// take-status whatever RID is selected.
        /// </summary>
        private readonly bool m_CanOnlyHandleStatus;
        /// <summary>
        /// Replaced by UpdateMeasurementTasks; both GetLinkedAlarm and the channel rule search this
        /// collection.
        /// </summary>
        private MeasurementTasksCollection m_MeasurementTasks;

        /// <summary>
        /// Alarm found by GetLinkedAlarm for the current channel and RID, or null; the alarm rule
        /// is built only while this is set.
        /// </summary>
        private ILogicAlarm m_LinkedAlarm;
        /// <summary>
        /// Handles to the two rebuilt rules, kept so the previous rule can be removed before a new
        /// one is added; both stay null until the first source change or UpdateMeasurementTasks
        /// call.
        /// </summary>
        private IRule m_LinkedAlarmActiveRule;
        private IRule m_LinkedChannelActiveRule;

        #endregion

        #region Constructors

        /// <summary>
        /// The linked-alarm and channel rules are not built here; they appear only once a watched
        /// value changes or UpdateMeasurementTasks runs.
        /// </summary>
        public ProcessOutputSource(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IProcessOutput processOutput, ITransmitterValue<bool> isHpiMeasure, ITransmitterValue<bool> isActive, bool canOnlyHandleStatus, MeasurementTasksCollection measurementTasks)
            :
            base(container, nameLocalizationInfo)
        {
            m_ProcessOutput = processOutput;

            m_IsHpiMeasure = isHpiMeasure;
            m_IsActive = isActive;
            m_CanOnlyHandleStatus = canOnlyHandleStatus;
            m_MeasurementTasks = measurementTasks;
            m_LinkedAlarm = null;
            m_LinkedAlarmActiveRule = null;
            m_LinkedChannelActiveRule = null;

            #pragma warning disable 1720

            m_ChannelId = new TransmitterValueString(this, Localization.SourceChannel, processOutput.SourceChannel);
            // The setter does nothing: the category only comes from GetSourceCategory, which
            // derives it from the current RID.
            m_SourceCategory = new TransmitterValue<ESourceCategory>(this, Localization.ProcessOutputSourceCategory, GetSourceCategory, (f) => { });
            m_ItemRid = new TransmitterValue<EProcessOutputSourceRid>(this, Localization.SourceRid, processOutput.SourceItemRID);
            // Take status is not stored here either; it maps to and from the output's
            // IsSrcTakeStatus flag.
            m_TakeStatus = new TransmitterValue<EProcessOutputSourceTakeStatus>(this, Localization.ProcessOutputSourceTakeStatus, GetSourceTakeStatus, SetSourceTakeStatus);

            #pragma warning restore 1720

            AddItem(m_ChannelId);
            AddItem(m_SourceCategory);
            AddItem(m_ItemRid);
            AddItem(m_TakeStatus);

            // Subscribing last means the handlers can only run once all four values exist and are
            // registered as items.
            SubscribeEvents();
        }

        #endregion

        #region IProcessOutputSource Implementation

        public ITransmitterValueString ChannelId
        {
            get { return m_ChannelId; }
        }

        public ITransmitterValue<ESourceCategory> SourceCategory
        {
            get { return m_SourceCategory; }
        }            

        public ITransmitterValue<EProcessOutputSourceRid> ItemRid
        {
            get { return m_ItemRid; }
        }

        public ITransmitterValue<EProcessOutputSourceTakeStatus> TakeStatus
        {
            get { return m_TakeStatus; }
        }

        #endregion

        #region ILogicPin Implementation / TransmitterItemContainerBase overrides

        /// <summary>
        /// This type's own rules are registered before the base class adds its rules.
        /// </summary>
        public override void AddRules()
        {
            AddAllRules();

            base.AddRules();
        }

        #endregion

        #region Internals

        /// <summary>
        /// Swapping only the collection would leave the linked alarm and rules tied to the old
        /// tasks, so they are recomputed at once.
        /// </summary>
        internal void UpdateMeasurementTasks(MeasurementTasksCollection measurementTasks)
        {
            m_MeasurementTasks = measurementTasks;
            UpdateSourceValidationRules();
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// The RID is moved to the new category's first entry before the rules are rebuilt, so the
        /// linked-alarm search sees a RID of the new category.
        /// </summary>
        private void OnSourceCategoryChanged(object sender, EventArgs e)
        {
            GetFirstSourceRidForSelectedCategory();
            UpdateSourceValidationRules();
        }

        private void OnSoureChanged(object sender, EventArgs e)
        {
            UpdateSourceValidationRules();
        }

        #endregion

        #region Getter / Setter

        /// <summary>
        /// True maps to OutputSourceTakeStatus and false to OutputSourceTakeValue;
        /// SetSourceTakeStatus performs the inverse mapping.
        /// </summary>
        private EProcessOutputSourceTakeStatus GetSourceTakeStatus()
        {
            bool takeStatus = m_ProcessOutput.IsSrcTakeStatus.Value;

            if (false == takeStatus)
            {
                return EProcessOutputSourceTakeStatus.OutputSourceTakeValue; 
            }

            return EProcessOutputSourceTakeStatus.OutputSourceTakeStatus;
        }

        private void SetSourceTakeStatus(EProcessOutputSourceTakeStatus sourceTakeStatus)
        {
            m_ProcessOutput.IsSrcTakeStatus.Value = (EProcessOutputSourceTakeStatus.OutputSourceTakeStatus == sourceTakeStatus);
        }

        /// <summary>
        /// Looks up the RID's enum member name in the category name lists in a fixed order and
        /// returns the first match, so a name in two lists gets the earlier category; a name in no
        /// list gives SourceNoSource.
        /// </summary>
        private ESourceCategory GetSourceCategory()
        {
            EProcessOutputSourceRid sourceItemeRid = m_ProcessOutput.SourceItemRID.Value;
            string rid = Enum.GetName(typeof(EProcessOutputSourceRid), sourceItemeRid);

            if (ProcessOutputSources.AlarmStatus.Contains(rid))
            {
                return ESourceCategory.SourceAlarmStatus;
            }

            if (ProcessOutputSources.FlowMoment.Contains(rid))
            {
                return ESourceCategory.SourceFlowMoment;
            }

            if (ProcessOutputSources.Hpi.Contains(rid))
            {
                return ESourceCategory.SourceHpi;
            }

            if (ProcessOutputSources.Impulse.Contains(rid))
            {
                return ESourceCategory.SourceImpulse;
            }

            if (ProcessOutputSources.MiscInfo.Contains(rid))
            {
                return ESourceCategory.SourceMiscInfo;
            }

            if (ProcessOutputSources.Properties.Contains(rid))
            {
                return ESourceCategory.SourceProperties;
            }

            if (ProcessOutputSources.SignalDiagnostics.Contains(rid))
            {
                return ESourceCategory.SourceSignalDiagnostics;
            }

            if (ProcessOutputSources.Soundspeed.Contains(rid))
            {
                return ESourceCategory.SourceSoundspeed;
            }

            if (ProcessOutputSources.Totalizing.Contains(rid))
            {
                return ESourceCategory.SourceTotalizing;
            }

            if (ProcessOutputSources.ExtendedDiagnostics.Contains(rid))
            {
                return ESourceCategory.SourceExtendedDiagnostics;
            }

            return ESourceCategory.SourceNoSource;
        }

        #endregion       

        #region Methods

        /// <summary>
        /// Despite the name this returns nothing; it writes the chosen category's first RID into
        /// m_ItemRid. SourceNoSource and any category not listed reset the RID to Unknown.
        /// </summary>
        private void GetFirstSourceRidForSelectedCategory()
        {
            switch (m_SourceCategory.Value)
            {
                case ESourceCategory.SourceAlarmStatus:
                    m_ItemRid.Value = EProcessOutputSourceRid.R1__;
                    break;
                case ESourceCategory.SourceFlowMoment:
                    m_ItemRid.Value = EProcessOutputSourceRid.FSTR;
                    break;
                case ESourceCategory.SourceHpi:
                    m_ItemRid.Value = EProcessOutputSourceRid.HCBC;
                    break;
                case ESourceCategory.SourceImpulse:
                    m_ItemRid.Value = EProcessOutputSourceRid.IVA_;
                    break;
                case ESourceCategory.SourceMiscInfo:
                    m_ItemRid.Value = EProcessOutputSourceRid.MCI1;
                    break;
                case ESourceCategory.SourceProperties:
                    m_ItemRid.Value = EProcessOutputSourceRid.PROH;
                    break;
                case ESourceCategory.SourceSignalDiagnostics:
                    m_ItemRid.Value = EProcessOutputSourceRid.SGAI;
                    break;
                case ESourceCategory.SourceSoundspeed:
                    m_ItemRid.Value = EProcessOutputSourceRid.CFLU;
                    break;
                case ESourceCategory.SourceTotalizing:
                    m_ItemRid.Value = EProcessOutputSourceRid.QMP_;
                    break;
                case ESourceCategory.SourceExtendedDiagnostics:
                    m_ItemRid.Value = EProcessOutputSourceRid.YVCH;
                    break;
                case ESourceCategory.SourceNoSource:
                default:
                    m_ItemRid.Value = EProcessOutputSourceRid.Unknown;
                    break;
            }        
        }        

        /// <summary>
        /// Resets m_LinkedAlarm first, and leaves it null unless a channel id is set and the
        /// category is alarm status.
        /// </summary>
        private void GetLinkedAlarm()
        {
            m_LinkedAlarm = null;
            string channelId = m_ChannelId.Value;

            if (String.IsNullOrWhiteSpace(channelId))
            {
                return;
            }

            if(ESourceCategory.SourceAlarmStatus != m_SourceCategory.Value)
            {
                return;
            }

            // The alarm id is the first two characters of the RID's enum member name; for R1__
            // that is "R1".
            string alarmName = m_ItemRid.Value.ToString().Substring(0, 2);
                
            if(String.IsNullOrWhiteSpace(alarmName))
            {
                return;
            }

            // Tasks are searched in order, and the first match ends the search.
            foreach (var measurementTask in m_MeasurementTasks.MeasurementTasks)
            {
                //CalculationsChannel
                var cChannel = measurementTask.CalculationChannels.FirstOrDefault(cc => cc.ChannelId == channelId);

                // First preference is a calculation channel whose id equals the channel id and
                // that has an alarm with this id; without such an alarm the search falls through
                // to the same task's measurement points.
                if (cChannel != null)
                {
                    var cChannelAlarm = cChannel.Alarms.Alarms.FirstOrDefault(al =>  al.Id == alarmName);

                    if(cChannelAlarm != null)
                    {
                        m_LinkedAlarm = cChannelAlarm;
                        return;
                    }
                }

                //MeasurementPoint => CalculationChannel => SoundSpeed Alarm
                //MeasurementPoint => Alarm
                var mPoint = measurementTask.MeasurementPoints.FirstOrDefault(mp => mp.ChannelId.Contains(channelId));

                // A measurement point matches when its ChannelId contains the channel id as a
                // substring, not only when the two are equal.
                if (mPoint != null)
                {
                    cChannel = mPoint.CalculationChannel;

                    // If the point's calculation channel has exactly this id, the search stops
                    // here even when it has no alarm with that id, leaving m_LinkedAlarm null.
                    if (cChannel != null && cChannel.ChannelId == channelId)
                    {
                        m_LinkedAlarm = cChannel.Alarms.Alarms.FirstOrDefault(al => al.Id == alarmName);
                        return;
                    }
                    else
                    {
                        // Otherwise the point's own alarms are used; a miss continues with the
                        // next task.
                        m_LinkedAlarm = mPoint.Alarms.Alarms.FirstOrDefault(al => al.Id == alarmName);

                        if(null != m_LinkedAlarm)
                        {
                            return;
                        }
                    }
                }
            }
        }

        private void AddAllRules()
        {
            // Selecting the HPI category is an error on the category value while m_IsHpiMeasure is
            // relevant and false.
            Rule.IfRelevantAndFalse(m_IsHpiMeasure).And.IfRelevantAndEquals(SourceCategory, ESourceCategory.SourceHpi).SetError(() => UI.SetupViewToolTipErrorHpiOutputSource, m_SourceCategory);

            // Channel, category and RID are relevant only while the output is active.
            Rule.IfRelevantAndTrue(m_IsActive).SetRelevant(ChannelId);
            Rule.IfRelevantAndTrue(m_IsActive).SetRelevant(SourceCategory);
            Rule.IfRelevantAndTrue(m_IsActive).SetRelevant(ItemRid);

            // TakeStatus is relevant while active and the RID is not an impulse source.
            Rule.IfRelevantAndTrue(m_IsActive).And.IfRelevantAndFalse(ItemRid, ProcessOutputSources.IsImpulseSource).SetRelevant(TakeStatus);

            // If the RID can only handle status, or the whole output is flagged that way,
            // TakeStatus becomes read-only and the next rule forces it to OutputSourceTakeStatus.
            Rule.IfRelevantAndTrue(m_IsActive).And.IfRelevantAndTrue(ItemRid, rid => Helpers.SourceRidCanOnlyHandleStatus(rid) || m_CanOnlyHandleStatus).SetReadOnly(TakeStatus);
            Rule.IfRelevantAndTrue(m_IsActive).And.IfRelevantAndTrue(ItemRid, rid => Helpers.SourceRidCanOnlyHandleStatus(rid) || m_CanOnlyHandleStatus).SetValue(TakeStatus, EProcessOutputSourceTakeStatus.OutputSourceTakeStatus); 
        }

        /// <summary>
        /// Replaces the channel rule: while active, the channel id gets an error when the
        /// measurement tasks report that channel as not active.
        /// </summary>
        private void UpdateSourceChannelValidationRule()
        {
            Rule.RemoveRule(m_LinkedChannelActiveRule);

            m_LinkedChannelActiveRule = Rule.IfRelevantAndTrue(m_IsActive).And.IfRelevantAndTrue(m_ChannelId, chanId => false == m_MeasurementTasks.IsChannelActive(m_ChannelId.Value)).SetError(() => UI.SetupViewToolTipErrorActiveAlarmRule, m_ChannelId);
        }

        /// <summary>
        /// Removes the old alarm rule and, only when a linked alarm exists, adds one that flags the
        /// RID while the output is active, the category is alarm status and the alarm's IsEnabled
        /// is false; the rule also watches ItemRid.
        /// </summary>
        private void UpdateAlarmSourceValidationRule()
        {
            Rule.RemoveRule(m_LinkedAlarmActiveRule);

            if (m_LinkedAlarm == null)
            {
                return;
            }

            m_LinkedAlarmActiveRule = Rule.IfRelevantAndTrue(m_IsActive).And.IfRelevantAndEquals(SourceCategory, ESourceCategory.SourceAlarmStatus).And.IfRelevantAndFalse(m_LinkedAlarm.IsEnabled).And.Watch(ItemRid).SetError(() => UI.SetupViewToolTipErrorActiveAlarmRule, m_ItemRid);
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Unsubscribing first keeps a repeated call from attaching each handler twice.
        /// </summary>
        private void SubscribeEvents()
        {
            UnsubscribeEvents();

            m_IsActive.ValueChanged += OnSoureChanged;
            m_ChannelId.ValueChanged += OnSoureChanged;
            m_SourceCategory.ValueChanged += OnSourceCategoryChanged;
            m_ItemRid.ValueChanged += OnSoureChanged;
        }

        private void UnsubscribeEvents()
        {
            m_ItemRid.ValueChanged -= OnSoureChanged;
            m_SourceCategory.ValueChanged -= OnSourceCategoryChanged;
            m_ChannelId.ValueChanged -= OnSoureChanged;
            m_IsActive.ValueChanged -= OnSoureChanged;
        }

        /// <summary>
        /// GetLinkedAlarm must run first, because UpdateAlarmSourceValidationRule reads the
        /// m_LinkedAlarm it sets.
        /// </summary>
        private void UpdateSourceValidationRules()
        {
            GetLinkedAlarm();
            UpdateSourceChannelValidationRule();
            UpdateAlarmSourceValidationRule();
        }

        #endregion
    }
}
