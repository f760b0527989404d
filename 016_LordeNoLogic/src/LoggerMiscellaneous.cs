/*
 * Groups the logger's miscellaneous settings: it holds one child, the advanced triggered-send
 * section, and hands it the logger setup and start-time value it receives, unchanged.
 */
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Logic
{
    public class LoggerMiscellaneous : TransmitterItemContainerBase, ILogicLoggerMiscellaneous
    {
        private readonly LoggerAdvancedTriggered m_LoggerAdvanced;
        
        public LoggerMiscellaneous(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ILoggerSetup loggerSetup,
            ITransmitterValue<ELoggerStartTime> loggerStartTime)
            : base(container, nameLocalizationInfo, true)
        {
            // The lambda defers reading the header text until the LocalizationInfo asks for it.
            var loggerAdvancedTriggeredHeader = new LocalizationInfo(() => UI.LoggerMiscellaneousAdvancedTriggeredHeader);
            m_LoggerAdvanced = new LoggerAdvancedTriggered(this, loggerAdvancedTriggeredHeader, loggerSetup, loggerStartTime);
            AddItem(m_LoggerAdvanced);
        }
        
        public ILogicLoggerSettingsAdvancedTriggered LoggerAdvanced
        {
            get { return m_LoggerAdvanced; }
        }
    }
}
