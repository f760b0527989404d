/*
 * Builds the logger tab of the setup view. Each logger and storage-rate setting is wrapped in a
 * transmitter value view model, and each storage option becomes a StorageOptionsData row with
 * logging and serial-out toggles. The choices offered by LoggerTriggerSource depend on the channel
 * chosen in LoggerTriggerSourceChannel. GetTriggerSourceList builds them once in the constructor
 * and again on every change of that channel, and the SetupViewModel supplies the channel and
 * process input names that both lists draw on. UnsubscribeEvents removes the channel handler, then
 * detaches every wrapper and row, and then calls the base.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class LoggerSetupTabViewModel : SetupViewModelBase
    {
        private readonly ILogicLoggerSettingsSettings m_LoggerSettings;
        private readonly ILogicLoggerSetup m_LoggerSetup;
        private readonly ObservableCollection<StorageOptionsData> m_StorageOptionsDatas;
        /// <summary>
        /// Held so that GetTriggerSourceList can check the selected channel against the current
        /// AllChannelsNames and ProcessInputsNames each time it runs.
        /// </summary>
        private readonly SetupViewModel m_SetupViewModel;

        public LoggerSetupTabViewModel(ILogicLoggerSettingsSettings settings, SetupViewModel setupViewModel)
            : base(settings)
        {
            m_SetupViewModel = setupViewModel;
            m_LoggerSettings = settings;
            m_LoggerSetup = settings.LoggerSetup;
            ILogicRateAndActivation rateAndActivation = settings.RateAndActivation;
            Localization = new TransmitterLocalization();
            m_StorageOptionsDatas = new ObservableCollection<StorageOptionsData>();

            IsRingBufferEnabled = new TransmitterValueBoolViewModel(m_LoggerSetup.IsRingBufferEnabled);
            IsAverageStoringEnabled = new TransmitterValueBoolViewModel(m_LoggerSetup.IsAverageStoringEnabled);
            IsStoreDiagnosticValuesEnabled = new TransmitterValueBoolViewModel(m_LoggerSetup.IsStoreDiagnosticValuesEnabled);
            IsStoreTotalsEnabled = new TransmitterValueBoolViewModel(m_LoggerSetup.IsStoreTotalsEnabled);
            IsStoreKeilTemperatureEnabled = new TransmitterValueBoolViewModel(m_LoggerSetup.IsStoreKeilTemperatureEnabled);
            IsStorageBeepEnabled = new TransmitterValueBoolViewModel(m_LoggerSetup.IsStorageBeepEnabled);
            StartLoggerTime = new TransmitterValueEnumViewModel<ELoggerStartTime>(m_LoggerSetup.TimeToStartLogger);

            // One row per storage option, in list order; an empty list leaves the storage options
            // table empty.
            foreach (ILogicStorageOptions storageOption in rateAndActivation.StorageOptionsList)
            {
                StorageOptionsData storageOptionsData = new StorageOptionsData(storageOption);
                m_StorageOptionsDatas.Add(storageOptionsData);
            }

            // A copy of the channel names with one localized entry appended at the end; only this
            // local list gets that entry, and AllChannelsNames is left as it was.
            List<string> inputChannelsWithEmptyAndInput = setupViewModel.AllChannelsNames.ToList();
            inputChannelsWithEmptyAndInput.Add(Localizator.GetText(ECategory.UI, "SetupViewDeviceSettingsLoggerTriggeredSourceWithInput"));
            
            // Computed before LoggerTriggerSource is created because it seeds that view model's
            // choices.
            IEnumerable<string> triggerSourceList = GetTriggerSourceList();

            // The channel list is created with true as the third argument and the source list with
            // false; what that flag controls lies in TransmitterValueStringEnumViewModel.
            LoggerTriggerSourceChannel = new TransmitterValueStringEnumViewModel(m_LoggerSetup.TriggeredLoggerStartSourceChannel, inputChannelsWithEmptyAndInput, true);
            LoggerTriggerSource = new TransmitterValueStringEnumViewModel(m_LoggerSetup.TriggeredLoggerStartSource, triggerSourceList, false);
            PreTriggerStorageTime = new TransmitterValueGppViewModel(m_LoggerSetup.PreTriggerStorageTime);
            PostTriggerStorageTime = new TransmitterValueGppViewModel(m_LoggerSetup.PostTriggerStorageTime);
            StorageRate = new TransmitterValueGppViewModel(rateAndActivation.StorageRate);
            FastfoodStorageRate = new TransmitterValueGppViewModel(rateAndActivation.FastFoodStorageRate);
            TriggeredStorageRate = new TransmitterValueGppViewModel(rateAndActivation.TriggeredStorageRate);
            UntriggeredStorageRate = new TransmitterValueGppViewModel(rateAndActivation.UntriggeredStorageRate);

            // Subscribed only after LoggerTriggerSource exists, since the handler writes new
            // choices into it.
            m_LoggerSetup.TriggeredLoggerStartSourceChannel.ValueChanged += OnTriggeredLoggerStartSourceChannelChanged;
        }

        public TransmitterValueBoolViewModel IsRingBufferEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsAverageStoringEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsStoreDiagnosticValuesEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsStoreTotalsEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsStoreKeilTemperatureEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsStorageBeepEnabled { get; private set; }
        public TransmitterValueEnumViewModel<ELoggerStartTime> StartLoggerTime { get; private set; }
        public TransmitterValueStringEnumViewModel LoggerTriggerSourceChannel { get; private set; }
        public TransmitterValueStringEnumViewModel LoggerTriggerSource { get; private set; }
        public TransmitterValueGppViewModel PreTriggerStorageTime { get; private set; }
        public TransmitterValueGppViewModel PostTriggerStorageTime { get; private set; }
        public TransmitterValueGppViewModel StorageRate { get; private set; }
        public TransmitterValueGppViewModel FastfoodStorageRate { get; private set; }
        public TransmitterValueGppViewModel TriggeredStorageRate { get; private set; }
        public TransmitterValueGppViewModel UntriggeredStorageRate { get; private set; }
        public TransmitterLocalization Localization { get; private set; }
        public ObservableCollection<StorageOptionsData> StorageOptionsDatas { get { return m_StorageOptionsDatas; } }
        public string LoggerSetupHeader { get { return Localizator.GetText(ECategory.UI, "SetupViewDeviceSettingsLoggerSetupHeader"); } }
        public string RateAndActivationHeader { get { return Localizator.GetText(ECategory.UI, "SetupViewDeviceSettingsLoggerActivationHeader"); } }
        public string LoggingAndSerialOutHeader { get { return Localizator.GetText(ECategory.UI, "SetupViewDeviceSettingsLoggerLoggingAndSerialOutHeader"); } }

        /// <summary>
        /// The channel handler is removed first, so a late channel change can no longer push a list
        /// into LoggerTriggerSource while the wrappers are being detached. Any wrapper added to the
        /// constructor has to be added here as well.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            m_LoggerSetup.TriggeredLoggerStartSourceChannel.ValueChanged -= OnTriggeredLoggerStartSourceChannelChanged;
            IsRingBufferEnabled.UnsubscribeEvents();
            IsAverageStoringEnabled.UnsubscribeEvents();
            IsStoreDiagnosticValuesEnabled.UnsubscribeEvents();
            IsStoreTotalsEnabled.UnsubscribeEvents();
            IsStoreKeilTemperatureEnabled.UnsubscribeEvents();
            IsStorageBeepEnabled.UnsubscribeEvents();
            StartLoggerTime.UnsubscribeEvents();
            LoggerTriggerSourceChannel.UnsubscribeEvents();
            LoggerTriggerSource.UnsubscribeEvents();
            PreTriggerStorageTime.UnsubscribeEvents();
            PostTriggerStorageTime.UnsubscribeEvents();
            StorageRate.UnsubscribeEvents();
            FastfoodStorageRate.UnsubscribeEvents();
            TriggeredStorageRate.UnsubscribeEvents();
            UntriggeredStorageRate.UnsubscribeEvents();
            foreach (StorageOptionsData data in StorageOptionsDatas)
            {
                data.UnsubscribeEvents();
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Runs on every change of the trigger source channel: the source list is recomputed from
        /// the new selection and handed to LoggerTriggerSource. How its current choice is kept is
        /// up to UpdateStringList.
        /// </summary>
        private void OnTriggeredLoggerStartSourceChannelChanged(object sender, EventArgs e)
        {
            IEnumerable<string> triggerSourceList = GetTriggerSourceList();
            LoggerTriggerSource.UpdateStringList(triggerSourceList);

        }

        /// <summary>
        /// Chooses between two lists. If the selected channel is empty or not in AllChannelsNames,
        /// the result is the process input names; otherwise it is the fixed entries R1 to R4. The
        /// localized extra entry exists only in the constructor's copy, so choosing it gives the
        /// process inputs, while choosing a real channel name gives R1 to R4.
        /// </summary>
        private IEnumerable<string> GetTriggerSourceList()
        {
            List<string> strings = new List<string>();
            var selectedChannelName = m_LoggerSettings.LoggerSetup.TriggeredLoggerStartSourceChannel.Value;
            if (string.IsNullOrEmpty(selectedChannelName) || !m_SetupViewModel.AllChannelsNames.Contains(selectedChannelName))
            {
                strings = m_SetupViewModel.ProcessInputsNames.ToList();
            }
            else
            {
                strings.Add("R1");
                strings.Add("R2");
                strings.Add("R3");
                strings.Add("R4");
            }
            return strings;
        }
    }

    /// <summary>
    /// One row of the storage options table: ChannelId is copied once at construction, while the
    /// two toggles wrap the option's IsLogging and IsSerialOut values.
    /// </summary>
    public class StorageOptionsData : ViewModelBase
    {
        public StorageOptionsData(ILogicStorageOptions options) : base("")
        {
            ChannelId = options.ChannelId;
            IsLogging = new TransmitterValueBoolViewModel(options.IsLogging);
            IsSerialOut = new TransmitterValueBoolViewModel(options.IsSerialOut);
        }

        public string ChannelId { get; private set; }
        public TransmitterValueBoolViewModel IsLogging { get; private set; }
        public TransmitterValueBoolViewModel IsSerialOut { get; private set; }

        /// <summary>
        /// Detaches both toggles; LoggerSetupTabViewModel.UnsubscribeEvents calls this for every
        /// row.
        /// </summary>
        public void UnsubscribeEvents()
        {
            IsLogging.UnsubscribeEvents();
            IsSerialOut.UnsubscribeEvents();
        }
    }
}
