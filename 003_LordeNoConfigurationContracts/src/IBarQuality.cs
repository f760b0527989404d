/*
 * Ordered list of quality ranges for a bar. Ranges can be added fresh or from a master, deleted
 * with a bool result, or cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface IBarQuality
	{
		IList<IQualityRange> BarRanges { get; }
        IQualityRange AddNewBarRange();
        IQualityRange AddNewBarRange(IQualityRange master);
        bool DeleteBarRange(IQualityRange qualityRange);
        void ClearBarRanges();

        void Initialize(IBarQuality master);
	}
}
