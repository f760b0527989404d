/*
 * Tests AutoUpdater against a versions.xml and a release archive placed on the temporary share. A
 * check reads the list, refuses a list for another product, and offers test releases only when
 * internal releases are enabled. A download verifies the archive's hash, unzips the setup and
 * reports it as ready to install. Run subscribes to the updater's events and records every state.
 * Its Wait blocks until a check or download completes or a WrongFile or Failure state arrives,
 * then resets, so one Run serves both the check and the download. Hasher is also checked on its
 * own against fixed digests for a three-byte file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Ionic.Zip;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.AutoUpdate;
using Xunit;

namespace LordeNo.Tests.AutoUpdate
{
    [Collection("AutoUpdate")]
    public class AutoUpdaterTests
    {
        /// <summary>
        /// The tests put versions.xml under this share id, and the check finds it there.
        /// </summary>
        private const string UpdateShare = "update-info-share-id";
        /// <summary>
        /// 3.4.1 lies between the listed 3.3.0 and 3.6.0, so 3.6.0 counts as the newer version
        /// available.
        /// </summary>
        private static readonly Version Running = new Version(3, 4, 1, 0);

        /// <summary>
        /// The list holds a current 3.6.0 release with the given hash, a test 3.7.0, an old 3.2.0
        /// and an old test 3.3.0. Only the 3.6.0 entry is given a real hash. The others carry "-".
        /// </summary>
        private static string VersionList(string product, string setupHash)
        {
            return "<Versions Product=\"" + product + "\">"
                + "<CurrentVersion Version=\"3.6.0\" ShareId=\"setup-360\" FileName=\"LordeNo_3.6.0.zip\" Hash=\"" + setupHash + "\">Faster</CurrentVersion>"
                + "<TestVersion Version=\"3.7.0\" ShareId=\"setup-370\" FileName=\"LordeNo_3.7.0.zip\" Hash=\"-\">Try</TestVersion>"
                + "<OldVersions><CurrentVersion Version=\"3.2.0\" ShareId=\"setup-320\" FileName=\"LordeNo_3.2.0.zip\" Hash=\"-\">Old</CurrentVersion></OldVersions>"
                + "<OldTestVersions><TestVersion Version=\"3.3.0\" ShareId=\"setup-330\" FileName=\"LordeNo_3.3.0.zip\" Hash=\"-\">Old try</TestVersion></OldTestVersions>"
                + "</Versions>";
        }

        /// <summary>Puts a release archive with the setup on its share and returns the archive's hash.</summary>
        private static string PutSetup(AutoUpdateFolders folders)
        {
            // The archive is built under the root and then copied to the share, so the hash is
            // taken over exactly the bytes that get downloaded.
            var archive = Path.Combine(folders.Root, "LordeNo_3.6.0.zip");
            using (var zip = new ZipFile())
            {
                zip.AddEntry("LordeNoSetup.msi", "setup 3.6.0");
                zip.Save(archive);
            }
            var bytes = File.ReadAllBytes(archive);
            folders.PutOnShare("setup-360", "LordeNo_3.6.0.zip", bytes);
            // The Base64 text of the SHA-256 of the archive bytes, in the same form as the Hash
            // attribute. The first test puts this value into the version list.
            return Convert.ToBase64String(SHA256.Create().ComputeHash(bytes));
        }

        /// <summary>
        /// Collects the states and the download result of one updater, and signals Done whenever a
        /// step has ended.
        /// </summary>
        private sealed class Run
        {
            public readonly List<EUpdateState> States = new List<EUpdateState>();
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
            public DownloadUpdateCompletedEventArgs Completed;

            public Run(IAutoUpdater updater)
            {
                updater.StateChanged += (s, e) =>
                {
                    // The lock is there because the handlers may run on another thread than the
                    // test, which reads States after Wait.
                    lock (States) States.Add(e.UpdateState);
                    // WrongFile and Failure end a step without a completed event, so they must
                    // release Wait as well.
                    if (e.UpdateState == EUpdateState.WrongFile || e.UpdateState == EUpdateState.Failure)
                        Done.Set();
                };
                updater.CheckForUpdateCompleted += (s, e) => Done.Set();
                updater.DownloadUpdateCompleted += (s, e) => { Completed = e; Done.Set(); };
            }

            public void Wait()
            {
                // Fails the test after 20 seconds instead of letting it hang.
                Assert.True(Done.Wait(TimeSpan.FromSeconds(20)));
                // Without the reset, the next Wait would return at once with the signal left over
                // from this step.
                Done.Reset();
            }
        }

        private static IConfigurationManager Filled(bool internalReleases)
        {
            return TestConfiguration.Create("Ada", "Lovelace", "ada@example.com", "Engines", internalReleases);
        }

        [Fact]
        public void CheckOffersTheNewerVersionAndDownloadsACheckedSetup()
        {
            using (var folders = new AutoUpdateFolders())
            {
                folders.PutOnShare(UpdateShare, "versions.xml", Encoding.UTF8.GetBytes(VersionList("LordeNo", PutSetup(folders))));
                var updater = new AutoUpdater(Filled(false), Running, false);
                var run = new Run(updater);

                updater.CheckForUpdate();
                run.Wait();
                Assert.True(updater.IsNewerVersionAvailable);
                // The current 3.6.0 release comes first in the list. The theory below shows the
                // full order: current, test, old, old test.
                var release = updater.AvailableReleasesForDownload.First();
                Assert.Equal(new Version(3, 6, 0), release.Version);
                Assert.Equal("Faster", release.ReleaseNotes);

                updater.DownloadUpdate(release);
                run.Wait();

                // The whole sequence of a successful check and download, including the unzip step
                // that follows the hash check.
                Assert.Equal(new[] { EUpdateState.CheckingForUpdate, EUpdateState.DownloadAvailable, EUpdateState.DownloadingUpdate,
                    EUpdateState.UpdateDownloaded, EUpdateState.Unzipping, EUpdateState.ReadyToInstall }, run.States.ToArray());
                Assert.True(run.Completed.IsAutomaticInstallationOffered);
                Assert.Equal("LordeNoSetup.msi", Path.GetFileName(run.Completed.PathToExtractedSetup));
                Assert.Equal("setup 3.6.0", File.ReadAllText(run.Completed.PathToExtractedSetup));
                // The folder with the extracted setup is deleted here, because disposing the
                // folders removes only their own root.
                Directory.Delete(Path.GetDirectoryName(run.Completed.PathToExtractedSetup), true);
            }
        }

        /// <summary>
        /// Without internal releases only the current and the old current release are listed. With
        /// them, each test release follows its non-test counterpart.
        /// </summary>
        [Theory]
        [InlineData(false, new[] { "3.6.0", "3.2.0" })]
        [InlineData(true, new[] { "3.6.0", "3.7.0", "3.2.0", "3.3.0" })]
        public void TestReleasesAreListedOnlyWithInternalReleases(bool internalReleases, string[] expected)
        {
            using (var folders = new AutoUpdateFolders())
            {
                folders.PutOnShare(UpdateShare, "versions.xml", Encoding.UTF8.GetBytes(VersionList("LordeNo", "-")));
                var updater = new AutoUpdater(Filled(internalReleases), Running, false);
                var run = new Run(updater);

                updater.CheckForUpdate();
                run.Wait();

                Assert.Equal(expected, updater.AvailableReleasesForDownload.Select(r => r.Version.ToString()).ToArray());
                // IsTestRelease must be true exactly for 3.7.0 and 3.3.0.
                Assert.Equal(expected.Select(v => v == "3.7.0" || v == "3.3.0").ToArray(), updater.AvailableReleasesForDownload.Select(r => r.IsTestRelease).ToArray());
            }
        }

        [Fact]
        public void AnotherProductsListIsRefused()
        {
            using (var folders = new AutoUpdateFolders())
            {
                // The Product attribute names another product than the one the updater expects.
                folders.PutOnShare(UpdateShare, "versions.xml", Encoding.UTF8.GetBytes(VersionList("OtherProduct", "-")));
                var updater = new AutoUpdater(Filled(true), Running, false);
                var run = new Run(updater);

                updater.CheckForUpdate();
                run.Wait();

                // Wait returned on this Failure state, and no release was taken from the refused
                // list.
                Assert.Equal(EUpdateState.Failure, run.States.Last());
                Assert.Empty(updater.AvailableReleasesForDownload);
            }
        }

        [Fact]
        public void ASetupWithAnotherHashIsRefused()
        {
            using (var folders = new AutoUpdateFolders())
            {
                PutSetup(folders);
                // This hash differs from the hash of the archive that PutSetup puts on the share,
                // so the download must be refused.
                folders.PutOnShare(UpdateShare, "versions.xml", Encoding.UTF8.GetBytes(VersionList("LordeNo", "ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=")));
                var updater = new AutoUpdater(Filled(false), Running, false);
                var run = new Run(updater);
                updater.CheckForUpdate();
                run.Wait();
                var release = updater.AvailableReleasesForDownload.First();

                updater.DownloadUpdate(release);
                run.Wait();

                // The completed event is not raised, so Completed stays null. Wait was released by
                // the WrongFile state.
                Assert.Equal(EUpdateState.WrongFile, run.States.Last());
                Assert.Null(run.Completed);
                // The archive with the wrong hash must not be left in the download folder. The now
                // empty folder is removed next.
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "LordeNo", "3.6.0", "LordeNo_3.6.0.zip")));
                Directory.Delete(Path.Combine(Path.GetTempPath(), "LordeNo", "3.6.0"), true);
            }
        }

        [Fact]
        public void ADownloadWithoutUserDataIsNotStarted()
        {
            using (var folders = new AutoUpdateFolders())
            {
                folders.PutOnShare(UpdateShare, "versions.xml", Encoding.UTF8.GetBytes(VersionList("LordeNo", "-")));
                // A configuration with empty user data.
                var updater = new AutoUpdater(TestConfiguration.Create("", "", "", "", false), Running, false);
                var run = new Run(updater);
                updater.CheckForUpdate();
                run.Wait();

                // There is no Wait here. The NotConfigured state must already be recorded when
                // DownloadUpdate returns.
                updater.DownloadUpdate(updater.AvailableReleasesForDownload.First());

                // No DownloadingUpdate state follows, so the download never started.
                Assert.Equal(new[] { EUpdateState.CheckingForUpdate, EUpdateState.DownloadAvailable, EUpdateState.NotConfigured }, run.States.ToArray());
            }
        }

        [Theory]
        [InlineData(HashType.SHA256, "ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=")]
        [InlineData(HashType.SHA384, "ywB1P0WjXou1oD1pmsZQBycsMqsO3tFjGotgWkP/W+2AhgcroefMI1i67KE0yCWn")]
        [InlineData(HashType.SHA512, "3a81oZNherrMQXNJriBBMRLm+k6JqX6iCp7u5ktV05ohkpkqJ0/BqDa6PCOj/uu9RU1EI2Q86A4qmslPpUyknw==")]
        public void HasherGivesTheKnownBase64Digest(HashType type, string digest)
        {
            // File.WriteAllText writes "abc" as UTF-8 without a byte order mark, so the file holds
            // exactly three bytes.
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            try
            {
                // HashFile returns the digest as Base64, the same form as the list's Hash
                // attribute.
                Assert.Equal(digest, Hasher.HashFile(file, type));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
