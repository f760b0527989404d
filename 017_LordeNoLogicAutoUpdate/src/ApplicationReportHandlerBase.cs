/*
 * Template for report handlers. HandleReport wraps the subclass's HandleReportInternal with
 * progress reporting and turns any exception into a false result. The exception text is appended
 * to the report, so later handlers of the same report include it.
 */
using System;
using LordeNo.Contracts.Logic;
using GardeVik.Tools.TraceLog;

#pragma warning disable 1591

namespace LordeNo.Logic.AutoUpdate
{
    public abstract class ApplicationReportHandlerBase : IApplicationReportHandler
    {
        private static readonly Source s_Log = new Source("Logic.AutoUpdate.ApplicationReportHandlerBase");
        private readonly string m_TaskTitle;

        protected ApplicationReportHandlerBase(string taskTitle)
        {
            ProgressListener = new NullProgressListener();
            m_TaskTitle = taskTitle;
        }

        #region IApplicationReportHandler Member

        /// <summary>
        /// Null falls back to the do-nothing listener, so subclasses can call ProgressListener
        /// without checks.
        /// </summary>
        public void SetProgressListener(IProgressListener progressListener)
        {
            this.ProgressListener = progressListener ?? new NullProgressListener();
        }

        /// <summary>
        /// Reports start and 0, runs the subclass step, then reports 100. The success path does not
        /// call OnProgressFinished; a failure calls it with false.
        /// </summary>
        public bool HandleReport(IApplicationReport report)
        {
            try
            {
                ProgressListener.OnProgressStarted();
                ProgressListener.OnProgress(0);

                HandleReportInternal(report);

                ProgressListener.OnProgress(100);
            }
            catch (Exception ex)
            {
                // Records which task failed, followed by the exception text, in the report's
                // description.
                report.Append(string.Format(m_TaskTitle + " - Error:" + Environment.NewLine + Environment.NewLine + "{0}", ex));
                s_Log.LogError(string.Format("ApiFileDownloader.UploadStream failed with message: {0}", ex));
                ProgressListener.OnProgressFinished(false);
                return false;
            }
            return true;
        }
        #endregion

        // ReSharper disable once InconsistentNaming
        protected IProgressListener ProgressListener { get; private set; }

        protected abstract void HandleReportInternal(IApplicationReport report);

        /// <summary>
        /// Private do-nothing listener, separate from the one in ApiFileDownloader.cs, used until a
        /// real listener is set.
        /// </summary>
        private class NullProgressListener : IProgressListener
        {
            // Implementation of the Null pattern
            public void OnProgressStarted()
            {
            }
            public void OnProgress(int percentage)
            {
            }
            public void OnProgressFinished(bool success)
            {
            }
        }
    }
}
