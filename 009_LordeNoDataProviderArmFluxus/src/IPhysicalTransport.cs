namespace LordeNo.DataProvider.ArmFluxus {
	/// <summary>
	/// Directional transports may offer a mechanism to return responses.
	/// Not every transport may require that, therefore another interface is offered.
	/// </summary>
    public interface IPhysicalTransport {
        /// <summary>
        /// One-way send; a transport that returns responses delivers them through a sink.
        /// </summary>
        void SendPacket(byte[] packet);
	}
}
