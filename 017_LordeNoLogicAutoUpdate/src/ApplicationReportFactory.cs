/*
 * Builds ApplicationReport objects for crashes, dumps and feedback. Each report gets the
 * application version, the variant flag and a user read from the current update configuration at
 * that moment. Titles are stripped of characters that are invalid in file names and cut to 30
 * characters, because CreateIdentifier puts the title into the file names used by the report
 * handlers.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;

#pragma warning disable 1591

namespace LordeNo.Logic.AutoUpdate
{
    public class ApplicationReportFactory
    {
        private readonly Version m_AppVersion;
        private readonly IConfigurationManager m_ConfigurationManager;
        private readonly bool m_IsLordeNoReader;

        private const string Crash = "Crash";
        private const string Feedback = "Feedback";


        internal ApplicationReportFactory(IConfigurationManager configurationManager, Version appVersion, bool isLordeNoReader)
        {
            m_ConfigurationManager = configurationManager;
            m_AppVersion = appVersion;
            m_IsLordeNoReader = isLordeNoReader;
        }

        /// <summary>
        /// Gives year_month_day_title with no zero padding, so month 3 appears as "_3_" rather than
        /// "_03_". Two reports with the same title on the same day get the same identifier.
        /// </summary>
        internal static string CreateIdentifier(IApplicationReport report)
        {
            return string.Format("{0}_{1}_{2}_{3}", report.CreationDate.Year, report.CreationDate.Month, report.CreationDate.Day, report.Title);
        }

        internal IApplicationReport FromCrash(Exception exception, IApplicationDump dump)
        {
            // The description is the full exception text, including the stack trace and any inner
            // exceptions, while the title uses only the message.
            var report = new ApplicationReport(m_AppVersion, GetTitle(Crash, exception.Message), exception.ToString(), dump, GetApplicationReportUser(), m_IsLordeNoReader);
            return report;
        }

        internal IApplicationReport FromCrash(string crashMessage, IApplicationDump dump)
        {
            return new ApplicationReport(m_AppVersion, GetTitle(Crash, crashMessage), crashMessage, dump, GetApplicationReportUser(), m_IsLordeNoReader);
        }

        internal IApplicationReport FromDump(IApplicationDump dump)
        {
            // Dump reports use a fixed title and description, without GetTitle.
            return new ApplicationReport(m_AppVersion, "Dump", "LordeNo Dump", dump, GetApplicationReportUser(), m_IsLordeNoReader);
        }

        internal IApplicationReport FromFeedback(string title, string descriptionText, IApplicationDump dump)
        {
            var report = new ApplicationReport(m_AppVersion, GetTitle(Feedback, title), descriptionText, dump, GetApplicationReportUser(), m_IsLordeNoReader);
            return report;
        }

        private static string GetTitle(string name, string text)
        {
            text = CheckString(text);
            // A 45-character message keeps its first 30 characters, giving "Crash - " followed by
            // those 30.
            var length = text.Length < 30 ? text.Length : 30;
            var result = string.Format("{0} - {1}", name, text.Substring(0, length));

            return result;
        }

        private static string CheckString(string text)
        {
            var invalidName = new string(Path.GetInvalidFileNameChars());
            // The invalid characters are escaped and put inside a character class, so each one is
            // removed wherever it appears.
            var r = new Regex(string.Format("[{0}]", Regex.Escape(invalidName)));
            var result = r.Replace(text, string.Empty);

            return result;
        }

        private ApplicationReportUser GetApplicationReportUser()
        {
            // The configuration is read on every call, so each report reflects the configuration
            // current at that moment.
            var updateConfig = m_ConfigurationManager.CurrentConfiguration.GlobalConfig.UpdateConfig;
            // Null first or last names become empty strings, so a missing last name leaves a
            // trailing space in the name.
            var applicationReportUser = new ApplicationReportUser(string.Format("{0} {1}", updateConfig.FirstName ?? string.Empty, updateConfig.LastName ?? string.Empty),
                updateConfig.EMail, updateConfig.Company);
            return applicationReportUser;
        }
    }
}
