/*
 * Tests that ApplicationReportManager writes crash, feedback and log-dump reports as text files
 * into the logs folder, uploads the valid ones as one zip to the share folder and deletes them,
 * and shortens report titles for use in file names. Each test creates temporary folders through
 * AutoUpdateFolders and a manager through CreateManager, and disposes both. Disposing the folders
 * puts back the environment variables they changed. The "AutoUpdate" collection keeps xUnit from
 * running these tests in parallel with the other tests of that collection, which change the same
 * process-wide variables.
 */
using System;
using System.IO;
using System.Linq;
using GardeVik.Tools.TraceLog;
using Ionic.Zip;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.AutoUpdate;
using Xunit;

namespace LordeNo.Tests.AutoUpdate
{
    [Collection("AutoUpdate")]
    public class ApplicationReportTests
    {
        /// <summary>
        /// The error and warning written through this source are expected to show up in the crash
        /// report and in the log dump.
        /// </summary>
        private static readonly Source s_Log = new Source("Tests.ApplicationReport");

        private static ApplicationReportManager CreateManager()
        {
            // The user data is filled in so that the crash report's "User:" line can be checked.
            // Version 3.4.1 is passed as the running version.
            return new ApplicationReportManager(TestConfiguration.Create("Ada", "Lovelace", "ada@example.com", "Engines", false), new Version(3, 4, 1), false);
        }

        /// <summary>
        /// Only the success flag of OnProgressFinished is recorded. It stays null if the progress
        /// never finishes, and then Assert.True on it fails.
        /// </summary>
        private sealed class ProgressRecorder : IProgressListener
        {
            /// <summary>
            /// Null until OnProgressFinished is called.
            /// </summary>
            public bool? Finished;

            public void OnProgressStarted()
            {
            }

            public void OnProgress(int percentage)
            {
            }

            public void OnProgressFinished(bool success)
            {
                Finished = success;
            }
        }

        [Fact]
        public void CrashFeedbackAndDumpReportsAreWrittenToTheLogsFolder()
        {
            using (var folders = new AutoUpdateFolders())
            using (var manager = CreateManager())
            {
                // These are logged before any report is created, so that the crash report and the
                // dump can contain them.
                s_Log.LogError("pump 7 stalled");
                s_Log.LogWarning("pressure low");

                var crash = manager.CreateCrashReport(new InvalidOperationException("boom"));
                var feedback = manager.CreateFeedbackReport("Slow start", "It takes long.");
                Assert.True(manager.FileSaver.HandleReport(crash));
                Assert.True(manager.FileSaver.HandleReport(feedback));
                // The dump is expected only because of the LogError above, as the method's name
                // says.
                manager.DumpApplicationLogToFileIfItHasErrors();

                // Sorted by name, so the three names sharing the date prefix come out as Crash,
                // Dump, Feedback. The two reads below rely on that order.
                var files = Directory.GetFiles(folders.Logs).Select(Path.GetFileName).OrderBy(n => n).ToArray();
                // Month and day are not zero-padded, so the ninth day of a month gives "_9_" and
                // not "_09_".
                var day = string.Format("{0}_{1}_{2}_", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                Assert.Equal(new[] { day + "Crash - boom.txt", day + "Dump.txt", day + "Feedback - Slow start.txt" }, files);

                var crashText = File.ReadAllText(Path.Combine(folders.Logs, files[0]));
                Assert.Contains("Title: Crash - boom", crashText);
                Assert.Contains("User: Ada Lovelace ada@example.com Engines", crashText);
                Assert.Contains("System.InvalidOperationException: boom", crashText);
                Assert.Contains("pump 7 stalled", crashText);
                Assert.Contains("pressure low", File.ReadAllText(Path.Combine(folders.Logs, files[1])));
                Assert.True(manager.AreValidApplicationReportsAvailable);
            }
        }

        [Fact]
        public void ValidReportsAreZippedUploadedToTheShareAndDeleted()
        {
            using (var folders = new AutoUpdateFolders())
            using (var manager = CreateManager())
            {
                // The string overload of CreateCrashReport produces the title "Crash - first".
                manager.FileSaver.HandleReport(manager.CreateCrashReport("first"));
                manager.FileSaver.HandleReport(manager.CreateFeedbackReport("second", "text"));
                // A file that is not a report. It must be neither zipped nor deleted.
                File.WriteAllText(Path.Combine(folders.Logs, "notes.txt"), "not a report");
                var progress = new ProgressRecorder();

                manager.SendAndDeleteApplicationReportsIfFound(progress);

                // The upload goes into a subfolder of the share named by the folder id. Single
                // also fails if more than one archive was written.
                var uploaded = Directory.GetFiles(Path.Combine(folders.Share, "YOUR_SHAREFILE_FOLDER_ID")).Single();
                Assert.StartsWith("Diagnostics_", Path.GetFileName(uploaded));
                using (var zip = ZipFile.Read(uploaded))
                {
                    // Only the two reports are in the zip. notes.txt is left out.
                    Assert.Equal(2, zip.Entries.Count);
                    Assert.Contains(zip.Entries, e => e.FileName.EndsWith("Crash - first.txt"));
                }
                // Both reports are deleted after the upload, and only the foreign file remains.
                Assert.Equal(new[] { "notes.txt" }, Directory.GetFiles(folders.Logs).Select(Path.GetFileName).ToArray());
                Assert.True(progress.Finished);
                Assert.False(manager.AreValidApplicationReportsAvailable);
            }
        }

        [Fact]
        public void ReportTitlesAreMadeFileNameSafeAndShort()
        {
            using (new AutoUpdateFolders())
            using (var manager = CreateManager())
            {
                // The slash and the NUL character are dropped, which leaves the 38-character text
                // "pipeflow reading 0123456789 0123456789". Only its first 30 characters follow
                // the "Feedback - " prefix, giving 41 characters in all.
                var report = manager.CreateFeedbackReport("pipe/flow\0 reading 0123456789 0123456789", "text");

                Assert.Equal("Feedback - pipeflow reading 0123456789 01", report.Title);
            }
        }
    }
}
