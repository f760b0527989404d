/*
 * Exposes five yes/no serial output settings, each bound by Initialize to a flag of ILoggerSetup
 * and added in a fixed order. AddRules adds one rule that ties the option for sending logged
 * values to the fieldbus type supplied by the caller; the other four options get no rules here.
 */
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Logic
{
    public class SerialOutputOptions : TransmitterItemContainerBase, ISerialOutputOptions
    {
        private readonly ILoggerSetup m_LoggerSetup;
        /// <summary>
        /// Read only by the equipped rule; it is owned by the caller and not written here.
        /// </summary>
        private readonly ITransmitterValue<EFieldbusType> m_FieldbusType;

        private TransmitterValue<bool> m_UseNoSpaces;
        private TransmitterValue<bool> m_UseCommaAsDecimalPoint;
        private TransmitterValue<bool> m_UseTabulatorAsColumnSeparator;
        private TransmitterValue<bool> m_IsSendDateTime;
        private TransmitterValue<bool> m_IsSendLoggedValues;

        public SerialOutputOptions(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ILoggerSetup loggerSetup, ITransmitterValue<EFieldbusType> fieldbusType)
            : base(container, nameLocalizationInfo, true)
        {
            m_FieldbusType = fieldbusType;
            m_LoggerSetup = loggerSetup;
            // The fields are assigned before Initialize because it reads m_LoggerSetup to bind the
            // five values.
            Initialize();
        }

        /// <summary>
        /// Backed by the setup's SerialOutIsKillSpaces flag; the public name and the setup name
        /// differ.
        /// </summary>
        public ITransmitterValue<bool> UseNoSpaceCharacters
        {
            get { return m_UseNoSpaces; }
        }

        public ITransmitterValue<bool> UseCommaAsDecimalPoint
        {
            get { return m_UseCommaAsDecimalPoint; }
        }

        public ITransmitterValue<bool> UseTabulatorAsColumnSeparator
        {
            get { return m_UseTabulatorAsColumnSeparator; }
        }

        public ITransmitterValue<bool> IsSendDateAndTime
        {
            get { return m_IsSendDateTime; }
        }

        /// <summary>
        /// Backed by the setup's IsSendOfflineToRS485 flag, not by a flag named after the fieldbus.
        /// </summary>
        public ITransmitterValue<bool> IsSendLoggedValuesViaFieldbus
        {
            get { return m_IsSendLoggedValues; }
        }

        public override void AddRules()
        {
            AddAllRules();

            base.AddRules();
        }

        private void Initialize()
        {
            m_UseNoSpaces = new TransmitterValue<bool>(this, Localization.LoggerSerialOutputNoSpaces, m_LoggerSetup.SerialOutIsKillSpaces);
            m_UseCommaAsDecimalPoint = new TransmitterValue<bool>(this, Localization.LoggerSerialOutputCommaAsDecimalPoint, m_LoggerSetup.SerialOutIsCommaAsDecimalPoint);
            m_UseTabulatorAsColumnSeparator = new TransmitterValue<bool>(this, Localization.LoggerSerialOutputTabAsColumnSeparator, m_LoggerSetup.SerialOutIsTabAsSeparator);
            m_IsSendDateTime = new TransmitterValue<bool>(this, Localization.LoggerSerialOutputSendDateTime, m_LoggerSetup.SerialOutIsSendDateTime);
            m_IsSendLoggedValues = new TransmitterValue<bool>(this, Localization.LoggerSerialOutputSendLoggedValues, m_LoggerSetup.IsSendOfflineToRS485);

            AddItem(m_UseNoSpaces);
            AddItem(m_UseCommaAsDecimalPoint);
            AddItem(m_UseTabulatorAsColumnSeparator);
            AddItem(m_IsSendDateTime);
            AddItem(m_IsSendLoggedValues);
        }

        /// <summary>
        /// Uses SetEquipped rather than the SetRelevant used by the other logger sections. For
        /// example, with fieldbus type ModbusTcp or MQTT the option is marked equipped, while with
        /// any type outside the three listed the condition is not met.
        /// </summary>
        private void AddAllRules()
        {
            Rule.IfRelevantAndEqualsAny(m_FieldbusType, EFieldbusType.ModbusRtu, EFieldbusType.ModbusTcp, EFieldbusType.MQTT)
                .SetEquipped(IsSendLoggedValuesViaFieldbus);
        }
    }
}
