/*
 * Cause given when a transport reports that its connection ended.
 */
namespace LordeNo.DataProvider.ArmFluxus.Contracts {
	public enum DisconnectReason:int {
		Intended = 0,
		ProtocolViolation = 1,
		ClosedByDevice = 2,
		DeviceLost = 3
	}
}
