// Stand-in for the ShareFile API client (not served): ShareFileClient with the members 017 calls. The base URL is
// kept but never contacted; shares are local folders (see LocalShare.cs).
using System;
using ShareFile.Api.Client.Entities;
using ShareFile.Api.Client.FileSystem;
using ShareFile.Api.Client.Transfers;
using ShareFile.Api.Client.Transfers.Uploaders;

namespace ShareFile.Api.Client
{
    public class ShareFileClient
    {
        public ShareFileClient(string baseUri, object configuration)
        {
            BaseUri = new Uri(baseUri);
            Shares = new SharesEntity();
        }

        public Uri BaseUri { get; private set; }

        public SharesEntity Shares { get; private set; }

        public SyncUploaderBase GetFileUploader(UploadSpecificationRequest uploadSpecificationRequest, PlatformFileStream file)
        {
            return new SyncUploaderBase(uploadSpecificationRequest, file);
        }
    }

    /// <summary>A request that runs when executed.</summary>
    public interface IQuery<T>
    {
        T Execute();
    }

    internal class Query<T> : IQuery<T>
    {
        private readonly Func<T> m_Run;

        internal Query(Func<T> run)
        {
            m_Run = run;
        }

        public T Execute()
        {
            return m_Run();
        }
    }
}
