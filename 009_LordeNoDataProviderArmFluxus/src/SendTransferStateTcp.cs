/*
 * Sends one message as a 20-byte header announcing the payload length, followed by the payload in
 * fragments of at most 1400 bytes. SendData stores the payload and sends the header. Each
 * PacketSent callback advances the offset and sends the next fragment until the whole payload has
 * gone out, then completes the transfer. Receive operations throw, and a time-out cancels the
 * transfer and closes a TCP transport.
 */
using System;
using LordeNo.DataProvider.ArmFluxus.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus
{
    class SendTransferStateTcp : AsynchronousTransferState
    {
        private bool m_HeaderSent = false;
        /// <summary>
        /// Keep-alive is set and heart-beat is not for every header, since the constructor fixes
        /// both flags and nothing else changes them.
        /// </summary>
        private bool m_KeepAlive = true;
        private bool m_HeartBeat = false;

        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.SendTransferStateTcp");

        private static byte Version
        {
            get
            {
                // Version 1 is written into every header this class sends.
                return 1;
            }
        }

        public SendTransferStateTcp(
            ITransferSink sink,
            IAsynchronousPhysicalTransport physicalTransport,
            int answerTimeout = SendTimeout)
            : base(sink, physicalTransport, answerTimeout)
        {
            m_HeaderSent = false;
            m_KeepAlive = true;
            m_HeartBeat = false;
        }

        protected override TransferDirection Direction => TransferDirection.Send;

        protected override void SendData(byte[] data)
        {
            // A non-zero length means a send has already started, so each instance sends one
            // message.
            if (m_TransferLength != 0)
            {
                throw new InvalidOperationException("Send transfer already initiated!");
            }

            m_Data = data;
            m_Offset = 0;
            m_TransferLength = (uint)m_Data.Length;
            m_Transferred = 0;

            ReportProgress(this);

            //  create header
            byte[] header = CodecTcp.EncodeTcpHeader(Version, (uint)m_Data.Length, m_KeepAlive, m_HeartBeat);

            // send header first
            BeginSendPacket(header, 0, header.Length);
        }

        protected override void ReceiveData()
        {
            throw new InvalidOperationException("Send Transfer does not support receive operation!");
        }

        protected override void PacketSent(int bytesSent)
        {
            // data has been sent, so the timer is not required
            DisableTimeout();

            // The first completion belongs to the header, so its byte count is zeroed to keep
            // header bytes out of the payload offset and transferred count.
            if (!m_HeaderSent)
            {
                m_HeaderSent = true;
                bytesSent = 0;
            }

            m_Transferred += (uint)bytesSent;
            // Right after the header the offset is 0, so an empty payload completes here at once.
            if (m_Offset + bytesSent >= m_Data.Length)
            {
                // done
                CompleteTransfer(TransferResult.Completed);
                return;
            }
            else if (bytesSent != 0)
            {
                // The offset advances by the bytes actually sent, so a partial send resumes where
                // it stopped.
                m_Offset += bytesSent;
                ReportProgress(this);

            }
            int remaining = m_Data.Length - m_Offset;
            // A 3000-byte payload, for example, goes out as 1400, 1400 and 200 bytes.
            int toSend = Math.Min(remaining, CodecTcp.DataFragmentSize);
            BeginSendPacket(m_Data, m_Offset, toSend);
        }

        protected override void PacketReceived(int offset)
        {
            throw new InvalidOperationException("Send Transfer does not support receive operation!");
        }

        protected override void Cancel()
        {
            CompleteTransfer(TransferResult.Canceled);
        }

        protected override void TimedOut()
        {
            s_Log.LogWarning(string.Format("State with Id {0} time out!", Id));
            CompleteTransfer(TransferResult.Canceled);

            // Only a TransportTcp sink is closed; other sink types are left open.
            TransportTcp transport = m_Sink as TransportTcp;
            transport?.Close(DisconnectReason.DeviceLost);
        }
    }
}
