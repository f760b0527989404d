/*
 * Stage of a transfer: still running, completed or canceled.
 */
namespace LordeNo.DataProvider.ArmFluxus.Contracts {
	public enum TransferResult:int {
		InProgress		= 0,
		Completed		= 1,
		Canceled		= 2
	}
}
