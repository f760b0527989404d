namespace LordeNo.DataProvider.ArmFluxus {
	// The transport sink is allowed to call to the data flow control among possibly other things.
	//
	// The sink methods must be aware that there is no guarantee that completion and asynchronous returns
	// come in the order they were called, e.g. a Read() may have been called to start waiting for incoming
	// data, but a subsequent Write() call may have returned before it. This particularity arises from the
	// examples provided to compile the software as well as from the general design of asynchronous APIs.
	public interface IPhysicalTransportSink {
		void SendData(byte[] data);
		void Cancel();
		/// <summary>
		/// This may arrive before an earlier send has completed, so do not assume it answers the
		/// last SendData call.
		/// </summary>
		void PacketReceived(byte[] packet);
	}
}
