using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;

namespace GardeVik.Tools.TraceLog
{
    /// <summary>
    /// One entry of the viewer: from a trace listener call, a debug string, or a line of a log
    /// file. Log files hold one ToXmlEntry line per event.
    /// </summary>
    public class TraceEvent
    {
        /// <summary>
        /// Start of every record written by Format.Default in the logging library; its fields are
        /// separated by ASCII's RS character.
        /// </summary>
        private const string RecordPrefix = "TraceLog:";
        private const char RS = '\u001E';
        private const string XmlElementName = "TraceEvent";

        public TraceEvent(DateTime time, string source, string process, string thread, TraceEventType type, string id, string message)
        {
            Time = time;
            Source = source;
            Process = process;
            Thread = thread;
            Type = type;
            Id = id;
            Message = message;
        }

        public DateTime Time { get; private set; }
        public string Source { get; private set; }
        public string Process { get; private set; }
        public string Thread { get; private set; }
        public TraceEventType Type { get; private set; }
        public string Id { get; private set; }
        public string Message { get; private set; }

        /// <summary>
        /// Given by the event list that holds the event; not part of the saved entry.
        /// </summary>
        public int EventNumber { get; set; }

        /// <summary>
        /// A debug string in the logging library's record format keeps its source, severity,
        /// thread and message; any other text becomes a Verbose event of the unknown source "?".
        /// The time is the arrival time of the string and the process is its pid.
        /// </summary>
        internal static TraceEvent FromDebugString(DebugStringInfo debugStringInfo)
        {
            string process = debugStringInfo.Pid.ToString();
            TraceEvent traceEvent = TryParseRecord(debugStringInfo.Text, debugStringInfo.Time, process);
            if (null != traceEvent)
            {
                return traceEvent;
            }
            return new TraceEvent(debugStringInfo.Time, "?", process, "?", TraceEventType.Verbose, "(?)", debugStringInfo.Text.TrimEnd('\r', '\n'));
        }

        /// <summary>
        /// Reads one line of a log in the logging library's record format (as a log monitor or a
        /// text trace listener keeps it). The record has no date, so the time of day is given on
        /// DateTime.MinValue's date and the process is unknown. Returns null for any other line.
        /// </summary>
        public static TraceEvent TryParseLogMonitorString(string line)
        {
            return TryParseRecord(line, null, "?");
        }

        private static TraceEvent TryParseRecord(string text, DateTime? time, string process)
        {
            if (!text.StartsWith(RecordPrefix, StringComparison.Ordinal))
            {
                return null;
            }

            // severity, time, thread, "source: " and the message
            string[] fields = text.Substring(RecordPrefix.Length).Split(new char[] { RS }, 5);
            DateTime recordTime;
            if (5 != fields.Length || !fields[3].EndsWith(": ", StringComparison.Ordinal)
                || !DateTime.TryParseExact(fields[1].Trim(), "HH:mm:ss.fff", CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out recordTime))
            {
                return null;
            }

            // A multi-line message was put on a line of its own, and every record ends with CRLF.
            string message = fields[4];
            if (message.EndsWith("\r\n", StringComparison.Ordinal))
            {
                message = message.Substring(0, message.Length - 2);
            }
            if (message.StartsWith("\n", StringComparison.Ordinal))
            {
                message = message.Substring(1);
            }

            return new TraceEvent(time ?? recordTime, fields[3].Substring(0, fields[3].Length - 2), process, fields[2].Trim(),
                                  ParseType(fields[0].Trim()), "", message);
        }

        /// <summary>
        /// Severity labels are the TraceEventType names in upper or mixed case, except "Info".
        /// "Unknown" and anything else gives Verbose.
        /// </summary>
        private static TraceEventType ParseType(string label)
        {
            TraceEventType type;
            if ("Info" == label)
            {
                return TraceEventType.Information;
            }
            return Enum.TryParse(label, true, out type) ? type : TraceEventType.Verbose;
        }

        /// <summary>
        /// One XML element on one line: line breaks and control characters in the values are
        /// written as character references.
        /// </summary>
        public string ToXmlEntry()
        {
            XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true, NewLineHandling = NewLineHandling.Entitize, CheckCharacters = false };
            StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
            using (XmlWriter writer = XmlWriter.Create(text, settings))
            {
                writer.WriteStartElement(XmlElementName);
                writer.WriteAttributeString("Time", XmlConvert.ToString(Time, XmlDateTimeSerializationMode.RoundtripKind));
                writer.WriteAttributeString("Source", Source);
                writer.WriteAttributeString("Process", Process);
                writer.WriteAttributeString("Thread", Thread);
                writer.WriteAttributeString("Type", Type.ToString());
                writer.WriteAttributeString("Id", Id);
                writer.WriteAttributeString("Message", Message);
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        /// <summary>
        /// Reads a line written by ToXmlEntry; returns null for any other line.
        /// </summary>
        public static TraceEvent TryReadFromXmlEntry(string line)
        {
            if (!line.StartsWith("<" + XmlElementName + " ", StringComparison.Ordinal))
            {
                return null;
            }

            try
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(line), new XmlReaderSettings { CheckCharacters = false }))
                {
                    reader.MoveToContent();
                    return new TraceEvent(
                        XmlConvert.ToDateTime(reader.GetAttribute("Time"), XmlDateTimeSerializationMode.RoundtripKind),
                        reader.GetAttribute("Source"),
                        reader.GetAttribute("Process"),
                        reader.GetAttribute("Thread"),
                        (TraceEventType)Enum.Parse(typeof(TraceEventType), reader.GetAttribute("Type")),
                        reader.GetAttribute("Id"),
                        reader.GetAttribute("Message"));
                }
            }
            catch (Exception ex) when (ex is XmlException || ex is FormatException || ex is ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// The grid's columns separated by tabs.
        /// </summary>
        public string RenderStringForClipboard()
        {
            return string.Join("\t", EventNumber, Time.ToString("yyyy-MM-dd\tHH:mm:ss.fff"), Source, Process, Thread, Type, Id, Message);
        }

        public static int CompareByRunningIndex(TraceEvent x, TraceEvent y)
        {
            return x.EventNumber.CompareTo(y.EventNumber);
        }

        public static int CompareByDateTime(TraceEvent x, TraceEvent y)
        {
            return x.Time.CompareTo(y.Time);
        }
    }
}
