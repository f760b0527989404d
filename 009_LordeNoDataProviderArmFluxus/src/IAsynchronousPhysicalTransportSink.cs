/*
 * Callbacks for an asynchronous transport; PacketSent and PacketReceived report how many bytes
 * moved.
 */
namespace LordeNo.DataProvider.ArmFluxus {
	public interface IAsynchronousPhysicalTransportSink {
		void SendData(byte[] data);
		void ReceiveData();
		void AwaitData();
		void Cancel();
		void PacketSent(int bytesSent);
		void PacketReceived(int bytesReceived);
	}
}
