/*
 * Base for transfer states that send whole packets through a synchronous physical transport and
 * receive complete packets back. It forwards the transport sink's calls to the subclass's own
 * SendData, Cancel and PacketReceived. Its SendPacket helper sends a packet and, by default,
 * restarts the answer time-out.
 */
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus
{
    abstract class SynchronousTransferState : TransferState, IPhysicalTransportSink
    {
        private readonly IPhysicalTransport m_PhysicalTransport;

        private static readonly Source s_Log = new Source("SyncTransfer");

        protected byte m_SessionId = 0;

        protected SynchronousTransferState(ITransferSink sink, IPhysicalTransport physicalTransport, int answerTimeout)
            : base(sink, answerTimeout)
        {
            m_PhysicalTransport = physicalTransport;
        }

        #region IPhysicalTransportSink members

        /// <summary>
        /// Explicit interface members route the transport's calls into the protected overrides of
        /// the subclass.
        /// </summary>
        void IPhysicalTransportSink.SendData(byte[] data)
        {
            SendData(data);
        }

        void IPhysicalTransportSink.Cancel()
        {
            Cancel();
        }

        void IPhysicalTransportSink.PacketReceived(byte[] packet)
        {
            PacketReceived(packet);
        }
        #endregion

        protected void SendPacket(byte[] packet, bool resetTimeout = true)
        {
            CheckDisposal();

            m_PhysicalTransport.SendPacket(packet);
            // With resetTimeout false, the packet is sent without arming the answer time-out.
            if (resetTimeout)
            {
                EnableTimeout();
            }
        }

        /// <summary>
        /// Receives each complete packet the transport delivers, rather than a byte count.
        /// </summary>
        protected abstract void PacketReceived(byte[] packet);
    }
}
