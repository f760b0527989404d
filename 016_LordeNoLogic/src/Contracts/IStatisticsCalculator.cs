using System.Collections.Generic;

using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.Contracts
{
    /// <summary>
    /// Statistics of the shown series and the totals of a data set; Initialize comes first.
    /// </summary>
    public interface IStatisticsCalculator
    {
        void Initialize(ILogicDataSet logicDataSet);
        IEnumerable<Statistics> CalculateStatistics(IEnumerable<ILogicDataSeries> dataSeriesForStatistics);
        IEnumerable<Total> CalculateTotals();
    }
}
