// Stand-in for the ShareFile API client (not served): the Shares entity with the members 017 calls, on local folders.
using System;
using System.IO;
using ShareFile.Api.Models;

namespace ShareFile.Api.Client.Entities
{
    public class SharesEntity
    {
        public Uri GetEntityUriFromId(string id)
        {
            return LocalShare.FolderOf(id);
        }

        /// <summary>Registers a recipient; the local share needs none, so only a new alias id is handed out.</summary>
        public IQuery<ShareAlias> CreateRecipients(Uri parentUrl, string email, string firstName, string lastName, string company)
        {
            return new Query<ShareAlias>(() => new ShareAlias { Id = Guid.NewGuid().ToString(), Email = email });
        }

        /// <summary>Reads the file the share folder holds.</summary>
        public IQuery<Stream> DownloadWithAlias(Uri url, string aliasId, string itemId, bool redirect)
        {
            return new Query<Stream>(() => LocalShare.OpenSingleFile(url));
        }
    }
}
