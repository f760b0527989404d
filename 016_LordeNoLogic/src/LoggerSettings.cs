/*
 * Forms the top of the logger settings tree: it builds three sections (core logger settings,
 * serial output with DSP, and miscellaneous) from one shared ILoggerSetup and registers them in
 * that order. The only state passed between sections is the start-time value, which the core
 * section creates and the miscellaneous section reads for its triggered-send rules.
 */
using System.Collections.Generic;
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    public class LoggerSettings : TransmitterItemContainerBase, ILogicLoggerSettings
    {
        private readonly LoggerSettingsSettings m_Logger;
        private readonly LoggerSerialOutputAndDSP m_SerialOutputAndDsp;
        private readonly LoggerMiscellaneous m_LoggerMiscellaneous;

        public LoggerSettings(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ILoggerSetup loggerSetup,
            ITransmitterValue<bool> isFastFoodEquipped, TransmitterUnitSelector unitSelector, IEnumerable<string> allChannelNames,
            ITransmitterValue<EFieldbusType> fieldbusType)
            : base(container, nameLocalizationInfo, true)
        {
            m_Logger = new LoggerSettingsSettings(this, Localization.DataLoggerParameterContainerDataLogger, loggerSetup, isFastFoodEquipped, unitSelector, allChannelNames);
            m_SerialOutputAndDsp = new LoggerSerialOutputAndDSP(this, Localization.DataLoggerParameterContainerSerialOutAndDsp, loggerSetup, fieldbusType);
            // Depends on m_Logger already being built, since the start-time value is taken from
            // its logger setup section; moving this line above it would dereference a null field.
            m_LoggerMiscellaneous = new LoggerMiscellaneous(this, Localization.DataLoggerParameterContainerMiscellanious, loggerSetup, m_Logger.LoggerSetup.TimeToStartLogger);

            AddItem(m_Logger);
            AddItem(m_SerialOutputAndDsp);
            AddItem(m_LoggerMiscellaneous);
        }

        public ILogicLoggerSettingsSettings Logger
        {
            get { return m_Logger; }
        }

        public ILogicSerialOutputAndDSP SerialOutputAndDSP
        {
            get { return m_SerialOutputAndDsp; }
        }

        public ILogicLoggerMiscellaneous Miscellaneous
        {
            get { return m_LoggerMiscellaneous; }
        }
    }
}
