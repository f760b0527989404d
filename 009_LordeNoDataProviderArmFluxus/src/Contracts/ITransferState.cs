/*
 * Snapshot of one transfer: its direction, result, total length and amount transferred so far.
 */
namespace LordeNo.DataProvider.ArmFluxus.Contracts {
	public interface ITransferState {
		TransferDirection Direction { get; }
		TransferResult Result { get; }
		uint TransferLength { get; }
		uint Transferred { get; }
	}
}
