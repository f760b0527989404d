/*
 * One recent file-series entry: file name, index, point count, channels string and a comment.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IFileSeriesLRUEntryConfig
	{
        string File { get; set; }
        int Index { get; set; }
        int Points { get; set; }
        string Channels { get; set; }
        string Comment { get; set; }
        void Initialize(IFileSeriesLRUEntryConfig master);
	}
}
