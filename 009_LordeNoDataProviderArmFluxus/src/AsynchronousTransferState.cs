/*
 * Adapts an asynchronous physical transport to TransferState: the transport's sink callbacks are
 * forwarded to the inherited SendData and Cancel or to abstract hooks that subclasses implement.
 * Subclasses start each transfer through BeginSendPacket or BeginReceivePacket, which check
 * disposal, hand the buffer to the transport and arm the answer timeout under one shared lock. A
 * send always arms the timeout. A receive arms it only after AwaitData has been called, and that
 * call also switches AnswerTimeout to TcpReceiveTimeout.
 */
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus
{
    // Template method to implement sending data packages.
    abstract class AsynchronousTransferState : TransferState, IAsynchronousPhysicalTransportSink
    {
        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.AsynchronousTransferState");

        private readonly IAsynchronousPhysicalTransport m_PhysicalTransport;
        /// <summary>
        /// Set only by AwaitData; until then, receives are started without arming the timeout.
        /// </summary>
        private bool m_AwaitingData;
        /// <summary>
        /// Guards the disposal check, the transport call and the timeout arming, so these three
        /// steps run together.
        /// </summary>
        private object m_SyncRoot;

        protected abstract void ReceiveData();
        protected abstract void PacketSent(int offset);
        protected abstract void PacketReceived(int offset);

        protected AsynchronousTransferState(ITransferSink sink, IAsynchronousPhysicalTransport physicalTransport, int answerTimeout)
            : base(sink, answerTimeout) 
        {
            m_SyncRoot = new object();
            m_PhysicalTransport = physicalTransport;
        }

        void IAsynchronousPhysicalTransportSink.SendData(byte[] data)
        {
            SendData(data);
        }

        void IAsynchronousPhysicalTransportSink.ReceiveData()
        {
            ReceiveData();
        }

        void IAsynchronousPhysicalTransportSink.AwaitData()
        {
            // From here on, every BeginReceivePacket call also re-arms the timeout.
            m_AwaitingData = true;
            EnableTimeout();
            AnswerTimeout = TcpReceiveTimeout;
        }

        void IAsynchronousPhysicalTransportSink.Cancel()
        {
            Cancel();
        }

        void IAsynchronousPhysicalTransportSink.PacketSent(int offset)
        {
            PacketSent(offset);
        }

        void IAsynchronousPhysicalTransportSink.PacketReceived(int offset)
        {
            PacketReceived(offset);
        }

        protected void BeginSendPacket(byte[] data, int offset, int size)
        {
            lock (m_SyncRoot)
            {
                CheckDisposal();
                m_PhysicalTransport.BeginSendPacket(data, offset, size);
                EnableTimeout();
            }
        }

        protected void BeginReceivePacket(byte[] data, int offset, int size)
        {
            lock (m_SyncRoot)
            {
                CheckDisposal();
                m_PhysicalTransport.BeginReceivePacket(data, offset, size);
                // Receives begun before AwaitData run without a timeout.
                if (m_AwaitingData)
                {
                    EnableTimeout();
                }
            }
        }
    }
}
