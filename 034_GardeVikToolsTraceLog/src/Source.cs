/*
 * Public entry point for logging: a Source holds a checked name and forwards each call, with a
 * severity, to Output.DoOutput. The static constructor builds the list of control characters and
 * creates the single shared ListenerDetector, which starts output as soon as the class is first
 * used. The static Log checks the detector's ShouldOutput flag before writing, and the instance
 * helpers pass it their stored name. Callers of the static overload can pass any source string,
 * because the name checks apply only to the constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace GardeVik.Tools.TraceLog
{
    // Ok. We simply disable these warnings and go get the job done.
    // ReSharper disable RedundantNameQualifier
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "NOT intended for use as a 'static holder type'.")]
    // ReSharper restore RedundantNameQualifier
    public class Source
    {
        private static readonly ListenerDetector s_ListenerDetector;
        private static readonly char[] s_NonPrintables;

        private readonly string m_Name;

        static Source()
        {
            // Characters 0 to 31, RS among them, are refused in names so that a name cannot break
            // the record's field layout.
            s_NonPrintables = new char[]
            {
                '\x000', '\x001', '\x002', '\x003', '\x004', '\x005', '\x006', '\x007',
                '\x008', '\x009', '\x00A', '\x00B', '\x00C', '\x00D', '\x00E', '\x00F',
                '\x010', '\x011', '\x012', '\x013', '\x014', '\x015', '\x016', '\x017',
                '\x018', '\x019', '\x01A', '\x01B', '\x01C', '\x01D', '\x01E', '\x01F'
            };

            // Creating the detector calls Output.OutputStart, which logs the Start record.
            s_ListenerDetector = new ListenerDetector();
        }

       // ReSharper disable once AssignNullToNotNullAttribute
        public Source(string name)
        {
            // Null and empty names both throw ArgumentException.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("An empty string is not allowed as a source name.", "name");
            }

            if ("?" == name)
            {
                throw new ArgumentException("A source named \"?\" is not allowed as it has the special meaning 'unknown'.");
            }

            if (name.IndexOfAny(s_NonPrintables) >= 0)
            {
                throw new ArgumentException("A source name should not contain non printable characters (ASCII codes 0-31).");
            }

            m_Name = name;
        }

       // ReSharper disable once UnusedMember.Local
        public void Log(Severity severity, string message)
        {
           // ReSharper disable once CSharpWarnings::CS0618
            Log(m_Name, severity, message);
        }

        public void LogCritical(string message)
        {
           // ReSharper disable once CSharpWarnings::CS0618
            Log(m_Name, Severity.Critical, message);
        }

        public void LogError(string message)
        {
           // ReSharper disable once CSharpWarnings::CS0618
            Log(m_Name, Severity.Error, message);
        }

        public void LogWarning(string message)
        {
           // ReSharper disable once CSharpWarnings::CS0618
            Log(m_Name, Severity.Warning, message);
        }

        public void LogInformation(string message)
        {
           // ReSharper disable once CSharpWarnings::CS0618
            Log(m_Name, Severity.Information, message);
        }

        public void LogVerbose(string message)
        {
           // ReSharper disable once CSharpWarnings::CS0618
            Log(m_Name, Severity.Verbose, message);
        }

        public static void Log(string source, Severity severity, string message)
        {
            // Once the detector's finalizer has run, calls are dropped without any error.
            if (s_ListenerDetector.ShouldOutput)
            {
                Output.DoOutput(source, severity, message);
            }
        }
    }
}
