using System;
using System.IO;

namespace LordeNo.Tests.AutoUpdate
{
    /// <summary>
    /// Points the local ShareFile stand-in (LORDENO_SHAREFILE_DIR) and, under Mono, LocalApplicationData
    /// (XDG_DATA_HOME, where the report logs live) at a fresh temporary folder; both are put back on Dispose.
    /// </summary>
    internal sealed class AutoUpdateFolders : IDisposable
    {
        private readonly string m_OldShare = Environment.GetEnvironmentVariable("LORDENO_SHAREFILE_DIR");
        private readonly string m_OldData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        internal AutoUpdateFolders()
        {
            Root = Path.Combine(Path.GetTempPath(), "LordeNoAutoUpdateTests", Guid.NewGuid().ToString("N"));
            Share = Path.Combine(Root, "share");
            Directory.CreateDirectory(Share);
            Environment.SetEnvironmentVariable("LORDENO_SHAREFILE_DIR", Share);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            Logs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TELVETIA GmbH", "LordeNo", "Logs");
        }

        internal string Root { get; private set; }

        internal string Share { get; private set; }

        internal string Logs { get; private set; }

        /// <summary>Puts a file into the share folder of the given id.</summary>
        internal string PutOnShare(string shareId, string fileName, byte[] content)
        {
            var folder = Path.Combine(Share, shareId);
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, fileName);
            File.WriteAllBytes(path, content);
            return path;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("LORDENO_SHAREFILE_DIR", m_OldShare);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_OldData);
            Directory.Delete(Root, true);
        }
    }
}
