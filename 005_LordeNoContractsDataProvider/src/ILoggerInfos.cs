/*
 * Logger fill status: remaining capacity as a percent and as a time, plus a flag for whether the
 * times are valid.
 */
using System;

namespace LordeNo.Contracts.DataProvider
{
    public interface ILoggerInfos
    {
        double RemainingCapacityPercent { get; }
        TimeSpan RemainingTimeToFull { get; }
        bool ContainsValidTimes { get; }
    }
}
