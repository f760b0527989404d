/*
 * Connects the window to the shared AutoUpdater service and turns its results into user dialogs.
 * InitializeUpdater must be called first: it subscribes three handlers, derives a starting state
 * from the update configuration and may start a check. Each handler queues its work through
 * BeginInvoke and records the updater's reported state in m_State. After a finished download the
 * user picks installing now, on close, or cancelling, or is guided through a manual downgrade.
 * MainWindowClosed then launches the saved setup only if the final state is InstallOnClose.
 */
namespace LordeNo.UI.Host
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Contracts.Logic;
    using Localization;
    using Xceed.Wpf.Toolkit;
    using Common;
    using System.Windows;
    using System.Windows.Media;
    using Style = System.Windows.Style;
    using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

    public class AutoUpdateViewModel : ViewModelBase
    {
        /// <summary>
        /// Title of every message box here, and the prefix of the downgrade caption.
        /// </summary>
        private const string Caption = "LordeNo";

        /// <summary>
        /// Path to setup
        /// </summary>
        private string m_PathToSetup;

        /// <summary>
        /// State of AutoUpdater instance.
        /// </summary>
        private EUpdateState m_State;

        public AutoUpdateViewModel()
            : base("")
        {
        }

        /// <summary>
        /// Initializes 
        /// </summary>
        public void InitializeUpdater()
        {
            // Handlers are attached before SetInitialState and CheckForUpdate run, so events
            // raised by ChangeState or by the check can reach them.
            Logic.AutoUpdater.StateChanged += UpdateStateChangedHandler;
            Logic.AutoUpdater.CheckForUpdateCompleted += CheckForUpdateCompletedEventHandler;
            Logic.AutoUpdater.DownloadUpdateCompleted += DownloadUpdateCompletedHandler;
            SetInitialState();
            // When checking is disabled, the state stays as SetInitialState set it.
            if (CurrentConfig.GlobalConfig.UpdateConfig.CheckForUpdate)
            {
                CheckForUpdate();
            }
        }

        /// <summary>
        /// automatically open the setup when the app closing
        /// </summary>
        public void MainWindowClosed(object sender, EventArgs e)
        {
            // All three conditions must hold; if the setup file was deleted after the user chose
            // install on close, nothing starts.
            if (!(string.IsNullOrWhiteSpace(m_PathToSetup))
                && File.Exists(m_PathToSetup)
                && m_State == EUpdateState.InstallOnClose)
            {
                // Disposing the returned Process releases only its handle; the started setup keeps
                // running after the app exits.
                using (Process.Start(m_PathToSetup))
                {
                }
            }
        }
        
        private void SetInitialState()
        {
            var updateData = CurrentConfig.GlobalConfig.UpdateConfig;

            // Starts as Configured and drops to NotConfigured if any of the four contact fields is
            // empty or whitespace, e.g. a Company of only spaces.
            m_State = EUpdateState.Configured;
            if (string.IsNullOrWhiteSpace(updateData.FirstName)
                || string.IsNullOrWhiteSpace(updateData.LastName)
                || string.IsNullOrWhiteSpace(updateData.EMail)
                || string.IsNullOrWhiteSpace(updateData.Company))
            {
                m_State = EUpdateState.NotConfigured;
            }

            // Pushes the derived state to the updater so both sides begin from the same value.
            Logic.AutoUpdater.ChangeState(m_State);
        }

        private void CheckForUpdateCompletedEventHandler(object sender, UpdateStateEventArgs args)
        {
            BeginInvoke(
                () =>
                    {
                        m_State = args.UpdateState;
                    }, DispatcherPriority.Normal);
        }

        private static void CheckForUpdate()
        {
            Logic.AutoUpdater.CheckForUpdate();
        }

        private void UpdateStateChangedHandler(object sender, UpdateStateEventArgs args)
        {
            BeginInvoke(
                () =>
                {
                    m_State = args.UpdateState;

                    /* raise command manager */
                    CommandManager.InvalidateRequerySuggested();
                }, DispatcherPriority.Normal);
        }

        private void DownloadUpdateCompletedHandler(object sender, DownloadUpdateCompletedEventArgs args)
        {
            // Without automatic installation the download is handled as a downgrade; the user is
            // pointed at the folder holding the extracted setup, e.g. the Updates folder for a
            // path ending in Updates\LordeNoSetup.msi.
            if (!args.IsAutomaticInstallationOffered)
            {
                ShowSaveSuccessMessage(Path.GetDirectoryName(args.PathToExtractedSetup));
                return;
            }
            BeginInvoke(
                () =>
                    {
                        m_State = args.UpdateState;
                        string defaultMsg = AutoUpdateStateFormatting.GetStateString(args.UpdateState);
                        // A fresh style relabels the buttons: Yes shows the install-now text, No
                        // the install-on-close text, Cancel the cancel text. It also gives the
                        // dialog white backgrounds.
                        Style style = new Style();
                        string cancelText = Localizator.GetText(ECategory.Common, "AutoUpdateInstallNow");
                        string yesText = Localizator.GetText(ECategory.Common, "AutoUpdateInstallOnClose");
                        string noText = Localizator.GetText(ECategory.Common, "CommonCancel");
                        string okText = Localizator.GetText(ECategory.Common, "CommonOk");
                        style.Setters.Add(new Setter(MessageBox.CancelButtonContentProperty, noText));
                        style.Setters.Add(new Setter(MessageBox.YesButtonContentProperty, cancelText));
                        style.Setters.Add(new Setter(MessageBox.NoButtonContentProperty, yesText));
                        style.Setters.Add(new Setter(MessageBox.OkButtonContentProperty, okText));
                        style.Setters.Add(new Setter(MessageBox.ButtonRegionBackgroundProperty, Brushes.White));
                        style.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, Brushes.White));
                        // Application.Current can be null here, in which case the box is shown
                        // without an owner window.
                        var window = Application.Current != null ? Application.Current.MainWindow : null;
                        if (m_State != EUpdateState.Canceled)
                        {
                            // This informational box appears first in every state except
                            // Canceled. The install question follows it.
                            MessageBox.Show(window, defaultMsg, Caption, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, style);
                        }
                        if (!(args.PathToExtractedSetup.Length != 0 || File.Exists(args.PathToExtractedSetup)))
                        {
                            return;
                        }
                        m_PathToSetup = args.PathToExtractedSetup;

                        // Yes, the install-now button, is the preselected answer.
                        var result = MessageBox.Show(window, defaultMsg, Caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes, style);

                        switch (result)
                        {
                            // The state is set before closing so that MainWindowClosed sees
                            // InstallOnClose and starts the setup.
                            case MessageBoxResult.Yes:
                                m_State = EUpdateState.InstallOnClose;
                                Application.Current.MainWindow.Close();
                                break;
                            case MessageBoxResult.No:
                                m_State = EUpdateState.InstallOnClose;
                                // The app keeps running; the updater is told InstallOnClose so the
                                // setup starts later from MainWindowClosed.
                                Logic.AutoUpdater.ChangeState(m_State);
                                break;
                            default:
                                // Any result other than Yes or No, including Cancel, ends as
                                // Canceled.
                                m_State = EUpdateState.Canceled;
                                Logic.AutoUpdater.ChangeState(m_State);
                                break;
                        }
                    }, DispatcherPriority.Normal);
        }

        private void ShowSaveSuccessMessage(string directoryName)
        {
            BeginInvoke(
                () =>
                    {
                        // The caption becomes "LordeNo - " followed by the localized downgrade
                        // text; directoryName is passed as the first format argument of the
                        // question text.
                        string captiondowngrade = string.Format("{0} - {1}", Caption, LordeNo.Localization.UI.UI.AutoUpdateDowngradeDownloaded);
                        string textdowngrade = string.Format(LordeNo.Localization.UI.UI.AutoUpdateDowngradeDownloadedQuestionText, directoryName);
                        Style yesNoStyle = MessageBoxStyle.CommonMessageBoxStyle;
                        var window = Application.Current != null ? Application.Current.MainWindow : null;
                        var result = MessageBox.Show(window, textdowngrade, captiondowngrade, MessageBoxButton.YesNo, yesNoStyle);
                        if (MessageBoxResult.Yes == result)
                        {
                            // On Yes, Programs and Features opens first so the installed version
                            // can be removed, then Explorer shows the new setup, then the main
                            // window closes.
                            OpenProgramsAndFeatures();
                            OpenExplorer(directoryName);
                            Application.Current.MainWindow.Close();
                        }
                    }, DispatcherPriority.Normal);
        }

        private static void OpenProgramsAndFeatures()
        {
            // appwiz.cpl is the Control Panel applet for Programs and Features.
            using (Process.Start("appwiz.cpl"))
            {
            }
        }

        private static void OpenExplorer(string directory)
        {
            // If the folder is missing, no Explorer window opens.
            if (!Directory.Exists(directory))
            {
                return;
            }
            var msiPath = Path.Combine(directory, "LordeNoSetup.msi");
            // The /select switch opens the folder with the fixed file name LordeNoSetup.msi
            // highlighted, whatever file the download actually produced.
            using (Process.Start("explorer.exe", "/e,/select," + msiPath))
            {
            }
        }
    }
}
