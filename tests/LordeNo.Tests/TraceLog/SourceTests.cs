using System;
using System.Diagnostics;
using System.Text;
using GardeVik.Tools.TraceLog;
using Xunit;

namespace LordeNo.Tests.TraceLog
{
    public class SourceTests
    {
        /// <summary>
        /// Reads and writes lock the same builder, so text written from another thread cannot
        /// interleave with a read.
        /// </summary>
        private sealed class CollectingListener : TraceListener
        {
            private readonly StringBuilder m_Text = new StringBuilder();

            public string Text
            {
                get { lock (m_Text) return m_Text.ToString(); }
            }

            public override void Write(string message)
            {
                lock (m_Text) m_Text.Append(message);
            }

            public override void WriteLine(string message)
            {
                // Only "\n" is appended here, so the "\r\n" ending the tests expect has to come
                // from Source's own output.
                Write(message + "\n");
            }
        }

        /// <summary>
        /// Trace.Listeners is shared by the whole process, so the listener is removed in finally
        /// even when the action throws, and later tests do not collect into it.
        /// </summary>
        private static string Capture(Action log)
        {
            CollectingListener listener = new CollectingListener();
            Trace.Listeners.Add(listener);
            try
            {
                log();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            return listener.Text;
        }

        [Fact]
        public void LogErrorReachesTraceListenersInDefaultFormat()
        {
            string text = Capture(() => new Source("Pump").LogError("valve stuck"));

            // The pattern expects "ERROR" padded to nine characters, a time of hh:mm:ss.fff, any
            // thread text ending in at least four hex digits in parentheses, "Pump: ", and the
            // message ending in CRLF.
            Assert.Matches("^TraceLog:ERROR    \u001E\\d\\d:\\d\\d:\\d\\d\\.\\d{3} \u001E.*\\([0-9A-F]{4,}\\) \u001EPump: \u001Evalve stuck\r\n$", text);
        }

        [Fact]
        public void EachSeverityHasItsLabel()
        {
            Source source = new Source("Pump");
            string text = Capture(() =>
            {
                source.LogCritical("a");
                source.LogWarning("b");
                source.LogInformation("c");
                source.LogVerbose("d");
            });

            Assert.Contains("TraceLog:CRITICAL \u001E", text);
            Assert.Contains("TraceLog:WARNING  \u001E", text);
            // Every label fills the same width: "CRITICAL" has 8 characters plus one space, and
            // "Info" has 4 plus five.
            Assert.Contains("TraceLog:Info     \u001E", text);
            Assert.Contains("TraceLog:Verbose  \u001E", text);
        }

        [Theory]
        [InlineData("")]
        [InlineData(null)]
        [InlineData("?")]
        [InlineData("Tab\tName")]
        [InlineData("Sep\u001EName")]
        public void InvalidSourceNamesAreRefused(string name)
        {
            // The empty name, null, "?", a tab and the separator character all throw
            // ArgumentException; "?" is also the source name the viewer gives to unknown text.
            Assert.Throws<ArgumentException>(() => new Source(name));
        }

        [Fact]
        public void LongMessagesAreCutToTheMaximumLength()
        {
            string message = new string('x', 5000);

            string text = Capture(() => new Source("Long").LogInformation(message));

            // Of the 5000 characters, exactly 3450 are kept, directly after the source name field.
            Assert.EndsWith(": \u001E" + new string('x', 3450) + "\r\n", text);
        }

        [Fact]
        public void MultiLineMessagesStartOnTheirOwnLine()
        {
            string text = Capture(() => new Source("Lines").LogInformation("one\ntwo"));

            // A message with a line break gets an extra "\n" after the separator, so its first
            // line starts on a line of its own.
            Assert.EndsWith("Lines: \u001E\none\ntwo\r\n", text);
        }
    }
}
