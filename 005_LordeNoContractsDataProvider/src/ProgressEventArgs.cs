/*
 * Progress payload for IDeviceControl.Progress. The amount is given in tenths of a percent, so
 * 1000 means complete and 455 means 45.5 percent.
 */
using System;

namespace LordeNo.Contracts.DataProvider
{
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(
            ProgressKind kind,
            int tenthOfPercent)
        {
            Kind = kind;
            TenthOfPercentage = tenthOfPercent;
        }

        public ProgressKind Kind { get; private set; }
        public int TenthOfPercentage { get; private set; }
    }
}
