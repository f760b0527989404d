/*
 * Recently used file-series entries kept in a list. Entries can be added fresh or from a master,
 * deleted with a bool result, or cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface IFileConfig
	{
        IList<IFileSeriesLRUEntryConfig> LRUs { get; }
        IFileSeriesLRUEntryConfig AddNewLRU();
        IFileSeriesLRUEntryConfig AddNewLRU(IFileSeriesLRUEntryConfig master);
        bool DeleteLRU(IFileSeriesLRUEntryConfig fileSeriesLRUEntryConfig);
        void ClearLRUs();
        void Initialize(IFileConfig master);
	}
}
