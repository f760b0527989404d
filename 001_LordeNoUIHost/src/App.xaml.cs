using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using Xceed.Wpf.Toolkit;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace LordeNo.UI.Host
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public class App : Application
    {
        #region Variables

        private static readonly Source s_Log = new Source("UI.Host");
        private MainWindowViewModel m_MainWindowViewModel;
        private IApplicationReportManager m_ApplicationReportManager;
        private bool m_SuppressErrorMessageNow;
        private int m_Suppressed;
        private SynchronizationContext m_Context;
        private bool _contentLoaded;

        #endregion Variables

        #region CTOR

        public App()
        {
            SciChart.Charting.Visuals.SciChartSurface.SetRuntimeLicenseKey("YOUR_SCICHART_RUNTIME_LICENSE_KEY");
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture;
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            HandleUncaughtException(e.Exception.ToString());
            e.Handled = true;
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var exceptionMessage = e.ExceptionObject != null ? e.ExceptionObject.ToString() : "ExceptionObject is null";
            HandleUncaughtException(exceptionMessage);
        }

        #endregion CTOR

        #region Methods

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            MainWindow mainWindow = null;
            m_Context = SynchronizationContext.Current;

            var args = string.Empty;
            if (e.Args.Length == 0)
            {
                args = " NONE";
            }
            else
            {
                foreach (string arg in e.Args)
                {
                    args = args + " " + arg;
                }
            }
            s_Log.LogInformation("Application_Startup - Command line arguments:" + args);
            try
            {
                m_MainWindowViewModel = new MainWindowViewModel(null);
                m_ApplicationReportManager = m_MainWindowViewModel.ApplicationReportManager;
                m_ApplicationReportManager.ExceptionCaught += ExceptionCaught;
                mainWindow = new MainWindow();
                mainWindow.Bind(m_MainWindowViewModel);
                mainWindow.Closing += m_MainWindowViewModel.MainWindow_Closing;
                mainWindow.Closed += m_MainWindowViewModel.AutoUpdateViewModel.MainWindowClosed;
            }
            catch (Exception ex)
            {
                if (m_ApplicationReportManager != null)
                {
                    CreateCrashReportAndShowError("LordeNo - Error on program start-up", ex);
                }
                else
                {
                    s_Log.LogError("LordeNo - Error on program start-up: " + ex);
                    MessageBox.Show(mainWindow, ex.ToString(), "LordeNo - Error on program start-up.");
                }
                return;
            }
            try
            {
                mainWindow.Show();
            }
            catch (Exception ex)
            {
                var applicationReport = m_ApplicationReportManager.CreateCrashReport(ex);
                ShowErrorWindow("LordeNo - Error on start-up of user interface", applicationReport);
                mainWindow.Close();
            }
            if (e.Args.Length > 0)
            {
                ViewModelBase.CommonData.OpenFiles(e.Args);
            }
            m_MainWindowViewModel.AutoUpdateViewModel.InitializeUpdater();
        }

        private void ExceptionCaught(object sender, ExceptionEventArgs args)
        {
            CreateCrashReportAndShowError(Localization.UI.UI.ErrorWindowTitle, args.Exception);
        }

        private void HandleUncaughtException(string exceptionMessage)
        {
            s_Log.LogCritical("HandleUncaughtException - " + exceptionMessage);
            if (m_SuppressErrorMessageNow)
            {
                m_Suppressed++;
                return;
            }
            m_SuppressErrorMessageNow = true;
            var msg = exceptionMessage;
            var suppressed = m_Suppressed;
            if (suppressed > 0)
            {
                msg = suppressed + " additional errors. Most recent: " + Environment.NewLine + msg;
                m_Suppressed -= suppressed;
            }
            m_Context.Send((object o) =>
            {
                CreateCrashReportAndShowError(msg);
            }, null);
            m_SuppressErrorMessageNow = false;
        }

        private void CreateCrashReportAndShowError(string title, Exception ex)
        {
            var applicationReport = m_ApplicationReportManager.CreateCrashReport(ex);
            ShowErrorWindow(title, applicationReport);
        }

        private void CreateCrashReportAndShowError(string exceptionMessage)
        {
            var applicationReport = m_ApplicationReportManager.CreateCrashReport(exceptionMessage);
            ShowErrorWindow(Localization.UI.UI.ErrorWindowTitle, applicationReport);
        }

        private void ShowErrorWindow(string title, IApplicationReport report)
        {
            var vm = new ErrorWindowViewModel(title, report, m_ApplicationReportManager);
            var window = new ErrorWindow(vm);

            m_MainWindowViewModel.SetErrorHandlingFlag(true);

            window.Closed += (s, a) => Application.Current.Shutdown();

            window.ShowDialog();
        }

        [Conditional("DEBUG")]
        private static void RegisterBindingErrorsDebugOutput()
        {
            PresentationTraceSources.Refresh();
            PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Warning;
        }

        #endregion Methods

        #region BOILERPLATE

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            ((Application)(this)).Startup += new StartupEventHandler(this.Application_Startup);
            System.Uri resourceLocater = new System.Uri("/LordeNo Reader;component/app.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [STAThread()]
        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public static void Main()
        {
            App app = new App();
            app.InitializeComponent();
            app.Run();
        }

        #endregion BOILERPLATE
    }
}
