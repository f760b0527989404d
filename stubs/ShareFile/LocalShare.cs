// Stand-in for the ShareFile API client (not served): where the local "share" lives.
// The share is a folder on this machine, named by the environment variable LORDENO_SHAREFILE_DIR, or, when that is
// not set, "<LocalApplicationData>/LordeNo ShareFile". Each share or folder id is a subfolder of it, named by the
// id's letters, digits and '-', '_', '.' (so "<update-info-share-id>" is the folder "update-info-share-id").
// Uploads land in that subfolder; a download reads the single file a share subfolder holds (the first by name).
using System;
using System.IO;
using System.Linq;

namespace ShareFile.Api.Client
{
    internal static class LocalShare
    {
        internal const string FolderVariable = "LORDENO_SHAREFILE_DIR";

        internal static string Root
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(FolderVariable);
                return string.IsNullOrEmpty(folder)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LordeNo ShareFile")
                    : folder;
            }
        }

        internal static Uri FolderOf(string id)
        {
            var name = new string(id.Where(c => char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == '.').ToArray());
            return new Uri(Path.Combine(Path.GetFullPath(Root), name));
        }

        internal static Stream OpenSingleFile(Uri share)
        {
            var file = Directory.GetFiles(share.LocalPath).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
            if (file == null)
            {
                throw new FileNotFoundException("The share holds no file", share.LocalPath);
            }
            return new MemoryStream(File.ReadAllBytes(file));
        }
    }
}
