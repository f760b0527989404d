// Stand-in for the ShareFile API client (not served): upload types 017 uses; an upload copies the stream into the
// local share folder (see LocalShare.cs) and reports its progress.
using System;
using System.IO;
using ShareFile.Api.Client.FileSystem;
using ShareFile.Api.Models;

namespace ShareFile.Api.Client.FileSystem
{
    public class PlatformFileStream : IDisposable
    {
        /// <summary>
        /// fullPath is ignored here. The real stream keeps it.
        /// </summary>
        public PlatformFileStream(Stream stream, long length, string name, string fullPath)
        {
            Stream = stream;
            Length = length;
            Name = name;
        }

        public Stream Stream { get; private set; }

        public long Length { get; private set; }

        public string Name { get; private set; }

        public void Dispose()
        {
        }
    }
}

namespace ShareFile.Api.Client.Transfers
{
    public class UploadSpecificationRequest
    {
        /// <summary>
        /// The upload method is ignored, so every upload here is a plain copy.
        /// </summary>
        public UploadSpecificationRequest(string fileName, long fileSize, Uri parent, UploadMethod method)
        {
            FileName = fileName;
            FileSize = fileSize;
            Parent = parent;
        }

        public string FileName { get; private set; }

        public long FileSize { get; private set; }

        public Uri Parent { get; private set; }
    }

    public class TransferProgress
    {
        public long BytesTransferred { get; set; }

        public long TotalBytes { get; set; }

        public bool Complete { get; set; }
    }

    public class TransferEventArgs : EventArgs
    {
        public TransferProgress Progress { get; set; }
    }
}

namespace ShareFile.Api.Client.Transfers.Uploaders
{
    public class SyncUploaderBase
    {
        private readonly UploadSpecificationRequest m_Request;
        private readonly PlatformFileStream m_File;

        internal SyncUploaderBase(UploadSpecificationRequest request, PlatformFileStream file)
        {
            m_Request = request;
            m_File = file;
        }

        public event EventHandler<TransferEventArgs> OnTransferProgress;

        /// <summary>Copies the stream into the parent folder under the file name.</summary>
        public void Upload()
        {
            var folder = m_Request.Parent.LocalPath;
            Directory.CreateDirectory(folder);
            long done = 0;
            var buffer = new byte[81920];
            using (var target = File.Create(Path.Combine(folder, m_Request.FileName)))
            {
                int read;
                while ((read = m_File.Stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    target.Write(buffer, 0, read);
                    done += read;
                    Report(done, false);
                }
            }
            Report(done, true);
        }

        private void Report(long done, bool complete)
        {
            var handler = OnTransferProgress;
            if (handler != null)
            {
                handler(this, new TransferEventArgs { Progress = new TransferProgress { BytesTransferred = done, TotalBytes = m_File.Length, Complete = complete } });
            }
        }
    }
}
