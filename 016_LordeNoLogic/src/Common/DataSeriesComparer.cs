using System;
using System.Collections.Generic;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.Common
{
    /// <summary>
    /// Orders data series by channel, then by logger column, so the series of one channel stand
    /// together in a table.
    /// </summary>
    public class DataSeriesComparer : IComparer<ILogicDataSeries>
    {
        public int Compare(ILogicDataSeries x, ILogicDataSeries y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;

            int result = string.Compare(x.Channel.ChannelID, y.Channel.ChannelID, StringComparison.Ordinal);
            if (result != 0)
                return result;

            result = x.LoggerColId.CompareTo(y.LoggerColId);
            if (result != 0)
                return result;

            return x.Id.CompareTo(y.Id);
        }
    }
}
