using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.UI;

namespace LordeNo.UI.Common
{
    using UI = LordeNo.Localization.UI.UI;

    /// <summary>
    /// This is the view model controlling the measurement of the active device.
    /// </summary>
    public class MeasuringViewModel : ViewModelBase
    {
        /// <summary>
        /// Constant value for unwanted fastfood channel id
        /// </summary>
        private const string FastFoodOff = "No Fastfood Channel";

        /// <summary>
        /// If the device logger is as full as the threshold, issue a warning.
        /// </summary>
        private const float LoggerCapacityWarnThreshold = 50f;

        /// <summary>
        /// The UI that requests action on app level
        /// </summary>
        private readonly UserFeedback m_UserFeedback;

        /// <summary>
        /// The connection
        /// </summary>
        private readonly ConnectionViewModel m_Connection;

        /// <summary>
        /// Holds the running measure channel info
        /// </summary>
        private string m_RunningMeasureChannelInfo;

        /// <summary>
        /// Holds all available fastfood channels.
        /// </summary>
        private readonly ObservableCollection<FastFoodChannel> m_FastFoodChannels;

        /// <summary>
        /// The selected fastfood channel
        /// </summary>
        private FastFoodChannel m_SelectedFastFoodChannel;

        /// <summary>
        /// The measure infos whose Changed event is currently subscribed
        /// </summary>
        private IMeasureInfos m_SubscribedMeasureInfos;

        public MeasuringViewModel(ConnectionViewModel connection, UserFeedback userFeedback)
            : base("")
        {
            m_Connection = connection;
            m_UserFeedback = userFeedback;
            m_FastFoodChannels = new ObservableCollection<FastFoodChannel>();
            InitializeFastFoodChannels();

            StartMeasureCommand = new RelayCommand(OnStartMeasure,
                                                   () => IsDeviceIdle && IsMeasureStopped,
                                                   Logic.ApplicationReportManager);
            StopMeasureCommand = new RelayCommand(OnStopMeasure,
                                                  () => IsDeviceIdle && IsMeasureRunning,
                                                  Logic.ApplicationReportManager);
        }

        public string RunningMeasureChannelInfo
        {
            get { return m_RunningMeasureChannelInfo; }
            private set
            {
                if (value == m_RunningMeasureChannelInfo)
                {
                    return;
                }
                m_RunningMeasureChannelInfo = value;
                OnPropertyChanged(() => RunningMeasureChannelInfo);
            }
        }

        /// <summary>
        /// Running measure channels (short single letter string without any formatting)
        /// </summary>
        public string RunningMeasureChannelsShort { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the device is idle (not client-busy).
        /// </summary>
        public bool IsDeviceIdle
        {
            get { return m_Connection.Model.ConnectionState == ELogicConnectionState.TransmitterIdle; }
        }

        /// <summary>
        /// Gets a value indicating whether the device supports measure control.
        /// </summary>
        public bool IsMeasureSupported
        {
            get
            {
                return m_Connection.Model.HasActiveDevice && m_Connection.Model.ActiveDevice.IsMeasureControlSupported;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device supports fastfood.
        /// </summary>
        public bool IsFastFoodSupported
        {
            get
            {
                return
                    m_Connection.Model.HasActiveDevice &&
                    m_Connection.Model.ActiveDevice.SupportedCommands.Contains(DeviceCommand.ChangeFastFood);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device is measuring.
        /// </summary>
        public bool IsMeasureRunning
        {
            get { return IsMeasureSupported && MeasureInfo.MeasureMode == MeasureMode.Running; }
        }

        /// <summary>
        /// Gets a value indicating whether the device is not measuring.
        /// </summary>
        public bool IsMeasureStopped
        {
            get { return IsMeasureSupported && MeasureInfo.MeasureMode == MeasureMode.Stopped; }
        }

        /// <summary>
        /// Gets a value indicating whether the user can change the fastfood channel.
        /// This is true for all FastFood capable devices if at least one channel
        /// can be selected besides switching fastfood off.
        /// </summary>
        public bool IsChangeFastFoodEnabled
        {
            get { return IsFastFoodSupported && m_FastFoodChannels.Count > 1; }
        }

        /// <summary>
        /// Gets the fast food channels.
        /// </summary>
        public ObservableCollection<FastFoodChannel> FastFoodChannels
        {
            get { return m_FastFoodChannels; }
        }

        /// <summary>
        /// Gets or sets the selected fast food channel.
        /// </summary>
        public FastFoodChannel SelectedFastFoodChannel
        {
            get { return m_SelectedFastFoodChannel; }
            set
            {
                // A null value, which a bound list can push while it is cleared or rebuilt, is
                // ignored, so the selection is never null once set.
                if (value == null)
                {
                    return;
                }

                // Reference equality stops a repeated assignment of the same item from sending the
                // command to the device a second time.
                if (ReferenceEquals(value, m_SelectedFastFoodChannel))
                {
                    return;
                }
                m_SelectedFastFoodChannel = value;

                // Selecting the sentinel entry turns fastfood off instead of choosing a channel,
                // so it must be checked before the channel id is mapped to an argument.
                if (FastFoodOff == m_SelectedFastFoodChannel.ChannelId)
                {
                    // when switching off, be sure to disable the correct channel
                    EFluxusArgument channel = EFluxusArgument.None;
                    if (MeasureInfo == null || MeasureInfo.ChannelInfo == null)
                    {
                        return;
                    }
                    // The channel to switch off is taken from the device's measure info, not from
                    // the previous selection, because the list is rebuilt from that info and the
                    // old selection may no longer match it.
                    IMeasureChannelInfo fastFoodInfo =
                        MeasureInfo.ChannelInfo.FirstOrDefault(ci => ci.IsFastFoodActivated);

                    if (fastFoodInfo != null)
                    {
                        channel = GetFluxusChannelArgument(fastFoodInfo.ChannelID.ToUpper());
                    }

                    // If no channel reports fastfood active, the off command is still sent, with
                    // None as the channel argument.
                    SetFastFood(channel, EFluxusArgument.Off);
                    return;
                }

                // Channel ids in the list are already upper case, so the case-sensitive lookup in
                // GetFluxusChannelArgument matches them.
                EFluxusArgument chanelArg = GetFluxusChannelArgument(m_SelectedFastFoodChannel.ChannelId);
                SetFastFood(chanelArg, EFluxusArgument.On);
            }
        }

        /// <summary>
        /// This is called whenever the device data changes or any information is connected
        /// to the device data
        /// </summary>
        public void DeviceDataChanged()
        {
            // The handler runs once before the check, so the view refreshes even when measuring is
            // unsupported and no subscription is made.
            MeasureInfos_Changed(this, EventArgs.Empty);
            if (m_SubscribedMeasureInfos != null)
            {
                m_SubscribedMeasureInfos.Changed -= MeasureInfos_Changed;
                m_SubscribedMeasureInfos = null;
            }
            if (!IsMeasureSupported)
            {
                return;
            }
            // The previous subscription is removed above, so only one subscription is held, on
            // the measure infos of the current active device.
            m_SubscribedMeasureInfos = m_Connection.Model.ActiveDevice.MeasureInfos;
            m_SubscribedMeasureInfos.Changed += MeasureInfos_Changed;
        }

        /// <summary>
        /// Called to update the view model
        /// </summary>
        public void Update()
        {
            OnPropertyChanged(() => IsDeviceIdle);
            OnPropertyChanged(() => IsMeasureSupported);
            OnPropertyChanged(() => IsFastFoodSupported);
        }

        /// <summary>
        /// Signals when the measure infos have changed.
        /// </summary>
        public event EventHandler<EventArgs> MeasureInfosChanged;

        /// <summary>
        /// Gets the start measure command.
        /// </summary>
        public ICommand StartMeasureCommand { get; private set; }

        /// <summary>
        /// Gets the stop measure command.
        /// </summary>
        public ICommand StopMeasureCommand { get; private set; }

        /// <summary>
        /// Command completed callback.
        /// </summary>
        /// <param name="deviceResult">
        /// Command result.
        /// </param>
        /// <remarks>
        /// This method is intended to be invoked in a worker thread.
        /// </remarks>
        private void CommandCompletedCallback(DeviceResult deviceResult)
        {
            BeginInvoke(() => m_UserFeedback.SetResultMessage(deviceResult, null),
                        DispatcherPriority.Normal);
        }

        /// <summary>
        /// Get Logger Info completed callback.
        /// </summary>
        /// <param name="deviceResult">
        /// Command result.
        /// </param>
        /// <param name="loggerInfos">
        /// The logger infos (e.g. used memory).
        /// </param>
        /// <remarks>
        /// This method is intended to be invoked in a worker thread.
        /// </remarks>
        private void GetLoggerInfoCompletedCallback(DeviceResult deviceResult, ILoggerInfos loggerInfos)
        {
            // RemainingCapacityPercent is a percentage, so the warning appears once less than half
            // the logger is free, e.g. 42 gives "42" in the message.
            if (loggerInfos.RemainingCapacityPercent < LoggerCapacityWarnThreshold)
            {
                var warnMessage =
                    string.Format(UI.DataSourceViewLoggerLowCapacityWarning,
                                  loggerInfos.RemainingCapacityPercent.ToString("N0"));
                if (loggerInfos.ContainsValidTimes)
                {
                    // The expected full time is the current local time plus RemainingTimeToFull,
                    // e.g. now plus 3 hours; it is only added when the device reports valid times.
                    warnMessage += " " +
                                   string.Format(UI.DataSourceViewLoggerRemainingLogTimeInfo,
                                                 loggerInfos.RemainingTimeToFull,
                                                 Localizator.GetLocalizedDateTime(EDateTimeFormat.LoggerStartTime,
                                                                                  DateTime.Now +
                                                                                  loggerInfos.RemainingTimeToFull,
                                                                                  false));
                }

                // Logger info arrives on a worker thread, so the message is marshalled to the
                // dispatcher before it touches the UI.
                BeginInvoke(() => m_UserFeedback.SetWarningMessage(warnMessage), DispatcherPriority.Normal);
            }
        }

        /// <summary>
        /// Start measure command callback.
        /// </summary>
        /// <param name="deviceResult">The result.</param>
        /// <param name="deviceReportedProblems">if set to <c>true</c> [device reported problems].</param>
        private void StartMeasureCompletedCallback(DeviceResult deviceResult, bool deviceReportedProblems)
        {
            // A start that succeeded with device problems shows only the warning and skips the
            // logger query that a plain result would trigger.
            if (deviceResult == DeviceResult.Success && deviceReportedProblems)
            {
                BeginInvoke(
                    () =>
                    m_UserFeedback.SetWarningMessage(UI.DataSourceViewMeasurementStartedWithProblems),
                    DispatcherPriority.Normal);
                return;
            }

            // The logger is queried after every other result, failures included, so a low capacity
            // warning can follow the result message.
            BeginInvoke(() => m_UserFeedback.SetResultMessage(deviceResult, null), DispatcherPriority.Normal);

            // request logger state now.
            m_Connection.Model.ActiveDevice.GetLoggerInfo(GetLoggerInfoCompletedCallback);
        }

        /// <summary>
        /// Called whenever the measure infos have changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The arguments.</param>
        private void MeasureInfos_Changed(object sender, EventArgs args)
        {
            // Device notifications may come from a worker thread; all property updates are moved
            // to the dispatcher here.
            BeginInvoke(OnMeasureInfosChanged, DispatcherPriority.Normal);
        }

        /// <summary>
        /// This is the handler for the appropriate command.
        /// </summary>
        private void OnStartMeasure()
        {
            // Check if there are unsend changes
            bool sendChanges = m_Connection.DeviceData.CurrentSetup != null &&
                               (m_Connection.DeviceData.CurrentSetup.IsChanged ||
                                m_Connection.DeviceData.CurrentSetup.IsRestored);
            // A setup that is changed or restored but not yet written triggers a prompt; Yes
            // writes it, No starts with the device's current setup, Cancel aborts.
            if (sendChanges)
            {
                string caption = UI.DataSourceViewSendSetupBeforeMeasureTitle;
                string text = UI.DataSourceViewSendSetupBeforeMeasureContentText;
                var style = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
                var result = MessageBoxHelper.ShowMessageBox(text, caption,
                                                             MessageBoxButton.YesNoCancel, MessageBoxImage.Warning,
                                                             style, MessageBoxResult.None);
                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
                if (result == MessageBoxResult.Yes)
                {
                    // The setup write is issued before the start command, so the device receives
                    // the write request first.
                    m_Connection.DeviceControl.WriteSetupCommand.Execute(null);
                }
            }

            // Feedback is reset just before the start call so that the start result is what the
            // user sees.
            m_UserFeedback.Reset(DeviceOperation.StartMeasure);
            m_Connection.Model.ActiveDevice.StartMeasure(StartMeasureCompletedCallback);
        }

        /// <summary>
        /// This is the handler for the appropriate command.
        /// </summary>
        private void OnStopMeasure()
        {
            m_UserFeedback.Reset(DeviceOperation.StopMeasure);
            m_Connection.Model.ActiveDevice.StopMeasure(CommandCompletedCallback);
        }

        /// <summary>
        /// Gets the measure info of the device.
        /// </summary>
        /// <value>
        /// The measure info.
        /// </value>
        private IMeasureInfos MeasureInfo
        {
            get
            {
                // Returns null when no device is active; callers must check for null before
                // reading ChannelInfo.
                if (!m_Connection.Model.HasActiveDevice)
                {
                    return null;
                }
                return m_Connection.Model.ActiveDevice.MeasureInfos;
            }
        }

        /// <summary>
        /// Sets the fast food.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="onOff">The argument switching fastfood on or off.</param>
        private void SetFastFood(EFluxusArgument channel, EFluxusArgument onOff)
        {
            var values = new CommandParameters(channel, onOff);
            m_UserFeedback.Reset(DeviceOperation.SetFastFood);
            Action<DeviceResult> setFastFoodCallback = CommandCompletedCallback;
            m_Connection.Model.ActiveDevice.SendCommand(DeviceCommand.ChangeFastFood, values, setFastFoodCallback);
        }

        private void SignalMeasureInfosChanged()
        {
            if (MeasureInfosChanged == null)
            {
                return;
            }
            MeasureInfosChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Initialize available fast food channels
        /// </summary>
        private void InitializeFastFoodChannels()
        {
            // The list is cleared first, so an unsupported or missing device leaves it empty and
            // IsChangeFastFoodEnabled false.
            m_FastFoodChannels.Clear();
            if (MeasureInfo == null || MeasureInfo.ChannelInfo == null || !IsFastFoodSupported)
            {
                return;
            }

            // The off entry always comes first, which is why IsChangeFastFoodEnabled requires more
            // than one entry.
            m_FastFoodChannels.Add(new FastFoodChannel( UI.CommonOff, FastFoodOff));

            foreach (IMeasureChannelInfo channelInfo in MeasureInfo.ChannelInfo)
            {
                string channelId = channelInfo.ChannelID.ToUpper();
                // Only channels A to D are offered, because only those map to a fastfood channel
                // argument.
                if (channelId == "A" || channelId == "B" || channelId == "C" || channelId == "D")
                {
                    string name = string.Format("{0} {1}", UI.CommonChannel, channelId);
                    m_FastFoodChannels.Add(new FastFoodChannel(name, channelId));
                }
            }

            if (!MeasureInfo.ChannelInfo.Any(ch => ch.IsFastFoodActivated ))
            {
                // The backing field is set directly so rebuilding the list never sends a fastfood
                // command to the device.
                m_SelectedFastFoodChannel = FastFoodChannels.FirstOrDefault(ch => ch.ChannelId == FastFoodOff);
                return;
            }

            var info = MeasureInfo.ChannelInfo.First(ci => ci.IsFastFoodActivated);
            // If the active channel is not among A to D, the selection becomes null.
            m_SelectedFastFoodChannel = FastFoodChannels.FirstOrDefault(ch => ch.ChannelId == info.ChannelID.ToUpper());
        }

        private static EFluxusArgument GetFluxusChannelArgument(string channelId)
        {
            // Empty or whitespace ids map to None, the same as any unknown id.
            if (string.IsNullOrWhiteSpace(channelId))
            {
                return EFluxusArgument.None;
            }

            switch (channelId)
            {
                case "A": return EFluxusArgument.ChannelA;
                case "B": return EFluxusArgument.ChannelB;
                case "C": return EFluxusArgument.ChannelC;
                case "D": return EFluxusArgument.ChannelD;
                default: return EFluxusArgument.None;
            }
        }

        private void OnMeasureInfosChanged()
        {
            OnPropertyChanged(() => IsMeasureRunning);
            OnPropertyChanged(() => IsMeasureStopped);
            OnPropertyChanged(() => IsChangeFastFoodEnabled);
            OnPropertyChanged(() => FastFoodChannels);
            OnPropertyChanged(() => SelectedFastFoodChannel);
            // Command availability depends on the measure mode, so WPF is asked to requery
            // CanExecute of the start and stop commands.
            CommandManager.InvalidateRequerySuggested();

            // set the measure channel info
            if (!IsMeasureSupported || IsMeasureStopped)
            {
                RunningMeasureChannelInfo = string.Empty;
                // This property raises no change notification; readers pick it up through
                // MeasureInfosChanged.
                RunningMeasureChannelsShort = string.Empty;
                SignalMeasureInfosChanged();
                return;
            }

            var info = string.Empty;
            var infoShort = string.Empty;
            IEnumerable<IMeasureChannelInfo> ciList = m_Connection.Model.ActiveDevice.MeasureInfos.ChannelInfo;
            foreach (IMeasureChannelInfo ci in ciList)
            {
                if (ci.IsMeasuring)
                {
                    // The text opens with a bracket before the first measuring channel and uses
                    // spaces between the rest, e.g. channels A and C give "(Ch A Ch C)" and short
                    // form "AC".
                    info += string.IsNullOrEmpty(info) ? "(" : " ";
                    info += string.Format("{0} {1}", UI.CommonChannelShort, ci.ChannelID);
                    infoShort += ci.ChannelID;
                }
            }
            // With no measuring channel the text stays empty rather than becoming "()".
            if (!string.IsNullOrEmpty(info))
            {
                info += ")";
            }

            RunningMeasureChannelInfo = info;
            RunningMeasureChannelsShort = infoShort;

            // possibly changed the availability of the selection channels
            //  the available channels and selected fast food channel are reported by the device as part
            //  of the measure info, whenever receiving it.
            InitializeFastFoodChannels();
            OnPropertyChanged(() => FastFoodChannels);
            OnPropertyChanged(() => SelectedFastFoodChannel);
            OnPropertyChanged(() => IsChangeFastFoodEnabled);

            SignalMeasureInfosChanged();
        }

    }

    /// <summary>
    /// Description of fast food channel
    /// </summary>
    public class FastFoodChannel
    {
        internal FastFoodChannel(string name, string channelId)
        {
            Name = name;
            ChannelId = channelId;
        }

        /// <summary>
        /// Gets localized fast food name
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Gets channel id
        /// </summary>
        public string ChannelId { get; private set; }
    }
}
