/*
 * Transfers streams by share id, and a progress listener can be set for reporting.
 */
using System.IO;

namespace LordeNo.Contracts.Logic
{
	public interface ISharefileExchanger
	{
		void SetProgressListener(IProgressListener listener);
		Stream DownloadToStream(string sendShareId);
		bool UploadStream(string requestShareId, Stream stream, string targetFileName);
	}
}
