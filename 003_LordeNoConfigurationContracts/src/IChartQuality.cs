/*
 * Ordered list of quality ranges for a chart. Ranges can be added fresh or from a master, deleted
 * with a bool result, or cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface IChartQuality
	{
		IList<IQualityRange> ChartRanges { get; }
        IQualityRange AddNewChartRange();
        IQualityRange AddNewChartRange(IQualityRange master);
        bool DeleteChartRange(IQualityRange qualityRange);
		void ClearChartRanges();

        void Initialize(IChartQuality master);
	}
}
