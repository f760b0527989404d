/*
 * Tests how TraceEvent is written and read. One-line XML entries round-trip every field, and
 * records written by Source parse back both from debug strings and from log lines. Text in neither
 * form becomes an event of the unknown source "?". Record captures what Source writes to Trace for
 * one call. Further tests cover loading a log file into TraceEventList, path normalization,
 * emptying the list view and restarting DebugMonitor.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using GardeVik.Tools.TraceLog;
using Xunit;

namespace LordeNo.Tests.TraceLogViewer
{
    public class TraceEventTests
    {
        /// <summary>
        /// The builder is public, so Record can read it after the listener is removed.
        /// </summary>
        private sealed class RecordListener : TraceListener
        {
            public readonly StringBuilder Text = new StringBuilder();
            public override void Write(string message) { lock (Text) Text.Append(message); }
            public override void WriteLine(string message) { Write(message + "\n"); }
        }

        /// <summary>
        /// The record 034's Source writes to Trace for one call.
        /// </summary>
        private static string Record(Action log)
        {
            // Source's first use logs its start record; that one is not part of the capture.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Source).TypeHandle);
            RecordListener listener = new RecordListener();
            Trace.Listeners.Add(listener);
            try
            {
                log();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            return listener.Text.ToString();
        }

        [Fact]
        public void XmlEntryIsOneLineAndReadsBack()
        {
            // The source, thread and message hold angle brackets, quotes, an ampersand, the
            // separator character and CRLF, and the time has 5 ms, so escaping and millisecond
            // precision both have to survive.
            TraceEvent original = new TraceEvent(new DateTime(2024, 5, 1, 12, 3, 4, 5), "Pump <1>", "4711", "Worker (000A)",
                                                 TraceEventType.Warning, "7", "a \"quoted\" & \u001E\r\nsecond line");

            string entry = original.ToXmlEntry();
            TraceEvent read = TraceEvent.TryReadFromXmlEntry(entry);

            // The entry has no line break despite the CRLF in the message, so each entry fills
            // exactly one line of a log file.
            Assert.DoesNotContain("\n", entry);
            Assert.Equal(original.Time, read.Time);
            Assert.Equal(original.Source, read.Source);
            Assert.Equal(original.Process, read.Process);
            Assert.Equal(original.Thread, read.Thread);
            Assert.Equal(original.Type, read.Type);
            Assert.Equal(original.Id, read.Id);
            Assert.Equal(original.Message, read.Message);
        }

        /// <summary>
        /// A line that is not an element, has an unreadable time, has an unknown type name or is
        /// cut off all give null instead of throwing.
        /// </summary>
        [Theory]
        [InlineData("plain text")]
        [InlineData("<TraceEvent Time=\"yesterday\" Source=\"a\" Process=\"1\" Thread=\"1\" Type=\"Error\" Id=\"\" Message=\"\" />")]
        [InlineData("<TraceEvent Time=\"2024-05-01T12:03:04\" Source=\"a\" Process=\"1\" Thread=\"1\" Type=\"Loud\" Id=\"\" Message=\"\" />")]
        [InlineData("<TraceEvent Time=\"2024-05-01T12:03:04\" Source=\"a")]
        public void OtherLinesAreNoXmlEntry(string line)
        {
            Assert.Null(TraceEvent.TryReadFromXmlEntry(line));
        }

        [Fact]
        public void DefaultRecordParsesBackFromDebugStringAndLogLine()
        {
            string record = Record(() => new Source("Pump").LogError("valve stuck"));
            DateTime arrival = new DateTime(2024, 5, 1, 12, 0, 0);

            // The debug string supplies the arrival time and process id 42. The log line has
            // neither, so it keeps the record's time of day and gets the process "?".
            TraceEvent fromDebugString = TraceEvent.FromDebugString(new DebugStringInfo(arrival, 42, record));
            TraceEvent fromLogLine = TraceEvent.TryParseLogMonitorString(record.TrimEnd('\r', '\n'));

            foreach (TraceEvent traceEvent in new[] { fromDebugString, fromLogLine })
            {
                Assert.Equal("Pump", traceEvent.Source);
                Assert.Equal(TraceEventType.Error, traceEvent.Type);
                Assert.Equal("valve stuck", traceEvent.Message);
                // The thread is either "(hex)" or a name followed by " (hex)".
                Assert.Matches("^\\([0-9A-F]{4,}\\)$|^.+ \\([0-9A-F]{4,}\\)$", traceEvent.Thread);
            }
            Assert.Equal(arrival, fromDebugString.Time);
            Assert.Equal("42", fromDebugString.Process);
            // The log-line time is the 12 characters after the first separator, in the form
            // HH:mm:ss.fff.
            Assert.Equal(record.Substring(record.IndexOf('\u001E') + 1, 12), fromLogLine.Time.ToString("HH:mm:ss.fff"));
            Assert.Equal("?", fromLogLine.Process);
        }

        [Theory]
        [InlineData(Severity.Critical, TraceEventType.Critical)]
        [InlineData(Severity.Warning, TraceEventType.Warning)]
        [InlineData(Severity.Information, TraceEventType.Information)]
        [InlineData(Severity.Verbose, TraceEventType.Verbose)]
        [InlineData(Severity.Transfer, TraceEventType.Transfer)]
        public void SeverityLabelsGiveTheirEventType(Severity severity, TraceEventType expected)
        {
            // The static Log writes the label for the given severity, and parsing that label gives
            // back the matching TraceEventType, Transfer included.
            string record = Record(() => Source.Log("S", severity, "m"));

            Assert.Equal(expected, TraceEvent.TryParseLogMonitorString(record).Type);
        }

        [Fact]
        public void MultiLineMessageKeepsItsLines()
        {
            string record = Record(() => new Source("Lines").LogInformation("one\ntwo"));

            // Parsing keeps the line break of a multi-line message.
            Assert.Equal("one\ntwo", TraceEvent.FromDebugString(new DebugStringInfo(DateTime.Now, 1, record)).Message);
        }

        [Fact]
        public void OtherDebugStringsBelongToTheUnknownSource()
        {
            // A plain debug string gets source "?" and type Verbose, and loses its trailing CRLF;
            // as a log line the same text gives null.
            TraceEvent traceEvent = TraceEvent.FromDebugString(new DebugStringInfo(DateTime.Now, 7, "hello\r\n"));

            Assert.Equal("?", traceEvent.Source);
            Assert.Equal(TraceEventType.Verbose, traceEvent.Type);
            Assert.Equal("hello", traceEvent.Message);
            Assert.Null(TraceEvent.TryParseLogMonitorString("hello"));
        }

        [Fact]
        public void LoadedLogFileListsEveryLineAndRegistersItsSources()
        {
            string path = Path.GetTempFileName();
            TraceEvent saved = new TraceEvent(DateTime.Now, "Saved", "1", "1", TraceEventType.Information, "", "from xml");
            // One line for each kind: an XML entry, a Source record without its line ending, and
            // text in neither form.
            File.WriteAllLines(path, new[]
            {
                saved.ToXmlEntry(),
                Record(() => new Source("Recorded").LogWarning("from a record")).TrimEnd('\r', '\n'),
                "garbage"
            });
            Settings settings = new Settings();
            TraceEventList list = new TraceEventList(settings);

            string error = list.LoadMessagesFromFile(path);
            File.Delete(path);

            // An empty error string means the load succeeded.
            Assert.Equal("", error);
            Assert.Equal(new[] { "Saved", "Recorded", "?" }, new[] { list.AllEvents[0].Source, list.AllEvents[1].Source, list.AllEvents[2].Source });
            // The unreadable line still becomes an event, with source "?" and type Critical,
            // unlike the Verbose type of an unknown debug string.
            Assert.Equal(TraceEventType.Critical, list.AllEvents[2].Type);
            Assert.Equal("garbage", list.AllEvents[2].Message);
            // Fresh settings filter nothing out, so all three events are shown, and the sources
            // met while loading are registered in the settings.
            Assert.Equal(3, list.FilteredEvents.Count);
            Assert.Contains(settings.Sources, s => s.Name == "Recorded");
        }

        [Fact]
        public void NormalizedPathKeepsEveryLeadingParentStep()
        {
            string path = string.Join(Path.DirectorySeparatorChar.ToString(), new[] { "..", "..", "a", "..", "b" });

            // "a" and its following ".." cancel out, while both leading ".." steps stay.
            Assert.Equal(".." + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + "b", TraceLogViewerHelpers.GetNormalizedPath(path));
        }

        [Fact]
        public void ListViewCanBeEmptiedAgain()
        {
            TraceEventListGui view = new TraceEventListGui();
            view.Content = new TraceEventList(new Settings());

            // Setting Content back to null must be accepted and then read as null.
            view.Content = null;

            Assert.Null(view.Content);
        }

        [Fact]
        public void DebugMonitorStartsAgainAfterStop()
        {
            // Start, Stop, Start, Stop: the test passes if the monitor can run again after it has
            // been stopped, without throwing.
            DebugMonitor.Start((pid, text) => { });
            DebugMonitor.Stop();

            DebugMonitor.Start((pid, text) => { });
            DebugMonitor.Stop();
        }
    }
}
