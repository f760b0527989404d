/*
 * Holds the logger setup section and the rate-and-activation section, both backed by the same
 * ILoggerSetup and sharing the unit selector. The channel names go only to the setup section, and
 * the FastFood flag only to the rate section.
 */
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.DataSource;
using System.Collections.Generic;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    public class LoggerSettingsSettings : TransmitterItemContainerBase, ILogicLoggerSettingsSettings
    {
        private readonly LoggerSetup m_LoggerSetup;
        private readonly RateAndActivation m_RateAndActivation;

        public LoggerSettingsSettings(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ILoggerSetup loggerSetup, 
            ITransmitterValue<bool> isFastFoodEquipped, TransmitterUnitSelector unitSelector, IEnumerable<string> allChannelNames)
            : base(container, nameLocalizationInfo, true)
        {
            var loggerSetupHeader = new LocalizationInfo(() => UI.SetupViewDeviceSettingsLoggerSetupHeader);
            var activationHeader = new LocalizationInfo(() => UI.SetupViewDeviceSettingsLoggerActivationHeader);

            m_LoggerSetup = new LoggerSetup(this, loggerSetupHeader, loggerSetup, unitSelector, allChannelNames);
            // Built after m_LoggerSetup because it takes that section's start-time value, whose
            // setting decides which storage-rate fields RateAndActivation makes relevant and which
            // setter may write.
            m_RateAndActivation = new RateAndActivation(this, activationHeader, loggerSetup, m_LoggerSetup.TimeToStartLogger, isFastFoodEquipped, unitSelector);

            AddItem(m_LoggerSetup);
            AddItem(m_RateAndActivation);
        }

        public ILogicLoggerSetup LoggerSetup
        {
            get { return m_LoggerSetup; }
        }

        public ILogicRateAndActivation RateAndActivation
        {
            get { return m_RateAndActivation; }
        }
    }
}
