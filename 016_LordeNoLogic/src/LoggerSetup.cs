/*
 * Builds the logger settings group. It holds a set of on/off switches, a start-time mode, a
 * trigger source channel and source, and pre- and post-trigger storage times, each bound directly
 * to a member of the ILoggerSetup it is given. The constructor stores its inputs and then calls
 * Initialize, which creates every item and registers it with this container; the public properties
 * only hand those items out. One rule makes the four trigger-related items relevant only while the
 * start-time mode is relevant and equals Triggered.
 */
using System.Collections.Generic;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Logic
{
    public class LoggerSetup : TransmitterItemContainerBase, LordeNo.Contracts.Logic.ILogicLoggerSetup
    {
        private readonly ILoggerSetup m_LoggerSetup;

        private readonly IEnumerable<string> m_AllChannelNames;

        /// <summary>
        /// This selector is passed to both the pre- and post-trigger storage-time items.
        /// </summary>
        private readonly TransmitterUnitSelector m_UnitSelector;

        /// <summary>
        /// The item fields are not readonly because they are assigned in Initialize rather than in
        /// the constructor body, and they stay null until it runs.
        /// </summary>
        private TransmitterValue<bool> m_IsRingBufferEnabled;

        private TransmitterValue<bool> m_IsAverageStoringEnabled;
        
        private TransmitterValue<bool> m_IsStoreDiagnosticValuesEnabled;

        private TransmitterValue<bool> m_IsStoreTotalsEnabled;

        private TransmitterValue<bool> m_IsStoreKeilTemperatureEnabled;

        private TransmitterValue<bool> m_IsStorageBeepEnabled;

        private TransmitterValue<ELoggerStartTime> m_TimeToStartLogger;
        
        private TransmitterValue m_PreTriggerStorageTime;

        private TransmitterValue m_PostTriggerStorageTime;

        private TransmitterValue<string> m_TriggeredLoggerSourceChannel;

        /// <summary>
        /// The source is a TransmitterValueString while the source channel is a
        /// TransmitterValue&lt;string&gt;; they are separate items bound to separate ILoggerSetup
        /// members.
        /// </summary>
        private TransmitterValueString m_TriggeredLoggerSource;



        public LoggerSetup(LordeNo.Logic.Contracts.ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ILoggerSetup loggerSetup, TransmitterUnitSelector unitSelector, IEnumerable<string> allChannelNames)
            : base(container, nameLocalizationInfo)
        {
            m_LoggerSetup = loggerSetup;
            m_UnitSelector = unitSelector;
            m_AllChannelNames = allChannelNames;

            // Initialize reads m_LoggerSetup and m_UnitSelector, so it must come after both are
            // assigned.
            Initialize();
        }


        #region implement ILogicLoggerSetup
        public LordeNo.Contracts.Logic.ITransmitterValue<bool> IsRingBufferEnabled { get { return m_IsRingBufferEnabled; } }

        public LordeNo.Contracts.Logic.ITransmitterValue<bool> IsAverageStoringEnabled { get { return m_IsAverageStoringEnabled; } }

        public LordeNo.Contracts.Logic.ITransmitterValue<bool> IsStoreDiagnosticValuesEnabled { get { return m_IsStoreDiagnosticValuesEnabled; } }

        public LordeNo.Contracts.Logic.ITransmitterValue<bool> IsStoreTotalsEnabled { get { return m_IsStoreTotalsEnabled; } }

        public LordeNo.Contracts.Logic.ITransmitterValue<bool> IsStoreKeilTemperatureEnabled { get { return m_IsStoreKeilTemperatureEnabled; } }

        public LordeNo.Contracts.Logic.ITransmitterValue<bool> IsStorageBeepEnabled { get { return m_IsStorageBeepEnabled; } }

        public LordeNo.Contracts.Logic.ITransmitterValue<ELoggerStartTime> TimeToStartLogger { get { return m_TimeToStartLogger; } }

        /// <summary>
        /// This value and the three trigger items after it are made relevant by the rule in
        /// AddAllRules only when TimeToStartLogger is Triggered.
        /// </summary>
        public LordeNo.Contracts.Logic.ITransmitterValue PreTriggerStorageTime { get { return m_PreTriggerStorageTime; } }

        public LordeNo.Contracts.Logic.ITransmitterValue PostTriggerStorageTime { get { return m_PostTriggerStorageTime; } }

        public LordeNo.Contracts.Logic.ITransmitterValue<string> TriggeredLoggerStartSourceChannel { get { return m_TriggeredLoggerSourceChannel; } }

        public LordeNo.Contracts.Logic.ITransmitterValueString TriggeredLoggerStartSource { get { return m_TriggeredLoggerSource; } }
        #endregion implement ILogicLoggerSetup

        #region overrides
        public override void AddRules()
        {
            // This container's rule is registered before the base class adds its rules.
            AddAllRules();
            base.AddRules();
        }
        #endregion

        #region fields
        private void Initialize()
        {
            // Each switch uses the constructor overload that takes the ILoggerSetup member itself,
            // rather than the getter and setter lambdas used by the other containers.
            m_IsRingBufferEnabled = new TransmitterValue<bool>(this, Localization.LoggerSettingsIsRingBufferEnabled,
                m_LoggerSetup.IsLoggerAsRingBufferEnab);
            m_IsAverageStoringEnabled = new TransmitterValue<bool>(this, Localization.LoggerSettingsIsAverageStoringEnabled,
                m_LoggerSetup.IsAverageStoringEnab);
            m_IsStoreDiagnosticValuesEnabled = new TransmitterValue<bool>(this, Localization.LoggerSettingsIsStoreDiagnosticValuesEnabled,
                m_LoggerSetup.IsStoreDiagnosticsEnab);
            m_IsStoreTotalsEnabled = new TransmitterValue<bool>(this, Localization.LoggerSettingsIsStoreTotalsEnabled,
                m_LoggerSetup.IsStoreBothTotalsEnab);
            m_IsStoreKeilTemperatureEnabled = new TransmitterValue<bool>(this, Localization.LoggerSettingsIsStoreKeilTemperatureEnabled,
                m_LoggerSetup.IsStoreKeilTempEnab);
            m_IsStorageBeepEnabled = new TransmitterValue<bool>(this, Localization.LoggerSettingsIsStorageBeepEnabled,
                m_LoggerSetup.IsStorageBeepEnab);

            // The start mode is bound to the member named SyncLoggerStartTimeMinutes and is typed
            // as ELoggerStartTime here.
            m_TimeToStartLogger = new TransmitterValue<ELoggerStartTime>(this, Localization.LoggerSettingsTimeToStartLogger,
                m_LoggerSetup.SyncLoggerStartTimeMinutes);
            m_TriggeredLoggerSourceChannel = new TransmitterValue<string>(this, Localization.LoggerSettingsLoggerStartSourceChannel,
                m_LoggerSetup.TriggerLoggerStartSourceChannel);
            m_TriggeredLoggerSource = new TransmitterValueString(this, Localization.LoggerSettingsLoggerStartSource,
                m_LoggerSetup.TriggerLoggerStartSource);

            // Only these two items get the unit selector; the other items are plain switches, a
            // mode and strings.
            m_PreTriggerStorageTime = new TransmitterValue(this, Localization.LoggerSettingsStorageTimeBeforeTrigger, m_UnitSelector,
                m_LoggerSetup.PreTriggerStorageTime);
            m_PostTriggerStorageTime = new TransmitterValue(this, Localization.LoggerSettingsStorageTimeAfterTrigger, m_UnitSelector,
                m_LoggerSetup.PostTriggerStorageTime);

            // Items are registered in this order, with the switches first and the start settings
            // after them.
            AddItem(m_IsRingBufferEnabled);
            AddItem(m_IsAverageStoringEnabled);
            AddItem(m_IsStoreDiagnosticValuesEnabled);
            AddItem(m_IsStoreTotalsEnabled);
            AddItem(m_IsStoreKeilTemperatureEnabled);
            AddItem(m_IsStorageBeepEnabled);

            AddItem(m_TimeToStartLogger);
            AddItem(m_TriggeredLoggerSourceChannel);
            AddItem(m_TriggeredLoggerSource);
            AddItem(m_PreTriggerStorageTime);
            AddItem(m_PostTriggerStorageTime);
        }
        #endregion

        #region rulebased logic
        private void AddAllRules()
        {
            // When the start mode is Triggered, the source channel, the source and both storage
            // times become relevant; for any other mode this rule does not make them relevant.
            Rule.IfRelevantAndEquals(TimeToStartLogger, ELoggerStartTime.Triggered)
                .SetRelevant(
                    TriggeredLoggerStartSourceChannel,
                    TriggeredLoggerStartSource,
                    PostTriggerStorageTime,
                    PreTriggerStorageTime
                );
        }
        #endregion 
    }
}
