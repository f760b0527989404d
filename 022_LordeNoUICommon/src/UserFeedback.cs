using LordeNo.Contracts.DataProvider;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// The device operation the user started last (UserFeedback.Operation).
    /// </summary>
    public enum DeviceOperation
    {
        NoOperation,
        ConnectDevice,
        ResetDevice,
        GetDeviceTime,
        SetDeviceTime,
        ReadSetup,
        WriteSetup,
        ReadSnaps,
        MakeSnaps,
        DeleteSnaps,
        ResetTotalizer,
        StartTotalizer,
        StopTotalizer,
        ReadLogger,
        DeleteSeries,
        StartMonitoring,
        StopMonitoring,
        StartMeasure,
        StopMeasure,
        SetFastFood,
    }

    /// <summary>
    /// What the data source screen tells the user about the running or last device operation: the
    /// operation, its progress and a message.
    /// </summary>
    public class UserFeedback : ViewModelBase
    {
        private DeviceOperation m_Operation;
        private int m_ProgressInPercent;

        public UserFeedback()
            : base(string.Empty)
        {
            Message = new MessageViewModel();
        }

        public MessageViewModel Message { get; private set; }

        public DeviceOperation Operation
        {
            get { return m_Operation; }
            private set
            {
                if (value == m_Operation)
                    return;
                m_Operation = value;
                OnPropertyChanged(() => Operation);
            }
        }

        public int ProgressInPercent
        {
            get { return m_ProgressInPercent; }
            set
            {
                if (value == m_ProgressInPercent)
                    return;
                m_ProgressInPercent = value;
                OnPropertyChanged(() => ProgressInPercent);
            }
        }

        /// <summary>
        /// Set when the user stopped monitoring, so the end of monitoring is not reported as a failure.
        /// </summary>
        public bool MonitorStopInitiatedByUser { get; set; }

        /// <summary>
        /// Starts a new operation: no message, no progress.
        /// </summary>
        public void Reset(DeviceOperation operation)
        {
            Operation = operation;
            ProgressInPercent = 0;
            MonitorStopInitiatedByUser = false;
            SetMessage(MessageViewModel.MessageTypes.OK, string.Empty);
        }

        public void SetMessage(MessageViewModel.MessageTypes messageType, string message)
        {
            Message.MessageType = messageType;
            Message.Message = message;
        }

        public void SetSuccessMessage(string message)
        {
            SetMessage(MessageViewModel.MessageTypes.OK, message);
        }

        public void SetWarningMessage(string message)
        {
            SetMessage(MessageViewModel.MessageTypes.Warning, message);
        }

        public void SetErrorMessage(string message)
        {
            SetMessage(MessageViewModel.MessageTypes.Error, message);
        }

        /// <summary>
        /// A successful result ends the operation without a message; any other result shows the
        /// given error text, or the result itself when none is given.
        /// </summary>
        public void SetResultMessage(DeviceResult result, string errorMessage)
        {
            if (result == DeviceResult.Success)
            {
                ProgressInPercent = 100;
                SetMessage(MessageViewModel.MessageTypes.OK, string.Empty);
                return;
            }

            SetErrorMessage(errorMessage ?? result.ToString());
        }
    }
}
