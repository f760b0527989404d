/*
 * Polls the device for measurement results on a timer and forwards each returned data set to the
 * owning ArmFluxus. Start issues one read. If the mode set through MonitoringMode is still
 * Starting, it forwards the data, reports Running and arms the timer, and each tick then issues
 * another read. A failed or empty read during polling disarms the timer and reports Stopped to the
 * owner. Dispose releases the timer.
 */
using System;
using System.Threading;
using LordeNo.DataProvider.ArmFluxus.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus
{
    internal class LiveScan : IDisposable
    {
        #region Fields
        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.LiveScan");

        private bool m_Disposed;
        private object m_SyncRoot;

        private ArmFluxus m_Fluxus;

        private Timer m_MonitoringTimer;
        /// <summary>
        /// Counts polling reads whose callbacks have not returned yet. A tick starts a new read
        /// only while this is at most 1.
        /// </summary>
        private int m_ActiveMonitoringCommands;

        private LordeNo.Contracts.DataProvider.MonitoringMode m_MonitoringMode;
        #endregion

        #region Constructor\Destructor
        public LiveScan(ArmFluxus fluxus)
        {
            m_Fluxus = fluxus;

            m_SyncRoot = new object();

            m_MonitoringMode = LordeNo.Contracts.DataProvider.MonitoringMode.Stopped;

            // Created without a due time, so no tick fires until Start arms it.
            m_MonitoringTimer = new Timer(HandleMonitoringTimer);

            m_ActiveMonitoringCommands = 0;
        }

        ~LiveScan()
        {
            Dispose(false);
        }

        private void Dispose(bool disposing)
        {
            if(m_Disposed)
            { 
                return;
            }

            // The timer is only disposed when called from Dispose, not from the finalizer.
            // m_Disposed makes repeated calls do nothing.
            if(disposing)
            {
                m_MonitoringTimer.Dispose();
            }

            m_Disposed = true;
        }
        #endregion

        #region Methods
        public void Dispose()
        {
            lock (m_SyncRoot)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
        #endregion

        #region Properties
        internal LordeNo.Contracts.DataProvider.MonitoringMode MonitoringMode { set { m_MonitoringMode = value; } }
        #endregion

        #region Methods
        public void Start(int frequency, Action <ArmFluxusResult, LordeNo.Contracts.DataProvider.MonitoringMode> completed)
        {
            m_Fluxus.GetMeasureResults(delegate(ArmFluxusResult result, byte[] resultData)
            {
                // A failure reports Stopped. When the mode is no longer Starting, completed is
                // never called.
                if(ArmFluxusResult.Success != result || null == resultData)
                {
                    completed(result, LordeNo.Contracts.DataProvider.MonitoringMode.Stopped);
                    return;
                }

                if (LordeNo.Contracts.DataProvider.MonitoringMode.Starting == m_MonitoringMode)
                {
                    m_Fluxus.DataSetReceived(resultData);

                    completed(result, LordeNo.Contracts.DataProvider.MonitoringMode.Running);
                    // The value is used as both due time and period in milliseconds. A value of
                    // 1000 gives a first tick after one second and one tick per second after that.
                    m_MonitoringTimer.Change(frequency, frequency);
                }
            });
        }

        public void Stop()
        { 
            m_MonitoringTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        void HandleMonitoringTimer(object state)
        {
            if(m_ActiveMonitoringCommands <= 1)
            {
                Interlocked.Increment(ref m_ActiveMonitoringCommands);

                m_Fluxus.GetMeasureResults(delegate(ArmFluxusResult result, byte[] resultData)
                {
                    // Decremented before the result is checked, so a failed read also frees its
                    // slot.
                    Interlocked.Decrement(ref m_ActiveMonitoringCommands);

                    if (ArmFluxusResult.Success != result || null == resultData)
                    {
                        // Any failed or empty read is treated as a lost device. Polling stops and
                        // Stopped is reported.
                        Stop();
                        m_Fluxus.OnMonitoringChanged(LordeNo.Contracts.DataProvider.MonitoringMode.Stopped);

                        s_Log.LogError("Monitoring failed.");
                        return;
                    }

                    m_Fluxus.DataSetReceived(resultData);
                });
            }
        }
        #endregion
    }
}
