/*
 * Receives connection state, progress in per-mille, timestamped measurement bytes and monitoring
 * mode; every member except SetMonitoringState names the sending IArmFluxus.
 */
using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider.ArmFluxus.Contracts {
	public interface IArmFluxusSink {
		void ConnectionStateChanged(IArmFluxus sender, EConnectionState state);
		void NotifyProgress(IArmFluxus sender, ProgressKind kind, int perMille);
		void ReportMeasureData(IArmFluxus sender, System.DateTime timestamp, byte[] data);
		void SetMonitoringState(MonitoringMode mode);
	}
}
