/*
 * Presents the data logger as one diagram entity: its lower text shows the formatted storage rate,
 * and it exposes which channels are being logged. The constructor subscribes to the storage rate
 * and to the IsLogging flag of each storage option. Rate changes refresh LowerText, while logging
 * changes refresh IsActive, LoggedChannels and LoggedChannelsCount. Unsubscribe removes those
 * handlers by walking the same StorageOptionsList, and should run before the view model is
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.SetupView.ViewModels.Diagrams.EntityViewModels;

namespace LordeNo.UI.SetupView
{
    public class LoggerEntityViewModel : EntityDiagramViewModel
    {
        readonly ILogicLoggerSettingsSettings m_LoggerSettings;
        readonly IEditStateValueProvider m_ValueProvider;

        [Obsolete("For WPF Designer Use only")]
        public LoggerEntityViewModel()
        {

        }

        public LoggerEntityViewModel(ILogicLoggerSettingsSettings loggerSettings, IEditStateValueProvider valueProvider)
            : base(Localization.Setup.Setup.CommonLoggerShort, null, valueProvider)
        {
            m_LoggerSettings = loggerSettings;
            m_ValueProvider = valueProvider;
            // Only StorageRate is watched here, since it is the only setting LowerTextImp reads;
            // the other rates listed in CreateRelevantTransmitters do not raise LowerText.
            m_LoggerSettings.RateAndActivation.StorageRate.ValueChanged += OnStorageRateChanged;
            foreach (var logicStorageOptionse in loggerSettings.RateAndActivation.StorageOptionsList)
            {
                logicStorageOptionse.IsLogging.ValueChanged += OnLogicStorageOptionsChanged;
            }
        }

        public override void Unsubscribe()
        {
            m_LoggerSettings.RateAndActivation.StorageRate.ValueChanged -= OnStorageRateChanged;
            foreach (var logicStorageOptionse in m_LoggerSettings.RateAndActivation.StorageOptionsList)
            {
                logicStorageOptionse.IsLogging.ValueChanged -= OnLogicStorageOptionsChanged;
            }
        }

        void OnStorageRateChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(() => LowerText);
        }

        void OnLogicStorageOptionsChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(() => IsActive);
            OnPropertyChanged(() => LoggedChannels);
            OnPropertyChanged(() => LoggedChannelsCount);
        }

        public string[] LoggedChannels
        {
            get
            {
                if (Common.Designer.Active)
                {
                    // Fixed six-entry sample list returned instead of live settings when the
                    // designer flag is set.
                    return new[] { "A", "B", "C", "D", "Y", "Z" };
                }

                // Channel ids of the options whose IsLogging is true, in list order; for options
                // A(on), B(off), C(on) the result is [A, C].
                return m_LoggerSettings.RateAndActivation.StorageOptionsList.Where(c => c.IsLogging.Value).Select(c => c.ChannelId).ToArray();
            }
        }

        public int LoggedChannelsCount
        {
            get
            {
                // Rebuilds the array on every read, so the count is 2 in the example above.
                return LoggedChannels.Length;
            }
        }

        protected override string LowerTextImp
        {
            get
            {
                // Formatting of the rate is left to the shared value provider, the same one passed
                // to the base.
                return m_ValueProvider.GetValueText(m_LoggerSettings.RateAndActivation.StorageRate);
            }
        }

        public override bool IsActive
        {
            get
            {
                // Always reported active, whatever the logging options are.
                return true;
            }
        }

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // Iterator: the nine settings are yielded lazily, in this fixed order, each time the
            // sequence is enumerated.
            yield return new RelevantTransmitter(m_LoggerSettings.RateAndActivation.StorageRate);
            yield return new RelevantTransmitter(m_LoggerSettings.RateAndActivation.FastFoodStorageRate);
            yield return new RelevantTransmitter(m_LoggerSettings.LoggerSetup.TimeToStartLogger);
            yield return new RelevantTransmitter(m_LoggerSettings.RateAndActivation.TriggeredStorageRate);
            yield return new RelevantTransmitter(m_LoggerSettings.RateAndActivation.UntriggeredStorageRate);
            yield return new RelevantTransmitter(m_LoggerSettings.LoggerSetup.TriggeredLoggerStartSourceChannel);
            yield return new RelevantTransmitter(m_LoggerSettings.LoggerSetup.TriggeredLoggerStartSource);
            yield return new RelevantTransmitter(m_LoggerSettings.LoggerSetup.PreTriggerStorageTime);
            yield return new RelevantTransmitter(m_LoggerSettings.LoggerSetup.PostTriggerStorageTime);
        }
    }
}
