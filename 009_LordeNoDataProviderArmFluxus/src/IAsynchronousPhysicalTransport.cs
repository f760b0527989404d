/*
 * Starts sending or receiving a packet within a buffer region.
 */
namespace LordeNo.DataProvider.ArmFluxus {
	public interface IAsynchronousPhysicalTransport {
		void BeginSendPacket(byte[] data, int offset, int size);
		void BeginReceivePacket(byte[] data, int offset, int size);
	}
}
