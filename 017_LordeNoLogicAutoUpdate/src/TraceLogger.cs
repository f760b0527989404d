/*
 * Captures every message written through System.Diagnostics.Trace into three bounded queues: one
 * for messages tagged as errors, one for warnings, and one for the most recent lines of any kind.
 * Capture begins once the constructor registers the listener. Dump joins errors, then warnings,
 * then recent lines into an ApplicationDump, so a tagged message can appear twice. Each queue
 * drops its oldest entries once its capacity is passed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.AutoUpdate
{
    internal class TraceLogger : TraceListener, IApplicationDumper
    {
        /// <summary>
        /// With these limits a dump holds at most 10 + 20 + 50 = 80 lines.
        /// </summary>
        private const int MaximumErrorLogCount = 10;
        private const int MaximumWarningLogCount = 20;
        private const int MaximumRecentLogCount = 50;

        /// <summary>
        /// Each severity name is matched, ignoring case, as a prefix after "TRACELOG:", so
        /// "TraceLog:Error disk full" goes to the error queue.
        /// </summary>
        private readonly GardeVik.Tools.TraceLog.Severity[] m_Errors = { GardeVik.Tools.TraceLog.Severity.Critical, GardeVik.Tools.TraceLog.Severity.Error };
        private readonly GardeVik.Tools.TraceLog.Severity[] m_Warnings = { GardeVik.Tools.TraceLog.Severity.Warning };

        private readonly OverflowingQueue<String> m_ErrorQueue;
        private readonly OverflowingQueue<String> m_WarningQueue;
        private readonly OverflowingQueue<String> m_RecentQueue;

        internal TraceLogger()
        {
            m_ErrorQueue = new OverflowingQueue<String>(MaximumErrorLogCount);
            m_WarningQueue = new OverflowingQueue<String>(MaximumWarningLogCount);
            m_RecentQueue = new OverflowingQueue<String>(MaximumRecentLogCount);

            // Start handling trace data
            Trace.Listeners.Add(this);
        }

        public Boolean HasErrors
        {
            get
            {
                // Queue is not empty when it contains errors.
                return !m_ErrorQueue.IsEmpty;
            }
        }

        public IApplicationDump Dump()
        {
            // Combine all errors and warnings with as many recent log lines as possible.
            var content = m_ErrorQueue.GetContent().Concat(m_WarningQueue.GetContent()).Concat(m_RecentQueue.GetContent()).ToArray();
            return new ApplicationDump(content);
        }

        #region TraceListener Overriders

        /// <summary>
        /// Write and WriteLine are handled the same way, with no distinction for line endings.
        /// </summary>
        public override void Write(String message)
        {
            LogTrace(message);
        }

        public override void WriteLine(String message)
        {
            LogTrace(message);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Shared logging between Write and WriteLine
        /// </summary>
        /// <param name="message">message to log</param>
        private void LogTrace(String message)
        {
            // Check message for severity
            if (m_Errors.Any(severity => message.ToUpper().StartsWith("TRACELOG:" + severity.ToString().ToUpper())))
            {
                m_ErrorQueue.Enqueue(message);
            }
            // This check is separate from the error check, and recent logging below always runs as
            // well.
            if (m_Warnings.Any(severity => message.ToUpper().StartsWith("TRACELOG:" + severity.ToString().ToUpper())))
            {
                m_WarningQueue.Enqueue(message);
            }
            m_RecentQueue.Enqueue(message);
        }
        #endregion
    }

    internal class OverflowingQueue<T>
    {
        /// <summary>
        /// Set once in the constructor; it is the largest count kept after each Enqueue.
        /// </summary>
        private int Capacity { get; set; }

        private readonly object m_LockObject = new object();
        private readonly ConcurrentQueue<T> m_Queue = new ConcurrentQueue<T>();

        internal OverflowingQueue(Int32 capacity)
        {
            Capacity = capacity;
        }

        internal Boolean IsEmpty
        {
            get { return m_Queue.IsEmpty; }
        }

        internal void Enqueue(T obj)
        {
            T result;
            
            // Enforce enqueue/dequeue operations to be atomic.
            lock (m_LockObject)
            {
                m_Queue.Enqueue(obj);
                // Removes the oldest items until the count is back within Capacity. With capacity
                // 10, the 11th enqueue drops the first item.
                while (m_Queue.Count > Capacity && m_Queue.TryDequeue(out result))
                {
                }
            }
        }

        internal IEnumerable<T> GetContent()
        {
            // Taking the same lock as Enqueue keeps a snapshot from catching a queue that has
            // grown but not yet been trimmed.
            lock (m_LockObject)
            {
                // The array is a copy, so callers can enumerate it after the lock is released.
                return m_Queue.ToArray();
            }
        }
    }
}
