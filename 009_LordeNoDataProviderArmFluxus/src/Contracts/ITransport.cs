/*
 * Moves raw bytes to the device; SendData returns an ITransferState for following the send, and
 * events go to the sink set by Bind.
 */
using System;
using LordeNo.DataProvider.ArmFluxus.Contracts;
using LordeNo.Contracts.DataProvider.ConnectionSettings;

namespace LordeNo.DataProvider.ArmFluxus.Contracts {
	public interface ITransport : IDisposable {
		void Bind(ITransportSink sink);
		void Unbind();

		void Open(IConnectionSettings parameters);
		void Close();

		ITransferState SendData(byte[] data);

		void Cancel();

		int SendSpeed { get; }
		int ReceiveSpeed { get; }
	}
}
