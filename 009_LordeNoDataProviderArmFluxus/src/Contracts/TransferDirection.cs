/*
 * Tells whether a transfer state describes sending or receiving.
 */
namespace LordeNo.DataProvider.ArmFluxus.Contracts {
	public enum TransferDirection:int {
		Send			= 0,
		Receive			= 1
	}
}
