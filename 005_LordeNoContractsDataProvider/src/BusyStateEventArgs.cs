/*
 * Event payload carrying a busy state, set at construction and read-only afterwards.
 */
using System;

namespace LordeNo.Contracts.DataProvider
{
    public class BusyStateEventArgs : EventArgs
    {
        public BusyStateEventArgs(BusyState busyState)
        {
            this.BusyState = busyState;
        }

        public BusyState BusyState { get; private set; }
    }
}
