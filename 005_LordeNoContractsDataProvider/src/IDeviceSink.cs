using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider.Contracts
{
    /// <summary>
    /// Receives the notifications of the IDevice it is bound to; sender is that device.
    /// </summary>
    public interface IDeviceSink
    {
        void ConnectionStateChanged(IDevice sender, EConnectionState state);
        void MonitoringChanged(IDevice sender, MonitoringMode mode, MonitoringChangedReason reason);

        /// <summary>
        /// perMille runs from 0 to 1000.
        /// </summary>
        void ReportProgress(IDevice sender, ProgressKind kind, int perMille);
    }
}
