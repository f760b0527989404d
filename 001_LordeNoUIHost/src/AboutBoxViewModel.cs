using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;
using LordeNo.UI.Host.Properties;
using LordeNo.UI.Host.ViewModel;
using Xceed.Wpf.Toolkit;
using Localizator = LordeNo.Localization.Localizator;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace LordeNo.UI.Host
{
    /// <summary>
    /// Used as the DataContext for the AboutBox.
    /// Use the raw parameterless ctor only for Design Only.
    /// </summary>
    public class AboutBoxViewModel : ViewModelBase, IProgressListener
    {
        /// <summary>
        /// Names of the public properties read by reflection from AssemblyCopyrightAttribute and
        /// AssemblyCompanyAttribute in CalculatePropertyValue.
        /// </summary>
        private const string PropertyNameCopyright = "Copyright";
        private const string PropertyNameCompany = "Company";

        private readonly IApplicationReportManager m_ApplicationReportManager;
        private string m_FeedbackTitel;
        private string m_FeedbackDescription;
        private Visibility m_ProgressBarErrorVisibility;
        private Visibility m_ProgressBarFeedbackVisibility;
        private double m_ProgressBarErrorValue;
        private double m_ProgressBarFeedbackValue;
        /// <summary>
        /// Set on the UI thread when a send starts and cleared on the pool thread when it ends.
        /// Together with m_FeedbackSending it blocks the three commands and picks which progress
        /// bar the listener callbacks drive.
        /// </summary>
        private bool m_ErrorsSending;
        private bool m_FeedbackSending;
        private string m_UserName;
        private string m_UserCompany;
        private string m_UserMail;
        private static readonly Source s_Log = new Source("UI.Host.AboutBoxViewModel");

        /// <summary>
        /// Ctor used by viewmodel at runtime.
        /// </summary>
        public AboutBoxViewModel(IApplicationReportManager applicationReportManager) : base(string.Empty)
        {
            m_ApplicationReportManager = applicationReportManager;
            // Each command's can-execute lambda reads a private availability property, so the
            // buttons follow the sending flags and the form fields once WPF requeries.
            SendErrorsCommand = new RelayCommand(OnSendErrorsCommandExecuted, () => IsSendErrorsCommandAvailable,
                                                 Logic.ApplicationReportManager);
            SendFeedbackCommand = new RelayCommand(OnSendFeedbackCommandExecuted, () => IsSendFeedbackCommandAvailable,
                                                   Logic.ApplicationReportManager);
            ClearFeedbackCommand = new RelayCommand(OnClearFeedbackCommandExecuted, () => IsClearFeedbackCommandAvailable,
                                                    Logic.ApplicationReportManager);
            // Runs last so the commands exist before the feedback and user properties raise change
            // notifications.
            Initialize();
        }

        /// <summary>
        /// Ctor used by WPF Designer only.
        /// </summary>
        [Obsolete("For WPF Designer Use only")]
        public AboutBoxViewModel() : base(string.Empty)
        {
            // Three placeholder entries give the designer something to render; Initialize is not
            // called, so the report manager and the commands stay unset in this instance.
            ServiceTools = new List<ServiceToolViewModel>(new[] {
                                                                            new ServiceToolViewModel(),
                                                                            new ServiceToolViewModel(),
                                                                            new ServiceToolViewModel()
                                                                        });
        }

        #region Properties

        public IList<ServiceToolViewModel> ServiceTools { get; private set; }

        public bool HasServiceTools
        {
            get
            {
                // Service tools are hidden in the Reader edition.
                return !CommonData.IsReader;
            }
        }

        public bool ServiceToolsEnabled
        {
            get
            {
                // Both the expert and the advanced setting must be on; either one off disables the
                // tools.
                return CurrentConfig.GlobalConfig.EnableExpertSettings && CurrentConfig.GlobalConfig.EnableAdvancedFeatures;
            }
        }

        #endregion Properties

        #region 

        public void OnProgressStarted()
        {
            // The command availability checks require both flags to be false before a send starts,
            // so normally only one is set; errors take precedence if both were.
            if (m_ErrorsSending)
            {
                ProgressBarErrorVisibility = Visibility.Visible;
                ProgressBarErrorValue = 0;
            }
            else if (m_FeedbackSending)
            {
                ProgressBarFeedbackVisibility = Visibility.Visible;
                ProgressBarFeedbackValue = 0;
            }
        }

        public void OnProgress(int percentage)
        {
            if (m_ErrorsSending)
            {
                // The percentage is stored as is, with no clamping, as the bar's value.
                ProgressBarErrorValue = percentage;
            }
            else if (m_FeedbackSending)
            {
                ProgressBarFeedbackValue = percentage;
            }
        }

        public void OnProgressFinished(bool success)
        {
            // A successful send shows no icon and a failed one shows the error icon; only the
            // localized text and the caption differ otherwise.
            var success_msgIcon = success ? MessageBoxImage.None : MessageBoxImage.Error;
            if (m_ErrorsSending)
            {
                // The bar is first pushed to 100 and then hidden, so it never stays half-filled
                // after the callback.
                ProgressBarErrorValue = 100;
                ProgressBarErrorVisibility = Visibility.Hidden;
                var messageBoxText = success ? Localization.UI.UI.AboutBoxSendErrorMessageBoxSuccessText : Localization.UI.UI.AboutBoxSendErrorMessageBoxErrorText;
                ShowSendingSuccess(messageBoxText, Localization.UI.UI.AboutBoxSendErrorMessageBoxCaption, success_msgIcon);
            }
            else if (m_FeedbackSending)
            {
                ProgressBarFeedbackValue = 100;
                ProgressBarFeedbackVisibility = Visibility.Hidden;
                var messageBoxText = success ? Localization.UI.UI.AboutBoxSendFeedbackMessageBoxSuccessText : Localization.UI.UI.AboutBoxSendFeedbackMessageBoxErrorText;
                ShowSendingSuccess(messageBoxText, Localization.UI.UI.AboutBoxSendFeedbackMessageBoxCaption, success_msgIcon);
            }
        }

        #endregion

        #region Commands

        public ICommand SendErrorsCommand { get; private set; }
        public ICommand SendFeedbackCommand { get; private set; }
        public ICommand ClearFeedbackCommand { get; private set; }

        #endregion Commands

        #region Methods

        public void Reinitialize()
        {
            Initialize();
        }

        #endregion Methods

        #region View only properties -> Within a Designer instance calling these methods crashes other projects

        public string ProductTitle
        {
            get
            {
                // Standard and Reader use localized titles, OEM uses a fixed name, and any other
                // edition throws.
                switch (CommonData.Edition)
                {
                    case LordeNoEdition.Standard:
                        return Localization.UI.UI.CommonLordeNo;
                    case LordeNoEdition.Reader:
                        return Localization.UI.UI.CommonLordeNoReader;
                    case LordeNoEdition.OEM:
                        return "DataViewer";
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public string Version
        {
            get
            {
                var version = Assembly.GetExecutingAssembly().GetName().Version;
               
                return version == null ? string.Empty : string.Format("{0}.{1:00}.{2:0}", version.Major, version.Minor, version.Build);
            }
        }

        /// <summary>
        /// version.Minor is odd -> Development -> Release Notes for internal development are shown.
        /// version.Minor is even -> Release Public -> Public Release Notes are shown.
        /// </summary>
        public string VersionInfo
        {
            get
            {
                var version = Assembly.GetExecutingAssembly().GetName().Version;

                // Even Minor, such as 4, selects the public change log; odd Minor, such as 5, or a
                // missing version selects the internal one. Both pass through the Localizator
                // replacements.
                return version != null && version.Minor % 2 == 0 ? ApplyLocalizatorTextReplacements(Resources.LordeNoChanges) :
                    ApplyLocalizatorTextReplacements(Resources.LordeNoChangesInternal);
            }
        }

        private string ApplyLocalizatorTextReplacements(string str) 
        {
            // Replacements run in list order, each on the result of the previous one, so a later
            // pair can also match text that an earlier pair inserted.
            return Localizator.Replacements.Aggregate(str, (current, replacements) => current.Replace(replacements.Item1, replacements.Item2));
        }

        public string Licenses
        {
            get
            {
                // Each third-party license gets a dashed separator, a tab-indented heading, a
                // blank line, the license resource and a trailing blank line.
                var sb = new StringBuilder();

                sb.AppendLine("-------------------------------------------------------------------------------");
                sb.AppendLine("\t\t\tNPOI");
                sb.AppendLine();
                sb.AppendLine(Resources.NPOI_License);

                sb.AppendLine();
                sb.AppendLine("-------------------------------------------------------------------------------");
                sb.AppendLine("\t\t\tNModbus");
                sb.AppendLine();
                sb.AppendLine(Resources.NModbus_License);

                sb.AppendLine();
                sb.AppendLine("-------------------------------------------------------------------------------");
                sb.AppendLine("\t\t\tXceed WPF Toolkit");
                sb.AppendLine();
                sb.AppendLine(Resources.Xceed_Wpf_Toolkit_License);

                sb.AppendLine();
                sb.AppendLine("-------------------------------------------------------------------------------");
                sb.AppendLine("\t\t\tThe Language Icon");
                sb.AppendLine();
                sb.AppendLine(Resources.The_Language_Icon);

                sb.AppendLine();
                sb.AppendLine("-------------------------------------------------------------------------------");
                sb.AppendLine("\t\t\tSharefile SDK");
                sb.AppendLine();
                sb.AppendLine(Resources.ShareFileDotNetSDK_License);

                sb.AppendLine();
                sb.AppendLine("-------------------------------------------------------------------------------");
                sb.AppendLine("\t\t\t32Feet");
                sb.AppendLine();
                sb.AppendLine(Resources._32Feet_License);

                sb.AppendLine();

                return sb.ToString();
            }
        }

        public string Product
        {
            get { return ProductTitle; }
        }

        public string Copyright
        {
            get { return CalculatePropertyValue<AssemblyCopyrightAttribute>(PropertyNameCopyright); }
        }

        public string Company
        {
            get { return CalculatePropertyValue<AssemblyCompanyAttribute>(PropertyNameCompany); }
        }

        public string LinkToWebsite 
        {
            get
            {
                return Localizator.GetText(ECategory.UI, "AboutBoxMoreInformationLink");
            }
        }

        private bool IsSendErrorsCommandAvailable
        {
            get
            {
                // Sending errors also needs at least one valid stored report; the value is read
                // from the manager each time WPF requeries.
                return !m_ErrorsSending && !m_FeedbackSending && m_ApplicationReportManager.AreValidApplicationReportsAvailable;
            }
        }

        private bool IsSendFeedbackCommandAvailable
        {
            get
            {
                // Feedback can only be sent when both title and description contain non-whitespace
                // text.
                return !m_FeedbackSending && !m_ErrorsSending && !string.IsNullOrWhiteSpace(FeedbackTitel) && !string.IsNullOrWhiteSpace(FeedbackDescription);
            }
        }

        private bool IsClearFeedbackCommandAvailable
        {
            get
            {
                // Any non-blank field enables Clear. A user name built from two empty config names
                // is " ", which counts as blank here.
                return !m_FeedbackSending && !m_ErrorsSending && (!string.IsNullOrWhiteSpace(FeedbackTitel) || !string.IsNullOrWhiteSpace(FeedbackDescription) ||
                                                                  !string.IsNullOrWhiteSpace(UserName) || !string.IsNullOrWhiteSpace(UserMail) || !string.IsNullOrWhiteSpace(UserCompany));
            }
        }

        public string FeedbackTitel
        {
            get { return m_FeedbackTitel; }
            set
            {
                // Titles are limited to 30 characters, and a longer value is rejected before the
                // field changes.
                if (value.Length > 30)
                    throw new DataException("Max Length is 30");

                // Blank titles skip the character check, so resetting to string.Empty in
                // Initialize and Clear always passes.
                if (!string.IsNullOrWhiteSpace(value) && !IsValidString(value))
                {
                    throw new DataException("Invalid character found");
                }
                m_FeedbackTitel = value;
                OnPropertyChanged(() => FeedbackTitel);
            }
        }

        public string FeedbackDescription
        {
            get { return m_FeedbackDescription; }
            set
            {
                m_FeedbackDescription = value;
                OnPropertyChanged(() => FeedbackDescription);
            }
        }

        public bool IsFeedbackDiagnosticsQuestionVisible
        {
            get
            {
                return m_ApplicationReportManager.AreValidApplicationReportsAvailable;
            }
        }

        public Visibility ProgressBarErrorVisibility
        {
            get { return m_ProgressBarErrorVisibility; }
            private set
            {
                // Change notification is raised only when the value actually changes.
                if (m_ProgressBarErrorVisibility == value)
                {
                    return;
                }
                m_ProgressBarErrorVisibility = value;
                OnPropertyChanged(() => ProgressBarErrorVisibility);
            }
        }

        public double ProgressBarErrorValue
        {
            get { return m_ProgressBarErrorValue; }
            set
            {
                // double.CompareTo is used for the equality test; unlike ==, it treats NaN as
                // equal to NaN.
                if (m_ProgressBarErrorValue.CompareTo(value) == 0)
                {
                    return;
                }
                m_ProgressBarErrorValue = value;
                OnPropertyChanged(() => ProgressBarErrorValue);
            }
        }

        public Visibility ProgressBarFeedbackVisibility
        {
            get { return m_ProgressBarFeedbackVisibility; }
            private set
            {
                if (m_ProgressBarFeedbackVisibility == value)
                {
                    return;
                }
                m_ProgressBarFeedbackVisibility = value;
                OnPropertyChanged(() => ProgressBarFeedbackVisibility);
            }
        }

        public double ProgressBarFeedbackValue
        {
            get { return m_ProgressBarFeedbackValue; }
            set
            {
                if (m_ProgressBarFeedbackValue.CompareTo(value) == 0)
                {
                    return;
                }
                m_ProgressBarFeedbackValue = value;
                OnPropertyChanged(() => ProgressBarFeedbackValue);
            }
        }

        public string UserName
        {
            get { return m_UserName; }
            set
            {
                m_UserName = value;
                OnPropertyChanged(() => UserName);
            }
        }

        public string UserCompany
        {
            get { return m_UserCompany; }
            set
            {
                m_UserCompany = value;
                OnPropertyChanged(() => UserCompany);
            }
        }

        public string UserMail
        {
            get { return m_UserMail; }
            set
            {
                m_UserMail = value;
                OnPropertyChanged(() => UserMail);
            }
        }

        #endregion View only properties

        private void InitializeServiceTools()
        {
            // The list is rebuilt on every Initialize, so Reinitialize replaces the previous
            // ServiceTools instance.
            ServiceTools = new List<ServiceToolViewModel>(ServiceToolViewModel.CreateDefaultViewModels());
        }

        private void Initialize()
        {
            // Resetting the flags first makes all three commands reflect the fresh field values.
            m_ErrorsSending = false;
            m_FeedbackSending = false;
            ProgressBarErrorVisibility = Visibility.Hidden;
            ProgressBarFeedbackVisibility = Visibility.Hidden;
            ProgressBarErrorValue = 0;
            ProgressBarFeedbackValue = 0;
            // These go through the validating setters and notify the view like user edits do.
            FeedbackTitel = string.Empty;
            FeedbackDescription = string.Empty;
            InitializeUserData();
            InitializeServiceTools();
        }

        private void InitializeUserData()
        {
            var firstName = Logic.ConfigManager.CurrentConfiguration.GlobalConfig.UpdateConfig.FirstName;
            var lastName = Logic.ConfigManager.CurrentConfiguration.GlobalConfig.UpdateConfig.LastName;
            // The name is joined as "first last", the same format the feedback send compares
            // against to detect edits.
            UserName = string.Format("{0} {1}", firstName, lastName);
            UserMail = Logic.ConfigManager.CurrentConfiguration.GlobalConfig.UpdateConfig.EMail;
            UserCompany = Logic.ConfigManager.CurrentConfiguration.GlobalConfig.UpdateConfig.Company;
        }

        private void OnSendErrorsCommandExecuted()
        {
            m_ErrorsSending = true;
            // The send blocks, so it runs off the UI thread and reports back through this object's
            // listener methods.
            ThreadPool.QueueUserWorkItem(x =>
                                             {
                                                 m_ApplicationReportManager.SendAndDeleteApplicationReportsIfFound(this);
                                                 // The flag is cleared before the requery is posted,
                                                 // so the re-evaluated can-execute sees the send as
                                                 // finished.
                                                 m_ErrorsSending = false;
                                                 Application.Current.Dispatcher.BeginInvoke((Action)CommandManager.InvalidateRequerySuggested);
                                                 // Sending may delete the stored reports, so the
                                                 // diagnostics question's visibility is re-read.
                                                 OnPropertyChanged(() => IsFeedbackDiagnosticsQuestionVisible);
                                             });
        }

        private void OnSendFeedbackCommandExecuted()
        {
            m_FeedbackSending = true;
            // Use a independent thread because we will wait for the progress finished event.
            ThreadPool.QueueUserWorkItem(x =>
                                             {
                                                 // Registering this object first makes the sender's
                                                 // progress callbacks drive the feedback progress
                                                 // bar.
                                                 m_ApplicationReportManager.ShareFileSender.SetProgressListener(this);
                                                 IApplicationReport feedbackReport = m_ApplicationReportManager.CreateFeedbackReport(m_FeedbackTitel,  m_FeedbackDescription);
                                                 var updateConfig = Logic.ConfigManager.CurrentConfiguration.GlobalConfig.UpdateConfig;
                                                 var currentName = string.Format("{0} {1}", updateConfig.FirstName, updateConfig.LastName);
                                                 // A separate report user is attached only when any
                                                 // contact field differs from configuration. For
                                                 // example, config "Ann Lee" with UserName edited to
                                                 // "A. Lee" attaches a new user; unchanged fields
                                                 // keep the report's own user.
                                                 if (feedbackReport != null && (m_UserName != currentName || m_UserMail != updateConfig.EMail || m_UserCompany != updateConfig.Company))
                                                 {
                                                     var user = m_ApplicationReportManager.CreateNewApplicationReportUser(m_UserName, m_UserMail, m_UserCompany);
                                                     feedbackReport.User = user;
                                                 }
                                                 
                                                 if (feedbackReport != null)
                                                 {
                                                     // Progress and the result message box come through
                                                     // the listener callbacks during this call.
                                                     m_ApplicationReportManager.ShareFileSender.HandleReport(feedbackReport);
                                                 }
                                                 else
                                                 {
                                                     // The message box is shown on the dispatcher.
                                                     // Application.Current may already be null during
                                                     // shutdown. The message box then has no owner.
                                                     s_Log.LogError(Localization.UI.UI.AboutBoxCreateApplicationReportFailedErrorMessage);
                                                     Invoke(new Action(() =>
                                                                {
                                                                    // The message box is owned by the main window while
                                                                    // the application object still exists.
                                                                    var window = Application.Current != null ? Application.Current.MainWindow : null;
                                                                    MessageBox.Show(window, Localization.UI.UI.AboutBoxCreateApplicationReportFailedErrorMessage, Localization.UI.UI.AboutBoxCreateApplicationReportFailedErrorCaption);
                                                                }), DispatcherPriority.Normal, null);
                                                 }
                                                 // After a successful hand-off or a failed report
                                                 // creation, the flag is cleared and the commands are
                                                 // requeried.
                                                 m_FeedbackSending = false;
                                                 Application.Current.Dispatcher.BeginInvoke((Action)CommandManager.InvalidateRequerySuggested);
                                             });
        }

        private void OnClearFeedbackCommandExecuted()
        {
            // After clearing, the user fields no longer match configuration, so a following send
            // attaches a user built from whatever is typed next.
            FeedbackTitel = string.Empty;
            FeedbackDescription = string.Empty;
            UserName = string.Empty;
            UserMail = string.Empty;
            UserCompany = string.Empty;
        }

        private string CalculatePropertyValue<T>(string propertyName)
        {
            var propertyValue = string.Empty;

            // Only attributes declared on the executing assembly are read, and only the first one
            // of type T is used.
            var attrList = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(T), false);
            if (attrList.Length > 0)
            {
                var a = (T)attrList[0];

                // Look for the property on the attribute Type that is passed in as T.
                var prop = a.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
                if (prop != null)
                {
                    // If there is no attribute or no such property, the result stays empty; a
                    // property value that is not a string yields null.
                    propertyValue = prop.GetValue(attrList[0], null) as string;
                }
            }
            return propertyValue;
        }

        private void ShowSendingSuccess(string messageBoxText, string messageBoxCaption, MessageBoxImage icon)
        {
            // The call goes through Invoke with DispatcherPriority.Normal because the listener
            // callbacks that call this method arrive from the sending thread.
            Invoke(new Action(() =>
                       {
                           var window = Application.Current != null ? Application.Current.MainWindow : null;
                           MessageBox.Show(window, messageBoxText, messageBoxCaption, MessageBoxButton.OK, icon, MessageBoxStyle.CommonMessageBoxStyle);
                       }), DispatcherPriority.Normal, null);
        }

        private static bool IsValidString(string text)
        {
            // All characters that are invalid in file names are put in one string and checked one
            // at a time.
            var invalidCharacters = new string(Path.GetInvalidFileNameChars());
            // The check returns true only if the text contains none of them; for example, "a/b"
            // contains '/' and is rejected.
            return !invalidCharacters.Where((t, index) => text.Contains(invalidCharacters.Substring(index, 1))).Any();
        }
    }
}
