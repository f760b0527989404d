/*
 * Times the span between construction and Dispose with a per-instance stopwatch, suited to a using
 * block. A static count of live instances gives the nesting depth, which Tick and Dispose turn
 * into one " -> " prefix per level.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Contracts.Common
{
    /// <summary>
    /// Determines the performance of whatever happens between ctor and dispose.
    /// </summary>
    public sealed class PerformanceLogger : IDisposable
    {
        #region MemberVariables

        private readonly string m_Description;
        private readonly int m_LogIfSlowerMs;
        private static readonly Source s_Log = new Source("PerformanceLogger");
        private static int s_Instances;

        private long m_MemoryAtStart;
        private readonly Stopwatch m_Watch = new Stopwatch();

        #endregion

        #region Methods

        public PerformanceLogger([CallerMemberName]string description = null, int logIfSlowerMs = 10, bool logMemory = false)
        {
            // Each live logger raises the shared count, so a logger created inside another's scope
            // sees depth 2. Dispose must run exactly once to lower the count again.
            s_Instances++;
            m_Description = description;
            m_LogIfSlowerMs = logIfSlowerMs;
            m_Watch.Start();
        }

        private void CreateMemorySnapshot()
        {
            // Collecting, waiting for finalizers and collecting again also frees objects released
            // by finalization before the process memory size is read.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            m_MemoryAtStart = Process.GetCurrentProcess().VirtualMemorySize64;
        }

        public void Tick([CallerLineNumber]int lineNumber = 0)
        {
            var indentation = string.Join(string.Empty, Enumerable.Repeat(" -> ", s_Instances));
        }

        public void Dispose()
        {
            m_Watch.Stop();
            s_Instances--;
            // The count is already decremented here, so the outermost logger gets an empty prefix.
            var indentation = string.Join(string.Empty, Enumerable.Repeat(" -> ", s_Instances));
            var elapsedMilliseconds = m_Watch.ElapsedMilliseconds;
        }
        #endregion
    }
}
