/*
 * Backs the crash-report window. It loads the report's user details into editable fields. On Send
 * it queues work on the thread pool that folds the edits into the report and hands it to the
 * sender, then to the saver if sending returns false. The sender reports back through the
 * IProgressListener methods, which drive the progress bar, show a result message box and record
 * whether the report went out. That record, together with IsSending, decides which commands are
 * enabled and whether Close saves the report before raising ClosingRequest. Copy puts the report
 * text on the clipboard.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    using LordeNo.Localization.UI;

    /// <summary>
    ///  Viewmodel for error window
    /// </summary>
    public class ErrorWindowViewModel : CloseableViewModel, IProgressListener
    {
        #region constructor

        /// <summary>
        ///  Constructor
        /// </summary>
        /// <param name="caption">Window title</param>
        /// <param name="applicationReport">Crash report / bug message</param>
        /// <param name="applicationReportManager">Manager providing the report sender and saver</param>
        public ErrorWindowViewModel(string caption, IApplicationReport applicationReport, IApplicationReportManager applicationReportManager)
        {
            m_ApplicationReport = applicationReport;
            m_ApplicationReportManager = applicationReportManager;
            // Sender and saver are read from the manager once here; every later send or save uses
            // these cached handlers.
            m_Sender = applicationReportManager.ShareFileSender;
            m_Saver = applicationReportManager.FileSaver;
            m_Title = caption;

            // Each command gets a predicate over an availability property. Those properties raise
            // no change events, so the enabled state is re-evaluated only on a requery, such as
            // the one posted at the end of a send.
            CopyCommand = new RelayCommand(OnCopyCommandExecuted, () => IsCopyCommandAvailable, applicationReportManager);
            SendCommand = new RelayCommand(OnSendCommandExecuted, () => IsSendCommandAvailable, applicationReportManager);
            CloseCommand = new RelayCommand(OnCloseCommandExecuted, () => IsCloseCommandAvailable, applicationReportManager);

            SendingFailedImage = MessageBoxImage.Error;
            SendingSucceededImage = MessageBoxImage.None;

            SendingFailedMessageText = UI.ErrorWindowSendCrashDataMessageBoxErrorText;
            SendingSucceededMessageText = UI.ErrorWindowSendCrashDataMessageBoxSuccessText;
            
            // Success and failure boxes share one localized caption; only the text and the icon
            // differ.
            SendingFailedMessageTitle = SendingSucceededMessageTitle = UI.ErrorWindowSendCrashDataMessageBoxCaption;
            // Initialize reads m_ApplicationReport.User, so it must run after the report field has
            // been assigned above.
            Initialize();
        }

        /// <summary>
        ///  Constructor
        /// </summary>
        public ErrorWindowViewModel()
        {
        }

        #endregion

        #region IProgressListener Members

        /// <summary>
        /// Called when a transfer begins: the bar is made visible and restarted from 0.
        /// </summary>
        public void OnProgressStarted()
        {
            ProgressBarVisibility = Visibility.Visible;
            ProgressBarValue = 0;
        }

        /// <summary>
        /// The percentage is stored as given; the setter raises no notification when it equals the
        /// current value.
        /// </summary>
        public void OnProgress(int percentage)
        {
            ProgressBarValue = percentage;
        }

        
        /// <summary>
        /// The bar is completed at 100 and hidden before the result box appears. The box is shown
        /// through Dispatcher.Invoke, so the two flags below change only after the user dismisses
        /// it.
        /// </summary>
        public void OnProgressFinished(bool success)
        {
            ProgressBarValue = 100;
            ProgressBarVisibility = Visibility.Hidden;

            ShowSendingResult(success);

            // After a success, Send stays disabled and Close no longer passes the report to the
            // saver; after a failure both behave as before, so the user can send again.
            m_ReportSent = success;
            IsSending = false;
        }

        #endregion

        #region properties

        /// <summary>
        /// Copies CrashMessage to the clipboard; enabled whenever no send is in progress.
        /// </summary>
        public ICommand CopyCommand { get; private set; }
        /// <summary>
        ///  Command for sending crash report
        /// </summary>
        public ICommand SendCommand { get; private set; }
        /// <summary>
        ///  Command for closing the current window
        /// </summary>
        public ICommand CloseCommand { get; private set; }
        /// <summary>
        ///  Message text for success of sending crash report
        /// </summary>
        public string SendingSucceededMessageText { get; set; }
        /// <summary>
        ///  Message text for fail of sending crash report
        /// </summary>
        public string SendingFailedMessageText { get; set; }
        /// <summary>
        ///  Message title for success of sending crash report
        /// </summary>
        public string SendingSucceededMessageTitle { get; set; }
        /// <summary>
        ///  Message title for fail of sending crash report
        /// </summary>
        public string SendingFailedMessageTitle { get; set; }
        /// <summary>
        ///  For sending a success MessageBox this image is shown
        /// </summary>
        public MessageBoxImage SendingSucceededImage { get; set; }
        /// <summary>
        ///  For sending a failed MessageBox this image is shown
        /// </summary>
        public MessageBoxImage SendingFailedImage { get; set; }

        public bool IsSending
        {
            get { return m_IsSending; }
            private set
            {
                m_IsSending = value;
                // Set to true inside the thread-pool work item, so this change notification is
                // raised off the UI thread.
                OnPropertyChanged(() => IsSending);
            }
        }


        public string Title
        {
            get
            {
                // Design-time tools get a fixed caption, since m_Title is only assigned by the
                // full constructor.
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return "Crash Report";
                }
                return m_Title;
            }
            private set
            {
                m_Title = value;
                OnPropertyChanged(() => Title);
            }
        }

        public string CrashMessage
        {
            // Computed from the report's ToString on every read; the setter discards any assigned
            // value.
            get { return m_ApplicationReport.ToString(); }
            set {}
        }

        public bool IsCopyCommandAvailable
        {
            get { return !IsSending; }
        }

        /// <summary>
        ///  If the SendCommand is currently available or not
        /// </summary>
        public bool IsSendCommandAvailable
        {
            // m_ReportSent is only reset in Initialize, so once a send succeeds Send stays
            // disabled for the life of this view model.
            get { return !IsSending && !m_ReportSent; }
        }
        /// <summary>
        ///  If the CloseCommand is currently available or not
        /// </summary>
        public bool IsCloseCommandAvailable
        {
            get { return !IsSending; }
        }

        /// <summary>
        ///  The visibility of the progressbar
        /// </summary>
        public Visibility ProgressBarVisibility
        {
            get { return m_ProgressBarVisibility; }
            private set
            {
                // An unchanged value returns early, so no PropertyChanged is raised.
                if (m_ProgressBarVisibility == value)
                {
                    return;
                }
                m_ProgressBarVisibility = value;
                OnPropertyChanged(() => ProgressBarVisibility);
            }
        }
        /// <summary>
        ///  Value of the progressbar
        /// </summary>
        public double ProgressBarValue
        {
            get { return m_ProgressBarValue; }
            set
            {
                // CompareTo returns 0 for equal doubles, so setting the current value again raises
                // no notification.
                if (m_ProgressBarValue.CompareTo(value) == 0)
                {
                    return;
                }
                m_ProgressBarValue = value;
                OnPropertyChanged(() => ProgressBarValue);
            }
        }

        /// <summary>
        /// Free text entered by the user; UpdateReport appends it to the report unless it is null,
        /// empty or whitespace.
        /// </summary>
        public string AdditionalInformationDescription
        {
            get { return m_AdditionalInformationDescription; }
            set
            {
                m_AdditionalInformationDescription = value;
                OnPropertyChanged(() => AdditionalInformationDescription);
            }
        }

        /// <summary>
        ///  User name
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set
            {
                m_UserName = value;
                OnPropertyChanged(() => UserName);
            }
        }

        /// <summary>
        ///  User company
        /// </summary>
        public string UserCompany
        {
            get { return m_UserCompany; }
            set
            {
                m_UserCompany = value;
                OnPropertyChanged(() => UserCompany);
            }
        }

        /// <summary>
        ///  User mail address
        /// </summary>
        public string UserMail
        {
            get { return m_UserMail; }
            set
            {
                m_UserMail = value;
                OnPropertyChanged(() => UserMail);
            }
        }

        #endregion

        #region methods

        private void Initialize()
        {
            m_ReportSent = false;
            m_IsSending = false;
            m_ProgressBarVisibility = Visibility.Hidden;
            m_ProgressBarValue = 0;
            m_AdditionalInformationDescription = string.Empty;
            // Backing fields are written directly, so no change notifications fire during
            // construction. The editable user fields start as copies of the report's current user.
            m_UserName = m_ApplicationReport.User.Name;
            m_UserMail = m_ApplicationReport.User.Mail;
            m_UserCompany = m_ApplicationReport.User.Company;
        }

        private void OnCopyCommandExecuted()
        {
            Clipboard.SetText(CrashMessage);
        }

        /// <summary>
        ///  Sends the current crashreport and updates the viewmodel according to the operation result 
        /// </summary>
        private void OnSendCommandExecuted()
        {
            // The whole send runs on a thread-pool thread, because HandleReport returns only once
            // it has a result.
            ThreadPool.QueueUserWorkItem(x =>
            {
                UpdateReport();
                // The listener is registered before HandleReport, so progress callbacks from this
                // send reach this view model.
                m_Sender.SetProgressListener(this);
                IsSending = true;
                // A false result hands the same report to the saver; the saver's return value is
                // ignored.
                bool isSent = m_Sender.HandleReport(m_ApplicationReport);
                if (!isSent)
                {
                    m_Saver.HandleReport(m_ApplicationReport);
                }

                // Force command update
                Application.Current.Dispatcher.BeginInvoke(new Action(CommandManager.InvalidateRequerySuggested), new object[] { });
            });
        }

        /// <summary>
        ///  Closes the window and saves, if necessary, the report
        /// </summary>
        private void OnCloseCommandExecuted()
        {
            // Without a successful send, the current edits are folded into the report and it is
            // saved before closing; after a success the window just closes.
            if (!m_ReportSent)
            {
                UpdateReport();
                m_Saver.HandleReport(m_ApplicationReport);
            }
            OnClosingRequest();
        }

        private void UpdateReport()
        {
            string userName = m_ApplicationReport.User.Name;
            string mail = m_ApplicationReport.User.Mail;
            string company = m_ApplicationReport.User.Company;
            // A new user object is built only when a field differs. For example, editing just the
            // mail creates a user with the current name, the new mail and the current company.
            if (m_UserName != userName || m_UserMail != mail || m_UserCompany != company)
            {
                var user = m_ApplicationReportManager.CreateNewApplicationReportUser(m_UserName, m_UserMail, m_UserCompany);
                m_ApplicationReport.User = user;
            }
            // Whitespace-only descriptions are skipped rather than appended.
            if (!string.IsNullOrWhiteSpace(m_AdditionalInformationDescription))
            {
                m_ApplicationReport.Append(m_AdditionalInformationDescription);
            }
        }

        /// <summary>
        ///  Shows the result of sending the crash report 
        /// </summary>
        /// <param name="success">Sending successful</param>
        public void ShowSendingResult(bool success)
        {
            string message = success ? SendingSucceededMessageText : SendingFailedMessageText;
            string title = success ? SendingSucceededMessageTitle : SendingFailedMessageTitle;
            MessageBoxImage image = success ? SendingSucceededImage : SendingFailedImage;
            // Starts with the calling thread's dispatcher and switches to the application
            // dispatcher when an Application exists, so a call from a worker thread still shows
            // the box on the UI thread.
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            if (Application.Current != null)
            {
                dispatcher = Application.Current.Dispatcher;
            }
            if (dispatcher != null)
            {
                Action action = () => MessageBoxHelper.ShowMessageBox(message, title, MessageBoxButton.OK,
                    image, MessageBoxStyle.CommonMessageBoxStyle);
                // Invoke is synchronous: the caller, such as OnProgressFinished, waits until the
                // box is closed.
                dispatcher.Invoke(action);
            }
        }
        #endregion

        #region fields
        #region private
        private readonly IApplicationReportManager m_ApplicationReportManager;
        private readonly IApplicationReport m_ApplicationReport;
        private readonly IApplicationReportHandler m_Sender;
        private readonly IApplicationReportHandler m_Saver;

        private Visibility m_ProgressBarVisibility;
        private double m_ProgressBarValue;
        private bool m_IsSending;
        /// <summary>
        /// Written by OnProgressFinished and reset in Initialize; read by IsSendCommandAvailable
        /// and OnCloseCommandExecuted.
        /// </summary>
        private bool m_ReportSent;

        private string m_Title;
        private string m_AdditionalInformationDescription;

        private string m_UserName;
        private string m_UserCompany;
        private string m_UserMail;
        #endregion
        #endregion
    }
}
