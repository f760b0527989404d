using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GardeVik.Tools.TraceLog;
using Ionic.Zip;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;

#pragma warning disable 1591

namespace LordeNo.Logic.AutoUpdate
{
    /// <summary>
    /// Reads the product's version list from the update share and downloads a chosen release: the file is
    /// checked against the hash of the list and unpacked next to itself. Checks and downloads run on a worker
    /// thread; each step is reported through StateChanged.
    /// </summary>
    public class AutoUpdater : IAutoUpdater
    {
        private static readonly Source s_Log = new Source("Logic.AutoUpdater");

        /// <summary>
        /// Name of the setup inside a release archive.
        /// </summary>
        private const string SetupFileName = "LordeNoSetup.msi";

        private readonly IConfigurationManager m_ConfigManager;
        private readonly ISharefileExchanger m_Downloader;
        private List<AutoUpdateXml> m_Releases;

        public AutoUpdater(IConfigurationManager configManager, Version currentVersion, bool isLordeNoReader)
        {
            // Set first, because it selects the application id and the update share.
            ApiFileDownloaderConstants.IsLordeNoReader = isLordeNoReader;
            m_ConfigManager = configManager;
            m_Downloader = new ApiFileDownloader(configManager);
            m_Releases = new List<AutoUpdateXml>();
            CurrentVersion = currentVersion;
        }

        public Version CurrentVersion { get; private set; }

        public bool IsNewerVersionAvailable
        {
            get { return m_Releases.Any(release => release.NewerVersionAvailable(CurrentVersion)); }
        }

        /// <summary>
        /// The releases of the last successful check: newer ones and older ones (downgrades).
        /// </summary>
        public IEnumerable<IAutoUpdateInfo> AvailableReleasesForDownload
        {
            get { return m_Releases; }
        }

        public event EventHandler<UpdateStateEventArgs> StateChanged;

        public event EventHandler<DownloadUpdateCompletedEventArgs> DownloadUpdateCompleted;

        public event EventHandler<UpdateStateEventArgs> CheckForUpdateCompleted;

        private IUpdateConfig UpdateConfig
        {
            get { return m_ConfigManager.CurrentConfiguration.GlobalConfig.UpdateConfig; }
        }

        /// <summary>
        /// Test releases are listed only when internal releases are switched on. The check needs no user data:
        /// the downloader registers anonymous values for the update share.
        /// </summary>
        public void CheckForUpdate()
        {
            ChangeState(EUpdateState.CheckingForUpdate);
            var includeTestVersions = UpdateConfig.CheckForInternalReleases;
            Task.Run(() =>
            {
                var state = EUpdateState.Failure;
                try
                {
                    var xmlStream = m_Downloader.DownloadToStream(ApiFileDownloaderConstants.UpdateXmlShareId);
                    var releases = AutoUpdateXml.Parse(xmlStream, ApiFileDownloaderConstants.LordeNoApplicationId, includeTestVersions);
                    if (releases != null)
                    {
                        m_Releases = releases;
                        // Any release other than the running one is offered, older ones as downgrades.
                        state = releases.Any(release => !IsCurrentRelease(release)) ? EUpdateState.DownloadAvailable : EUpdateState.UpToDate;
                    }
                }
                catch (Exception ex)
                {
                    s_Log.LogError(string.Format("CheckForUpdate failed: {0}", ex));
                }
                ChangeState(state);
                CheckForUpdateCompleted?.Invoke(this, new UpdateStateEventArgs(state));
            });
        }

        /// <summary>
        /// Downloads into a temporary folder and offers the setup for installation.
        /// </summary>
        public void DownloadUpdate(IAutoUpdateInfo versionForDownload)
        {
            var folder = Path.Combine(Path.GetTempPath(), "LordeNo", versionForDownload.Version.ToString());
            Download(versionForDownload, folder, EUpdateState.DownloadingUpdate, true);
        }

        /// <summary>
        /// Downloads into the chosen folder; the user installs it after removing the running version.
        /// </summary>
        public void DownloadDowngrade(IAutoUpdateInfo versionForDownload, string selectedSavePath)
        {
            Download(versionForDownload, selectedSavePath, EUpdateState.DownloadingDowngrade, false);
        }

        public void ChangeState(EUpdateState updateSate)
        {
            StateChanged?.Invoke(this, new UpdateStateEventArgs(updateSate));
        }

        public bool IsEmailAddressValid(string emailAddress)
        {
            return ApiFileDownloader.ValidateEmailAddress(emailAddress);
        }

        /// <summary>
        /// Setup shares are reached with the user's own data, so a download needs all four fields filled.
        /// A file whose hash differs from the list's is deleted and reported as WrongFile. An update goes
        /// UpdateDownloaded, Unzipping, ReadyToInstall; a downgrade Unzipping, DowngradeDownloaded.
        /// </summary>
        private void Download(IAutoUpdateInfo release, string folder, EUpdateState downloading, bool isUpdate)
        {
            var updateConfig = UpdateConfig;
            if (string.IsNullOrWhiteSpace(updateConfig.FirstName)
                || string.IsNullOrWhiteSpace(updateConfig.LastName)
                || string.IsNullOrWhiteSpace(updateConfig.EMail)
                || string.IsNullOrWhiteSpace(updateConfig.Company))
            {
                ChangeState(EUpdateState.NotConfigured);
                return;
            }

            ChangeState(downloading);
            Task.Run(() =>
            {
                try
                {
                    Directory.CreateDirectory(folder);
                    var file = Path.Combine(folder, release.FileName);
                    using (var source = m_Downloader.DownloadToStream(release.ShareId))
                    using (var target = File.Create(file))
                    {
                        source.CopyTo(target);
                    }
                    if (isUpdate)
                    {
                        ChangeState(EUpdateState.UpdateDownloaded);
                    }

                    if (Hasher.HashFile(file, HashType.SHA256) != release.Hash)
                    {
                        s_Log.LogError(string.Format("Download of {0}: hash does not match, file deleted", file));
                        File.Delete(file);
                        ChangeState(EUpdateState.WrongFile);
                        return;
                    }

                    ChangeState(EUpdateState.Unzipping);
                    using (var zip = ZipFile.Read(file))
                    {
                        zip.ExtractAll(folder, ExtractExistingFileAction.OverwriteSilently);
                    }

                    var state = isUpdate ? EUpdateState.ReadyToInstall : EUpdateState.DowngradeDownloaded;
                    ChangeState(state);
                    DownloadUpdateCompleted?.Invoke(this, new DownloadUpdateCompletedEventArgs(Path.Combine(folder, SetupFileName), isUpdate, state));
                }
                catch (Exception ex)
                {
                    s_Log.LogError(string.Format("Download of version {0} failed: {1}", release.Version, ex));
                    ChangeState(EUpdateState.Failure);
                }
            });
        }

        private bool IsCurrentRelease(IAutoUpdateInfo release)
        {
            return release.Version.Major == CurrentVersion.Major
                && release.Version.Minor == CurrentVersion.Minor
                && release.Version.Build == CurrentVersion.Build;
        }
    }
}
