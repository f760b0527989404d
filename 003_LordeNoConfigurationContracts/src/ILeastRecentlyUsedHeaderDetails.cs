/*
 * List of earlier header details, each an IHeaderDetails. Entries can be added fresh or from a
 * master, deleted, or cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface ILeastRecentlyUsedHeaderDetails
	{
        IList<IHeaderDetails> HeaderInfos { get; }
        IHeaderDetails AddNewHeaderInfo();
        IHeaderDetails AddNewHeaderInfo(IHeaderDetails master);
        bool DeleteHeaderInfo(IHeaderDetails headerDetails);
        void ClearHeaderInfos();

        void Initialize(ILeastRecentlyUsedHeaderDetails master);
	}
}
