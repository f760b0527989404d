/*
 * Manages application reports kept as text files in a per-user Logs folder under local application
 * data. The constructor builds that path and gives one exchanger and one report factory to two
 * handlers: one sends reports, the other saves them into the folder. A shared trace logger
 * supplies the dump attached to each report it creates. A file counts as a valid report only if it
 * is writable, at most MaxReportFileSizeBytes long and contains all six ApplicationReport
 * identifiers. The same test decides the availability check, which files are zipped for upload and
 * which are deleted afterwards.
 */
using System;
using System.IO;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using Ionic.Zip;
using System.Linq;

namespace LordeNo.Logic.AutoUpdate
{
    public class ApplicationReportManager : IApplicationReportManager, IDisposable
    {
        /// <summary>
        /// Files above this limit are skipped without being opened, so a 100001-byte file is never
        /// read, uploaded or deleted.
        /// </summary>
        private const int MaxReportFileSizeBytes = 100000;
        private const string CompanyName = "TELVETIA GmbH";
        private const string ProductName = "LordeNo";
        private const string LogsDirectory = "Logs";
        private const string UploadFolderId = "YOUR_SHAREFILE_FOLDER_ID";
        /// <summary>
        /// Local application data, then company, product and Logs. Nothing here creates the folder,
        /// so each method that reads it checks that it exists first.
        /// </summary>
        private readonly string m_LogPath;
        private readonly ISharefileExchanger m_ShareFileExchanger;
        private readonly ApplicationReportFactory m_ReportFactory;
        /// <summary>
        /// The single logger behind every report. Its Dump output is embedded in created reports,
        /// and its HasErrors flag decides whether the log is written to disk.
        /// </summary>
        private readonly TraceLogger m_Dumper;

        public ApplicationReportManager(IConfigurationManager configManager, Version lordeNoVersion, bool isLordeNoReader)
        {
            var localApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var baseDir = Path.Combine(localApplicationData, CompanyName);
            var productDir = Path.Combine(baseDir, ProductName);
            m_LogPath = Path.Combine(productDir, LogsDirectory);
            m_ShareFileExchanger = new ApiFileDownloader(configManager);
            m_ReportFactory = new ApplicationReportFactory(configManager, lordeNoVersion, isLordeNoReader);
            m_Dumper = new TraceLogger();
            ShareFileSender = new ApplicationReportSharefileSender(m_ShareFileExchanger, m_ReportFactory);
            FileSaver = new ApplicationReportFileSaver(m_LogPath, m_ReportFactory);
        }

        /// <summary>
        /// Only the trace logger is released, and only when disposing is true. There is no
        /// finalizer, so this runs solely through Dispose().
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_Dumper != null)
                {
                    m_Dumper.Dispose();
                }
            }
        }
 
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public IApplicationReportHandler ShareFileSender { get; private set; }

        public IApplicationReportHandler FileSaver { get; private set; }

        /// <summary>
        /// Reads each candidate file in full and returns true at the first one that passes the
        /// identifier test. Returns false if the folder is missing or no file passes.
        /// </summary>
        public bool AreValidApplicationReportsAvailable
        {
            get
            {
                var logDir = new DirectoryInfo(m_LogPath);
                if (!logDir.Exists)
                {
                    return false;
                }
                foreach (var fi in logDir.EnumerateFiles())
                {
                    if (fi.IsReadOnly || fi.Length > MaxReportFileSizeBytes)
                    {
                        continue;
                    }
                    using (var r = fi.OpenText())
                    {
                        var content = r.ReadToEnd();
                        var isValid = content.Contains(ApplicationReport.VersionIdentifier)
                            && content.Contains(ApplicationReport.CreatedIdentifier)
                            && content.Contains(ApplicationReport.DescriptionIdentifier)
                            && content.Contains(ApplicationReport.DumpIdentifier)
                            && content.Contains(ApplicationReport.UserIdentifier)
                            && content.Contains(ApplicationReport.TitleIdentifier);
                        if (isValid)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Each call takes a fresh dump of the logger at that moment, so reports created later
        /// carry newer log content.
        /// </summary>
        public IApplicationReport CreateCrashReport(Exception ex)
        {
            return m_ReportFactory.FromCrash(ex, m_Dumper.Dump());
        }
        public IApplicationReport CreateCrashReport(string exeptionMessage)
        {
            return m_ReportFactory.FromCrash(exeptionMessage, m_Dumper.Dump());
        }

        public IApplicationReport CreateFeedbackReport(string titel, string descriptionText)
        {
            return m_ReportFactory.FromFeedback(titel, descriptionText, m_Dumper.Dump());
        }

        public IApplicationReportUser CreateNewApplicationReportUser(string name, string mail, string company)
        {
            return new ApplicationReportUser(name, mail, company);
        }

        /// <summary>
        /// Does nothing unless the logger recorded errors. Otherwise it wraps the dump in a report
        /// and passes it to FileSaver, which writes it into the log folder, where a later send can
        /// pick it up.
        /// </summary>
        public void DumpApplicationLogToFileIfItHasErrors()
        {
            if (!m_Dumper.HasErrors)
            {
                return;
            }
            var dump = m_Dumper.Dump();
            var report = m_ReportFactory.FromDump(dump);
            FileSaver.HandleReport(report);
        }

        /// <summary>
        /// Zips the valid reports, uploads the archive, removes the archive, and deletes the sent
        /// reports only when the upload succeeded.
        /// </summary>
        public void SendAndDeleteApplicationReportsIfFound(IProgressListener progressListener)
        {
            if (!new DirectoryInfo(m_LogPath).Exists)
            {
                return;
            }

            bool uploadSuccessfull;
            // Built from local time parts with no zero padding, so two calls within the same
            // second produce the same name.
            var targetFileName = $"Diagnostics_{DateTime.Now.Year}_{DateTime.Now.Month}_{DateTime.Now.Day}_{DateTime.Now.Hour}_{DateTime.Now.Minute}_{DateTime.Now.Second}.zip";
            var targetFile = Path.Combine(m_LogPath, targetFileName);
            // The archive is written only by Save, after the enumeration below has finished, so it
            // is never collected as one of its own inputs.
            using (var zip = new ZipFile(targetFile))
            {
                foreach (var fi in new DirectoryInfo(m_LogPath).EnumerateFiles().Where(fileInfo => !fileInfo.IsReadOnly).Where(fileInfo => fileInfo.Length <= MaxReportFileSizeBytes))
                {
                    using (var r = fi.OpenText())
                    {
                        var content = r.ReadToEnd();
                        var isValid = content.Contains(ApplicationReport.VersionIdentifier)
                            && content.Contains(ApplicationReport.CreatedIdentifier)
                            && content.Contains(ApplicationReport.DescriptionIdentifier)
                            && content.Contains(ApplicationReport.DumpIdentifier)
                            && content.Contains(ApplicationReport.UserIdentifier)
                            && content.Contains(ApplicationReport.TitleIdentifier);
                        if (!isValid)
                        {
                            continue;
                        }
                        // An empty directory path in the archive places each report at the archive
                        // root under its plain file name.
                        zip.AddFile(Path.Combine(m_LogPath, fi.Name), string.Empty);
                    }
                }
                zip.Save();
                // The saved archive is reopened, and its underlying stream is passed as raw bytes.
                // The listener is set first so the caller receives progress for this upload.
                using (var stream = new StreamReader(targetFile))
                {
                    m_ShareFileExchanger.SetProgressListener(progressListener);
                    uploadSuccessfull = m_ShareFileExchanger.UploadStream(UploadFolderId, stream.BaseStream, targetFileName);
                }
            }
            // The temporary archive is removed whether or not the upload succeeded.
            if (File.Exists(targetFile))
            {
                File.Delete(targetFile);
            }
            // On failure the reports stay in the folder, so a later call uploads them again.
            if (uploadSuccessfull)
            {
                DeleteDiagnosticsFilesAfterSent();
            }
        }

        /// <summary>
        /// Re-runs the same validity filter and deletes only the files that pass it. Invalid,
        /// read-only or oversized files are kept.
        /// </summary>
        private void DeleteDiagnosticsFilesAfterSent()
        {
            var logDir = new DirectoryInfo(m_LogPath);
            if (!logDir.Exists)
            {
                return;
            }

            foreach (var fi in new DirectoryInfo(m_LogPath).EnumerateFiles().Where(fileInfo => !fileInfo.IsReadOnly).Where(fileInfo => fileInfo.Length <= MaxReportFileSizeBytes))
            {
                using (var r = fi.OpenText())
                {
                    var content = r.ReadToEnd();
                    var isValid = content.Contains(ApplicationReport.VersionIdentifier)
                       && content.Contains(ApplicationReport.CreatedIdentifier)
                       && content.Contains(ApplicationReport.DescriptionIdentifier)
                       && content.Contains(ApplicationReport.DumpIdentifier)
                       && content.Contains(ApplicationReport.UserIdentifier)
                       && content.Contains(ApplicationReport.TitleIdentifier);
                    if (!isValid)
                    {
                        continue;
                    }
                }
                // Runs after the reader's using block has closed, so the file is no longer held
                // open when it is deleted.
                fi.Delete();
            }
        }

        /// <summary>
        /// Forwards the exception to ExceptionCaught subscribers. With no subscribers it does
        /// nothing.
        /// </summary>
        public void HandleException(Exception ex)
        {
            ExceptionCaught?.Invoke(this, new ExceptionEventArgs(ex));
        }

        /// <summary>
        /// Gets raised if a caught exception should be handled.
        /// </summary>
        public event EventHandler<ExceptionEventArgs> ExceptionCaught;
    }
}
