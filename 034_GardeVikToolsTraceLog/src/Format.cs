/*
 * Turns one log call into a single text record for Trace and the debugger buffer. Default joins a
 * "TraceLog:" tag, a fixed-width severity, the time, the calling thread and the source into fields
 * that each end with a space and the RS character, then appends the message and CRLF.
 * GetSeverityString and GetThreadString supply two of those fields. RS is replaced in the thread
 * name and the message so that a reader can split a record on it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;

namespace GardeVik.Tools.TraceLog
{
    /// <summary>
    /// Simple helper class that contains all logic regarding message formatting.
    /// </summary>
    internal static class Format
    {
        // We'll split the output in fields, separated by ASCII's RS (Record Separator) character,
        // as it can be expected not to appear in the source name, or within the message itself.
        private const char RS = '\u001E';
        /// <summary>
        /// SP takes the place of any RS found in free text, so the number of fields in a record
        /// stays fixed.
        /// </summary>
        private const char SP = ' ';

        internal static string Default(string source, Severity severity, string message, DateTime now)
        {
            // For example, Warning at 14:05:09.123 on an unnamed thread with hash 42, source "Db",
            // gives "TraceLog:WARNING " RS "14:05:09.123 " RS "(002A) " RS "Db: " RS, followed by
            // the message.
            string result =   "TraceLog:"
                            + GetSeverityString(severity) + SP + RS
                            + now.ToString("HH:mm:ss.fff") + SP + RS
                            + GetThreadString() + SP + RS
                            + source + ":" + SP + RS;

            // A multi-line message begins on its own line after the header, so its first line
            // starts at column one like the rest.
            if (message.Contains("\n"))
            {
                result += "\n";
            }

            result += message.Replace(RS, SP);

            return result + "\r\n";
        }

       // ReSharper disable once FlagArgument
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "We know that this method is called correctly.")]
        private static string GetSeverityString(Severity severity)
        {
            switch (severity)
            {
                case Severity.Critical:
                    return "CRITICAL";

                case Severity.Error:
                    return "ERROR   ";

                case Severity.Warning:
                    return "WARNING ";

                case Severity.Information:
                    return "Info    ";

                case Severity.Verbose:
                    return "Verbose ";

                case Severity.Start:
                    return "Start   ";

                case Severity.Stop:
                    return "Stop    ";

                case Severity.Suspend:
                    return "Suspend ";

                case Severity.Resume:
                    return "Resume  ";

                case Severity.Transfer:
                    return "Transfer";

                default:
                    return "Unknown ";
            }
        }

        private static string GetThreadString()
        {
            Thread current = Thread.CurrentThread;
            string result = current.Name;
            // The hash code is written in hex, padded to at least four digits, so 42 becomes
            // "(002A)".
            string hashCode = "(" + current.GetHashCode().ToString("X4", CultureInfo.InvariantCulture) + ")";

            return (null != result)
                ? result.Replace(RS, SP) + SP + hashCode
                : hashCode;
        }
    }
}
