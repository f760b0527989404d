/*
 * Payload for IDeviceControl.MonitoringChanged: the new monitoring mode and why it changed, such
 * as a lost connection. Both values are fixed at construction.
 */
using System;

namespace LordeNo.Contracts.DataProvider
{
    public class MonitoringChangedEventArgs : EventArgs
    {
        public MonitoringChangedEventArgs(MonitoringMode mode, MonitoringChangedReason reason)
        {
            Mode = mode;
            Reason = reason;
        }

        public MonitoringMode Mode { get; private set; }
        public MonitoringChangedReason Reason { get; private set; }
    }
}
