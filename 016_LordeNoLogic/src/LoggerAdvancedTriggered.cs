/*
 * Exposes the three settings for what the logger sends after a trigger (mode, protocol and MQTT
 * content) as transmitter values bound to an ILoggerSetup. The constructor stores the setup and
 * the start-time value, then Initialize builds and registers the three values in that order.
 * AddRules later wires them into a chain: start time, then mode, then protocol, then MQTT content,
 * each made relevant by the value before it.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class LoggerAdvancedTriggered : TransmitterItemContainerBase, ILogicLoggerSettingsAdvancedTriggered
    {
        private readonly ILoggerSetup m_LoggerSetup;
        /// <summary>
        /// Owned by another container and only read here, as the first link of the relevance chain;
        /// LoggerSettings passes in the start-time value of its logger setup section.
        /// </summary>
        private readonly ITransmitterValue<ELoggerStartTime> m_LoggerStartTime;

        private TransmitterValue<ESendAfterTriggerMode> m_SendAfterTriggerMode;
        private TransmitterValue<ESendAfterTriggerProtocol> m_SendAfterTriggerProtocol;
        private TransmitterValue<string> m_MQTTContent;
        
        public LoggerAdvancedTriggered(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ILoggerSetup loggerSetup, ITransmitterValue<ELoggerStartTime> loggerStartTime)
            : base(container, nameLocalizationInfo, true)
        {
            m_LoggerSetup = loggerSetup;
            m_LoggerStartTime = loggerStartTime;
            // Must have run before AddRules, since AddAllRules reads the properties that
            // Initialize fills.
            Initialize();
        }

        public ITransmitterValue<ESendAfterTriggerMode> SendAfterTriggerMode
        {
            get { return m_SendAfterTriggerMode; }
        }

        public ITransmitterValue<ESendAfterTriggerProtocol> SendAfterTriggerProtocol
        {
            get { return m_SendAfterTriggerProtocol; }
        }

        public ITransmitterValue<string> MQTTContent
        {
            get { return m_MQTTContent; }
        }

        public override void AddRules()
        {
            AddAllRules();

            base.AddRules();
        }

        private void Initialize()
        {
            m_SendAfterTriggerMode = new TransmitterValue<ESendAfterTriggerMode>(this, Localization.LoggerMiscellaneousAdvancedTriggeredMode, m_LoggerSetup.SendAfterTriggerMode);
            m_SendAfterTriggerProtocol = new TransmitterValue<ESendAfterTriggerProtocol>(this, Localization.LoggerMiscellaneousAdvancedTriggeredProtocol, m_LoggerSetup.SendAfterTriggerProtocol);
            // Unlike the two values above, the content goes through getter and setter delegates,
            // so each read and write goes to m_LoggerSetup.MQTTContent at that moment.
            m_MQTTContent = new TransmitterValue<string>(
                this,
                Localization.LoggerMiscellaneousAdvancedTriggeredMQTT,
                GetMQTTContent,
                SetMQTTContent
            );

            AddItem(m_SendAfterTriggerMode);
            AddItem(m_SendAfterTriggerProtocol);
            AddItem(m_MQTTContent);
        }
        
        private string GetMQTTContent()
        {
            return m_LoggerSetup.MQTTContent;
        }

        private void SetMQTTContent(string value)
        {
            m_LoggerSetup.MQTTContent = value;
        }

        private void AddAllRules()
        {
            Rule.IfRelevantAndEquals(m_LoggerStartTime, ELoggerStartTime.Triggered)
                .SetRelevant(SendAfterTriggerMode);

            // Each condition also checks that its source is relevant, so a link in this chain
            // takes effect only while the link before it is relevant, not just when it holds the
            // expected value.
            Rule.IfRelevantAndEquals(SendAfterTriggerMode, ESendAfterTriggerMode.Ethernet)
                .SetRelevant(SendAfterTriggerProtocol);

            Rule.IfRelevantAndEquals(SendAfterTriggerProtocol, ESendAfterTriggerProtocol.MQTT)
                .SetRelevant(MQTTContent);
        }
    }
}
