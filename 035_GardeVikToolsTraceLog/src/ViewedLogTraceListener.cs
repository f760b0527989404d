/*
 * Routes System.Diagnostics trace output into one shared viewer form. Every overload turns its
 * arguments into a TraceEvent and passes it to that form through AddTraceEvent. Calls that carry a
 * TraceEventCache take time, process and thread from the cache, while Write and WriteLine go
 * through a helper that fills those in itself. The form and the process id text are static, so all
 * listener instances feed the same window.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace GardeVik.Tools.TraceLog
{
    class ViewedLogTraceListener : TraceListener
    {
        /// <summary>
        /// Created once, when the type is first used, and shared by all listener instances.
        /// </summary>
        static TraceLogViewerForm s_viewerForm = new TraceLogViewerForm();
        /// <summary>
        /// Computed once, since the process id stays the same while the process runs.
        /// </summary>
        static string s_processId = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();

        public ViewedLogTraceListener()
        {
            // Each new listener calls Show on the same shared form, so a second listener does not
            // open a second window.
            s_viewerForm.Show();
        }

        /// <summary>
        /// Write and WriteLine are handled alike, so a partial-line Write still becomes its own
        /// event instead of being joined with the next call.
        /// </summary>
        public override void Write(string message)
        {
            AddTraceEventForUnknownSource(message);
        }

        public override void WriteLine(string message)
        {
            AddTraceEventForUnknownSource(message);
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
        {
            TraceEvent traceEvent = new TraceEvent(
                eventCache.DateTime,
                source,
                eventCache.ProcessId.ToString(),
                eventCache.ThreadId,
                eventType,
                id.ToString(),
                "");
            s_viewerForm.AddTraceEvent(traceEvent);
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            TraceEvent traceEvent = new TraceEvent(
                eventCache.DateTime,
                source,
                eventCache.ProcessId.ToString(),
                eventCache.ThreadId,
                eventType,
                id.ToString(),
                message);
            s_viewerForm.AddTraceEvent(traceEvent);
        }

        /// <summary>
        /// With args null the format text is used as is; otherwise the invariant culture formats
        /// it, so "{0:N2}" with 1234.5 gives "1,234.50" whatever the machine's locale.
        /// </summary>
        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            TraceEvent traceEvent = new TraceEvent(
                eventCache.DateTime,
                source,
                eventCache.ProcessId.ToString(),
                eventCache.ThreadId,
                eventType,
                id.ToString(),
                args == null ? format : String.Format(System.Globalization.CultureInfo.InvariantCulture, format, args));
            s_viewerForm.AddTraceEvent(traceEvent);
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            TraceEvent traceEvent = new TraceEvent(
                eventCache.DateTime,
                source,
                eventCache.ProcessId.ToString(),
                eventCache.ThreadId,
                eventType,
                id.ToString(),
                data.ToString());
            s_viewerForm.AddTraceEvent(traceEvent);
        }

        /// <summary>
        /// Only a fixed notice is recorded; the items in data are not written out.
        /// </summary>
        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
        {
            TraceEvent traceEvent = new TraceEvent(
                eventCache.DateTime,
                source,
                eventCache.ProcessId.ToString(),
                eventCache.ThreadId,
                eventType,
                id.ToString(),
                "There is data supplied with this event.");
            s_viewerForm.AddTraceEvent(traceEvent);
        }

        #region local methods
        /// <summary>
        /// Fills the fields a TraceEventCache would supply: the local clock, "?" as source, Verbose
        /// level and "(?)" as id.
        /// </summary>
        static void AddTraceEventForUnknownSource(string message)
        {
            Thread thread = Thread.CurrentThread;
            string threadText = GetThreadString(thread);
            TraceEvent traceEvent = new TraceEvent(
                DateTime.Now,
                "?",
                s_processId,
                threadText,
                TraceEventType.Verbose,
                    "(?)",
                    message);
            s_viewerForm.AddTraceEvent(traceEvent);
        }

        /// <summary>
        /// A named thread gives its name plus id, as "Worker(7)"; an unnamed one gives just the id,
        /// as "7".
        /// </summary>
        static String GetThreadString(Thread thread)
        {
            String result;

            if (thread.Name != null)
            {
                result = thread.Name + "(" + thread.ManagedThreadId + ")";
            }
            else
            {
                result = thread.ManagedThreadId.ToString();
            }
            return result;
        }
        #endregion
    }

}
