/*
 * Base for view models. It holds a display name and a visibility flag that raise change notices
 * only on real changes. It also stores the dispatcher of the thread that constructed the instance.
 * One CommonDataViewModel, created by the static constructor, is shared by every derived view
 * model. Through it they reach the logic, the configuration, the active connection and the dialog,
 * window-title, snap and overview services. Invoke and BeginInvoke marshal work onto the stored
 * dispatcher, and a failure is logged and thrown again as a DataException.
 */
using System;
using System.Data;
using System.Linq.Expressions;
using System.Windows.Threading;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using GardeVik.Tools.TraceLog;

namespace LordeNo.UI.Common
{
    public abstract class ViewModelBase : NotifyBase
    {
        /// <summary>
        /// This is Dispatcher.CurrentDispatcher of the constructing thread, so instances built off
        /// the UI thread marshal to that other thread's dispatcher.
        /// </summary>
        private readonly Dispatcher m_DispatcherObject;

        private string m_DisplayName;
        protected bool m_IsVisible;

        protected static readonly Source s_BaseLog = new Source("UI.Common.ViewModelBase");
        /// <summary>
        /// Shared by all subclasses; changing it through one view model is seen by every other one.
        /// </summary>
        private static readonly CommonDataViewModel s_CommonDataModel;

        /// <summary>
        /// Runs once, before the first use of ViewModelBase or of any derived type.
        /// </summary>
        static ViewModelBase()
        {
            s_CommonDataModel = new CommonDataViewModel();
        }

        protected ViewModelBase(string displayName = "")
        {
            m_DisplayName = displayName;
            m_DispatcherObject = Dispatcher.CurrentDispatcher;
            // New view models start visible.
            m_IsVisible = true;
        }

        #region Public virtual members

        public virtual string DisplayName
        {
            get
            { 
                return m_DisplayName; 
            }
            private set
            { 
                // Equal values are ignored, so bindings get no change notice when nothing changed.
                if (value == m_DisplayName)
                {
                    return;
                }
                m_DisplayName = value;
                OnPropertyChanged(() => DisplayName);
            }
        }

        public bool IsVisible
        {
            get { return m_IsVisible; }
            set
            {
                if (value == m_IsVisible)
                {
                    return;
                }
                m_IsVisible = value;
                OnPropertyChanged(() => IsVisible);
            }
        }

        #endregion

        #region Public static members

        public static CommonDataViewModel CommonData
        {
            get { return s_CommonDataModel; }
        }

        public static ILogic Logic
        {
            get { return s_CommonDataModel.Logic; }
        }

        public static IConfigurationManager ConfigManager
        {
            // Dereferences Logic and then ConfigManager, so a null at either step throws
            // NullReferenceException; the same holds for CurrentConfig.
            get { return s_CommonDataModel.Logic.ConfigManager; }
        }

        public static IConfiguration CurrentConfig
        {
            get { return s_CommonDataModel.Logic.ConfigManager.CurrentConfiguration; }
        }

        /// <summary>
        /// Static: this reports the one shared connection, not a per-instance one.
        /// </summary>
        public static bool HasActiveConnection
        {
            get { return s_CommonDataModel.ActiveConnection != null; }
        }

        public static ConnectionViewModel ActiveConnection
        {
            get { return s_CommonDataModel.ActiveConnection; }
        }

        #endregion

        #region Protected static members

        /// <summary>
        /// All these helpers forward to the shared model, so the same dialog and window services
        /// serve every view model.
        /// </summary>
        protected static void OpenDialog(DialogViewModelBase dialogModel)
        {
            s_CommonDataModel.OpenDialog(dialogModel);
        }

        protected static void SetWindowTitle(string title)
        {
            s_CommonDataModel.UpdateWindowTitle(title);
        }

        protected static void ShowSnap(SignalSnapLinkViewModel snapLink)
        {
            s_CommonDataModel.ShowSnap(snapLink);
        }

        protected static void UpdateOverview()
        {
            s_CommonDataModel.UpdateOverview();
        }

        #endregion

        #region Protected members

        /// <summary>
        /// Only a failure while queuing is caught here; an exception thrown inside the queued
        /// delegate shows up later on the dispatcher thread.
        /// </summary>
        protected void BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args)
        {
            try
            {
                m_DispatcherObject.BeginInvoke(method, priority, args);
            }
            catch (Exception ex)
            {
                string exceptionMsg = string.Format("BeginInvoke - failed with exception: {0}", ex);
                s_BaseLog.LogError(exceptionMsg);
                throw new DataException(exceptionMsg);
            }
        }

        /// <summary>
        /// Dispatcher.Invoke waits for the delegate and passes on its exceptions. Those are logged
        /// and thrown again as a DataException whose message holds the full exception text; the
        /// original is not attached as an inner exception.
        /// </summary>
        protected void Invoke(Delegate method, DispatcherPriority priority, params object[] args)
        {
            try
            {
                m_DispatcherObject.Invoke(method, priority, args);
            }
            catch (Exception ex)
            {
                string exceptionMsg = string.Format("Invoke - failed with exception: {0}", ex);
                s_BaseLog.LogError(exceptionMsg);
                throw new DataException(exceptionMsg);
            }
        }

        /// <summary>
        /// Queues the action on the dispatcher of the constructing thread.
        /// </summary>
        protected void BeginInvoke(Action method, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            // The cast picks the Delegate overload. Without it, this call would bind to itself and
            // recurse forever. An empty args array is passed.
            BeginInvoke((Delegate)method, priority);
        }

        /// <summary>
        /// Runs the action on the dispatcher of the constructing thread and waits for it.
        /// </summary>
        protected void Invoke(Action method, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            Invoke((Delegate)method, priority);
        }

        #endregion

        /// <summary>
        /// create a string representation of this object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Falls back to the base implementation when the display name is null or empty, as it
            // is for dialogs.
            if (!string.IsNullOrEmpty(m_DisplayName))
            {
                return m_DisplayName;
            }
            return base.ToString();
        }
    }
}
