/*
 * Receives transfer progress, completion, incoming data and timeouts; ITransportSink declares
 * these four members plus connection events.
 */
using LordeNo.DataProvider.ArmFluxus.Contracts;

namespace LordeNo.DataProvider.ArmFluxus {

	public interface ITransferSink {
		void ReportProgress(ITransferState state);
		void ReportCompletion(ITransferState state);
		void DataReceived(byte[] data);
		void ReportTimeout();
	}

}
