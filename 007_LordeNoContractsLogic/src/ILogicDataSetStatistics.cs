/*
 * Computes statistics for a chosen set of series and exports them to a file or the clipboard,
 * reporting success as bool. Totals and CSV export need no series selection.
 */
namespace LordeNo.Contracts.Logic
{
    using System.Collections.Generic;

    public interface ILogicDataSetStatistics
    {
        IEnumerable<Statistics> Get(IEnumerable<ILogicDataSeries> seriesSelection);

        bool WriteToFile(string fileName, IEnumerable<ILogicDataSeries> seriesSelection);

        bool CopyToClipboard(IEnumerable<ILogicDataSeries> seriesSelection);

        IEnumerable<Total> Totals { get; }

        bool WriteCSVData(string fileName);
        bool CopyCSVDataToClipboard();
    }

}
