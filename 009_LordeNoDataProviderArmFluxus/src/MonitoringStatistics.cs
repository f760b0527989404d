/*
 * Accumulates monitoring counters for data points read, read errors and retriggers, and notifies
 * subscribers through Changed after each increment. The counters grow only through the Add
 * methods. The last scan time is overwritten without raising an event, and faked data points are
 * never set here.
 */
using System;
using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider.ArmFluxus
{
    class MonitoringStatistics : IMonitoringStatistics
    {
        public void AddReadDataPoints(uint addThis)
        {
            ReadDataPoints += addThis;
            FireChanged();
        }

        public void AddReadErrors(uint addThis)
        {
            ReadErrors += addThis;
            FireChanged();
        }

        public void AddRetriggers(uint addThis)
        {
            Retriggers += addThis;
            FireChanged();
        }

        public void SetLastScanElapsed(uint elapsed)
        {
            // Unlike the counters, this replaces the stored value and does not raise Changed.
            LastScanElapsed = elapsed;
        }

        public uint ReadDataPoints
        {
            get;
            private set;
        }

        public uint FakedDataPoints
        {
            get;
            private set;
        }

        /// <summary>
        /// Reported as unsupported, matching FakedDataPoints never being assigned and staying at
        /// zero.
        /// </summary>
        public bool IsFakedDataPointsSupported
        {
            get
            {
                return false;
            }
        }

        public uint ReadErrors
        {
            get;
            private set;
        }

        public uint LastScanElapsed
        {
            get;
            private set;
        }

        public bool IsLastScanElapsedSupported
        {
            get
            {
                // LastScanElapsed is still stored by SetLastScanElapsed, but consumers are told it
                // is unsupported.
                return false;
            }
        }

        public uint Retriggers
        {
            get;
            private set;
        }

        #region Events

        public event EventHandler Changed;
        void FireChanged()
        {
            if (null == Changed)
                return;

            Changed(this, EventArgs.Empty);
        }

        #endregion
    }
}
