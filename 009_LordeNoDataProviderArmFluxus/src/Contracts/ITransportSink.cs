using LordeNo.DataProvider.ArmFluxus.Contracts;

namespace LordeNo.DataProvider.ArmFluxus.Contracts {
	public interface ITransportSink {
		void Connected();
		/// <summary>
		/// Note that the Disconnected handler may be called under certain circumstances even when the user has not intended to
		/// close the connection. This can be caused by the fact that the packet sent to the instrument may have been a packet
		/// loss during the transfer.
		/// </summary>
		void Disconnected(DisconnectReason reason);
		void ReportProgress(ITransferState transferState);
		void ReportCompletion(ITransferState transferState);
		void DataReceived(byte[] data);
		/// <summary>
		/// This takes no transfer state, so the handler cannot tell from its arguments which
		/// transfer timed out.
		/// </summary>
		void ReportTimeout();
	}
}
