/*
 * Overrides of PacketReceived, Cancel and TimedOut implement the receiving side of a USB transfer.
 * Until a session is accepted, each incoming frame is treated as an open-session ping. Accepting
 * one allocates a buffer of the announced size and replies with EncodeOpenSessionAnswer. After
 * that, frames are decoded as data packets into that buffer and acked when they ask for it. The
 * finished buffer is passed to DataReceived. The session id, packet number, offset and data buffer
 * are inherited fields that CodecUsb updates by reference.
 */
using LordeNo.DataProvider.ArmFluxus.Contracts;
using GardeVik.Tools.TraceLog;
using System;

namespace LordeNo.DataProvider.ArmFluxus
{
    internal class ReceiveTransferStateUsb : SynchronousTransferState
    {
        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.ReceiveTransferStateUsb");

        /// <summary>
        /// Chooses how PacketReceived interprets the next frame. Cancel also sends only while it is
        /// set.
        /// </summary>
        private bool m_SessionAccepted;

        public ReceiveTransferStateUsb(ITransferSink sink, IPhysicalTransport physicalTransport, int answerTimeout = UsbReceiveTimeout) :
            base(sink, physicalTransport, answerTimeout) { }

        protected override TransferDirection Direction { get { return TransferDirection.Receive; } }

        protected override void SendData(byte[] data)
        {
            throw new InvalidOperationException("Receive Transfer does not support send operation!");
        }

        protected override void PacketReceived(byte[] packet)
        {
            if (m_SessionAccepted)
            {
                HandleDataPacket(packet);
            }
            else
            {
                HandleOpenSessionPing(packet);
            }
        }

        /// <summary>
        /// Sends a CancelSession ack only while a session is accepted, and clears the flag first,
        /// so a second call sends nothing. It does not end the transfer itself.
        /// </summary>
        protected override void Cancel()
        {
            if (m_SessionAccepted)
            {
                m_SessionAccepted = false;
                SendPacket(CodecUsb.EncodeAckPacket(m_SessionId, m_PacketNumber, CodecUsb.ControlBits.CancelSession), resetTimeout: true);
                s_Log.LogVerbose("Cancel Packet was sent");
            }
        }

        /// <summary>
        /// The receiving side does not retry: a timeout ends the transfer as canceled.
        /// </summary>
        protected override void TimedOut()
        {
            CompleteTransfer(TransferResult.Canceled);
        }

        private void HandleOpenSessionPing(byte[] packet)
        {
            byte sessionId;
            CodecUsb.ControlBits controlBits;
            uint blobSize;
            var result = CodecUsb.DecodeOpenSessionPing(packet, out sessionId, out controlBits, out blobSize);

            //<summary>
            //e.g packet is a cancelSessionAck
            //</summary>
            if (result != CodecUsb.DecodeResult.Success)
            {
                s_Log.LogError("not an open session packet, maybe a cancel session ack" + CodecUsb.BufferOut(packet));
                DisableTimeout();

                // The ack is decoded straight into m_PacketNumber, so the cancel ack sent next
                // carries the decoded number, or 0 when decoding failed.
                var ErrorCode = CodecUsb.DecodeAckPacket(packet, out sessionId, out m_PacketNumber, out controlBits);

                if (ErrorCode != CodecUsb.DecodeResult.Success)
                {
                    // Cancel sends only when the flag is set, so it is raised just before the
                    // call; Cancel clears it again.
                    m_SessionAccepted = true;
                    Cancel();
                    return;
                }
                else if ((controlBits & CodecUsb.ControlBits.CancelSession) != 0)
                {
                    CompleteTransfer(TransferResult.Canceled);
                    return;
                }
            }

            m_TransferLength = blobSize;

            //<summary>
            // CancelSession from BB
            //</summary>
            if (controlBits != CodecUsb.ControlBits.None)
            {
                s_Log.LogError(" OpenSessionPing not acceptable, sending cancel" + CodecUsb.BufferOut(packet));
                // The sender's session id is stored so the cancel ack is addressed to that
                // session.
                m_SessionId = sessionId;
                m_SessionAccepted = true;
                Cancel();
                return;
            }

            //<summary>
            //Open new Session
            //</summary>
            m_Data = new byte[blobSize];
            // The buffer sized from the ping also decides, inside DecodeDataPacket, which packet
            // must be the last one.
            m_SessionId = sessionId;
            ReportProgress(this);


            m_SessionAccepted = true;

            //<summary>
            //OpenSessionAnswer
            //</summary>
            if (m_SessionAccepted)
            {
                SendPacket(CodecUsb.EncodeOpenSessionAnswer(sessionId, blobSize), resetTimeout: true);
            }

            if (!m_SessionAccepted)
            {
                s_Log.LogError("Send OpenSessionAnswer with ControlBits.CancelSession.");
                SendPacket(CodecUsb.EncodeOpenSessionAnswer(sessionId, blobSize, CodecUsb.ControlBits.CancelSession), resetTimeout: true);
            }
        }

        /// <summary>
        /// Decodes into m_Data at m_Offset. A CRC error asks for a resend, unless the frame looks
        /// like a new open-session ping. Any other decode error cancels.
        /// </summary>
        private void HandleDataPacket(byte[] packet)
        {
            bool ackRequested, isLastPacket;
            var decodeResult = CodecUsb.DecodeDataPacket(packet, m_SessionId, ref m_PacketNumber, m_Data, ref m_Offset, out ackRequested, out isLastPacket);
            if (decodeResult != CodecUsb.DecodeResult.Success)
            {
                if (CodecUsb.DecodeResult.CrcError == decodeResult)
                {
                    s_Log.LogError("CrcError in DataPacket." + CodecUsb.BufferOut(packet));

                    DisableTimeout();

                    //<summary>
                    //prüfe auf openSession-Packet...
                    //</summary>
                    var valid = new byte[packet.Length];
                    // A frame with only zeros past its first 20 bytes has the shape of an
                    // open-session ping, so the session is dropped and the frame is handled as a
                    // ping.
                    bool isValid = true;

                    for (int i = 0; i < packet.Length; i++)
                    {
                        valid[i] = i < CodecUsb.OpenSessionPingSize + CodecUsb.CrcSize ? (byte)(packet[i] ^ packet[i]) : packet[i];
                        if (0 != valid[i])
                            isValid = false;
                    }

                    if (isValid)
                    {
                        m_SessionAccepted = false;
                        HandleOpenSessionPing(packet);
                        return;
                    }


                    // The resend request carries the number of the packet still expected.
                    SendPacket(CodecUsb.EncodeAckPacket(m_SessionId, m_PacketNumber, CodecUsb.ControlBits.ResendPacket), resetTimeout: true);
                }
                else
                {
                    s_Log.LogError("DataPacket could not be decoded." + CodecUsb.BufferOut(packet));
                    Cancel();
                }
                return;
            }

            m_Transferred = (uint)m_Offset;

            if (ackRequested)
            {
                var controlByte = CodecUsb.ControlBits.TransferOk;
                if (isLastPacket)
                    controlByte |= CodecUsb.ControlBits.TransferComplete;

                // DecodeDataPacket has already advanced m_PacketNumber, so minus one is the packet
                // just received. For example, after packet 0 it is 1, and the ack says 0.
                SendPacket(CodecUsb.EncodeAckPacket(m_SessionId, m_PacketNumber - 1, controlByte), resetTimeout: true);
            }

            if (isLastPacket)
            {
                // The transfer is marked completed before the data is handed on.
                CompleteTransfer(TransferResult.Completed);

                DataReceived(m_Data);

            }
            else
            {
                ReportProgress(this);
            }
        }
    }
}
