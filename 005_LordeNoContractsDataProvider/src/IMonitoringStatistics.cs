/*
 * Monitoring counters exposed by IDeviceControl. Two of the values have support flags, so check
 * those flags before showing faked data points or the last scan time.
 */
using System;

namespace LordeNo.Contracts.DataProvider
{
    public interface IMonitoringStatistics
    {
        uint ReadDataPoints { get; }
        uint FakedDataPoints { get; }
        bool IsFakedDataPointsSupported { get; }
        uint ReadErrors { get; }
        uint LastScanElapsed { get; }
        bool IsLastScanElapsedSupported { get; }
        uint Retriggers { get; }

        event EventHandler Changed;
    }
}
