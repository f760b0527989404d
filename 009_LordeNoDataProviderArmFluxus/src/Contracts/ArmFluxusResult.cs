/*
 * Outcome passed first to every completion callback of the device interface.
 */
namespace LordeNo.DataProvider.ArmFluxus.Contracts {
	public enum ArmFluxusResult {
		Success,
		Failure,
		Timeout,
		NotConnected,
		Canceled,
		ProtocolViolation,
		DeviceLocked,
		UnsupportedState
	}
}
