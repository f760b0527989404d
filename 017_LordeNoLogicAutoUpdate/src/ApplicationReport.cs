/*
 * Immutable-ish problem report with title, description, dump, user and version; Append extends the
 * description, and ToString renders everything as labeled text for files and uploads.
 */
using System;
using System.Linq;
using System.Text;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.UI;

#pragma warning disable 1591

namespace LordeNo.Logic.AutoUpdate
{
    public class ApplicationReport : IApplicationReport
    {
        private readonly string m_Product;

        internal ApplicationReport(Version appVersion, string title, string description, IApplicationDump dump, IApplicationReportUser user, bool isLordeNoReader)
        {
            // Picks the localized product name by variant; it appears only in ToString.
            m_Product = isLordeNoReader
                ? UI.CommonLordeNoReader
                : UI.CommonLordeNo;

            CreationDate = DateTime.Now;
            Title = title;
            Description = description;
            Dump = dump;
            Version = appVersion;
            User = user;
        }

        #region IApplicationReport Member

        public DateTime CreationDate { get; private set; }

        public Version Version { get; private set; }

        public string Title { get; private set; }

        public string Description { get; private set; }

        public IApplicationReportUser User { get; set; }

        public IApplicationDump Dump { get; private set; }

        /// <summary>
        /// Adds a blank line and then the message to the description; ApplicationReportHandlerBase
        /// uses this to record a failed handling step in the report.
        /// </summary>
        public void Append(string message)
        {
            this.Description += Environment.NewLine;
            this.Description += Environment.NewLine;
            this.Description += message;
        }

        #endregion

        /// <summary>
        /// Generate some ... well...strings.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Each line has the form "Label: value", using the static identifier fields as labels.
            // The creation date uses the current culture's short date format. User, Dump and
            // Dump.Content must not be null.
            var result = new StringBuilder();
            result.AppendLine(string.Format("{0}: {1}", ProductIdentifier, m_Product));
            result.AppendLine(string.Format("{0}: {1}", TitleIdentifier, Title));
            result.AppendLine(string.Format("{0}: {1}", CreatedIdentifier, CreationDate.ToShortDateString()));
            result.AppendLine(string.Format("{0}: {1}", VersionIdentifier, Version));
            // Name, mail and company are joined with single spaces, so empty values leave extra
            // spaces.
            result.AppendLine(string.Format("{0}: {1} {2} {3}", UserIdentifier, User.Name, User.Mail, User.Company));
            result.AppendLine(DescriptionIdentifier + ":");
            result.AppendLine(Description);
            result.AppendLine(DumpIdentifier + ":");
            // Dump lines are joined without any separator, so line breaks appear only if the lines
            // themselves contain them.
            result.Append(string.Join("", Dump.Content.ToArray()));
            return result.ToString();
        }

        internal static string ProductIdentifier = "Product";
        internal static string TitleIdentifier = "Title";
        internal static string CreatedIdentifier = "Created";
        internal static string VersionIdentifier = "Version";
        internal static string DescriptionIdentifier = "Description";
        internal static string DumpIdentifier = "Dump";
        internal static string UserIdentifier = "User";
    }
}
