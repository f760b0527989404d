/*
 * Implements the sending side of a USB transfer. SendData takes a new session id and sends an
 * open-session ping, and a valid answer switches to data packets. Each data packet goes out only
 * after the ack for the previous one, until the packet marked last is acknowledged with
 * TransferComplete. The offset and packet number from before each data packet are saved, so
 * ResendPacket can rebuild that packet on a timeout or a resend request, within per-packet and
 * total limits. Before acceptance, frames with only zeros after their sixth byte, or frames
 * starting with FCOS, make the ping go out again.
 */
using System;
using System.Linq;
using LordeNo.DataProvider.ArmFluxus.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus
{
    internal class SendTransferStateUsb : SynchronousTransferState
    {
        /// <summary>
        /// Defaults for the limits that ResendPacket checks.
        /// </summary>
        private const int MaxPacketResendsTotal = 1000;
        private const int MaxSinglePacketResend = 3;

        //<summary>
        //Sessionid 
        //</summary>
        private static byte s_NextSessionId;
        private static readonly Source s_Log;

        //<summry>
        //Zustand variabl 
        //</summary>
        private bool m_SessionAccepted;
        private bool m_LastDataPacketSent;
        /// <summary>
        /// Offset and packet number from before the latest data packet was encoded. ResendPacket
        /// restores them to rebuild that packet.
        /// </summary>
        private int m_LastSendOffset;
        private int m_LastSendPacketNumber;
        /// <summary>
        /// Counts every resend made by ResendPacket over the whole transfer; SendData resets it.
        /// </summary>
        private int m_TotalResendPacketsCount;
        /// <summary>
        /// Counts resends of the current packet; it resets whenever a new data packet goes out.
        /// </summary>
        private int m_SinglePacketResendCount;
        private readonly int m_MaxPacketResendsTotal;
        private readonly int m_MaxSinglePacketResend;

        /// <summary>
        /// Restarts session numbering at 1. The static constructor calls it, and the counter is
        /// shared by all instances.
        /// </summary>
        public static void Reset()
        {
            s_NextSessionId = 1;
        }

        /// <summary>
        /// Hands out ids 1 to 15 in turn and never 0: after 15 the counter reaches 16 and wraps to
        /// 1. This matches the 4-bit session field in the packet header.
        /// </summary>
        private static byte NewSessionId
        {
            get
            {
                byte sessionIdCurrent = s_NextSessionId;
                s_NextSessionId += 1;

                if (s_NextSessionId >= 16)
                {
                    s_NextSessionId = 1;
                }

                return sessionIdCurrent;
            }
        }

        static SendTransferStateUsb()
        {
            s_Log = new Source("DataProvider.ArmFluxus.SendTransferStateUsb");
            Reset();
        }

        public SendTransferStateUsb(
            ITransferSink sink,
            IPhysicalTransport physicalTransport,
            int answerTimeout = SendTimeout,
            int maxPacketResendsTotal = MaxPacketResendsTotal,
            int maxSinglePacketResend = MaxSinglePacketResend) :
            base(sink, physicalTransport, answerTimeout)
        {
            m_MaxPacketResendsTotal = maxPacketResendsTotal;
            m_MaxSinglePacketResend = maxSinglePacketResend;
        }

        protected override TransferDirection Direction { get { return TransferDirection.Send; } }

        protected override void SendData(byte[] data)
        {

            // Once a non-empty transfer has begun, the instance refuses another. An empty array
            // leaves the length at 0.
            if (m_TransferLength != 0) { throw new InvalidOperationException("Send transfer already initiated!"); }
            m_Data = data;
            m_SessionId = NewSessionId;
            m_TransferLength = (uint)m_Data.Length;
            m_TotalResendPacketsCount = 0;
            ReportProgress(this);

            // The ping announces the whole length, and the answer's blob size must be at least
            // this.
            SendPacket(CodecUsb.EncodeOpenSessionPing(m_SessionId, m_TransferLength), resetTimeout: true);
        }


        protected override void PacketReceived(byte[] packet)
        {
            // True for a frame of at least six bytes with only zeros after the sixth, which is the
            // shape of an ack. An open-session answer never matches, because its byte 7 holds the
            // high byte of 512.
            bool resend = (packet.Length >= 6) && packet.Skip(6).All(b => b == 0);
            // A frame starting with the ping's own signature triggers a fresh ping whether or not
            // the session is accepted.
            bool doopenSession = (packet.Length >= 4) && (System.Text.Encoding.ASCII.GetString(packet, 0, 4) == "FCOS");

            if (doopenSession || (resend && !m_SessionAccepted))
            {
                s_Log.LogError("Resend Triggered:" + CodecUsb.BufferOut(packet));
                SendPacket(CodecUsb.EncodeOpenSessionPing(m_SessionId, m_TransferLength), resetTimeout: true);
            }
            else if (m_SessionAccepted)
            {
                HandleAckPacket(packet);
            }
            else
            {
                HandleOpenSessionAnswerPacket(packet);
            }
        }

        /// <summary>
        /// Unlike the receiving side, this always sends the cancel ack and ends the transfer.
        /// </summary>
        protected override void Cancel()
        {
            SendPacket(CodecUsb.EncodeAckPacket(m_SessionId, m_PacketNumber, CodecUsb.ControlBits.CancelSession), resetTimeout: true);
            CompleteTransfer(TransferResult.Canceled);
            s_Log.LogVerbose("Cancel Packet was sent");
        }

        /// <summary>
        /// A timeout is answered by a resend. ResendPacket ends the transfer once a limit is
        /// exceeded.
        /// </summary>
        protected override void TimedOut()
        {
            ResendPacket();
        }

        /// <summary>
        /// Accepts the receiver's answer and sends the first data packet. A frame that is not an
        /// answer is probed as a data packet.
        /// </summary>
        private void HandleOpenSessionAnswerPacket(byte[] packet)
        {
            byte sessionId;
            CodecUsb.ControlBits controlBits;
            uint blobSize;

            //<summary>
            //invalid packettype
            //</summary>
            var result = CodecUsb.DecodeOpenSessionAnswer(packet, out sessionId, out controlBits, out blobSize);
            if (CodecUsb.DecodeResult.Success != result)
            {
                s_Log.LogError($"Unexpected DecodeResult: {result} Packet: {CodecUsb.BufferOut(packet)}");

                int packetNumber = 0;
                int offset = 0;
                bool isAckRequested, isLastPacket;
                var payload = new byte[packet.Length];
                // A scratch packet number and offset keep this probe from touching the transfer
                // state. A data packet from another session gets a CancelSession ack addressed to
                // that session, with number 0. A CRC failure passes the frame to HandleAckPacket,
                // and any other result cancels.
                var ErrorCode = CodecUsb.DecodeDataPacket(packet, m_SessionId, ref packetNumber, payload, ref offset, out isAckRequested, out isLastPacket);
                if (CodecUsb.DecodeResult.WrongSession == ErrorCode)
                {
                    DisableTimeout();
                    var session = (byte)(packet[0] >> 4);

                    s_Log.LogError($"DataPacket from another Session! Send CancelSesionAck.");
                    SendPacket(CodecUsb.EncodeAckPacket(session, packetNumber, CodecUsb.ControlBits.CancelSession), resetTimeout: true);
                    return;
                }
                else if (CodecUsb.DecodeResult.CrcError == ErrorCode)
                {
                    HandleAckPacket(packet);
                    return;
                }
                Cancel();
                return;
            }


            //<summary>
            //compare
            //</summary>
            if ((sessionId != m_SessionId) || (controlBits != CodecUsb.ControlBits.None) || (blobSize < m_TransferLength))
            {
                // A different session, any control bit, or too small a size ends the transfer
                // without sending a cancel packet. Example: when sending 1000 bytes, an answer
                // offering 800 cancels.
                CompleteTransfer(TransferResult.Canceled);
                return;
            }

            m_SessionAccepted = true;
            m_PacketNumber = 0;
            m_Offset = 0;
            // The state is saved before EncodeDataPacket advances it, so a resend rebuilds this
            // first packet.
            m_LastSendOffset = m_Offset;
            m_LastSendPacketNumber = m_PacketNumber;
            m_SinglePacketResendCount = 0;
            SendPacket(CodecUsb.EncodeDataPacket(sessionId, ref m_PacketNumber, m_Data, ref m_Offset,
                out m_LastDataPacketSent), resetTimeout: true);
        }

        /// <summary>
        /// Handles the receiver's reply to the last data packet. The packet number in the ack is
        /// not compared. Any decoded ack of this session that is neither ResendPacket nor
        /// CancelSession counts as positive.
        /// </summary>
        private void HandleAckPacket(byte[] packet)
        {
            byte sessionId;
            CodecUsb.ControlBits controlBits;
            int packetNumber = 0;

            //<summary>
            //decodeAckpacket
            //</summary>
            var result = CodecUsb.DecodeAckPacket(packet, out sessionId, out packetNumber, out controlBits);
            if (result != CodecUsb.DecodeResult.Success)
            {
                s_Log.LogError("Not an Ack!");
                CompleteTransfer(TransferResult.Canceled);
                return;
            }

            //<summary>
            //Compare
            //</summary>
            if (sessionId != m_SessionId)
            {
                s_Log.LogError("Wrong Session!" + CodecUsb.BufferOut(packet));
                // A foreign ack of exactly CancelSession makes the sender drop acceptance and ping
                // again with its own id. Any other foreign ack ends the transfer.
                if (CodecUsb.ControlBits.CancelSession == controlBits)
                {
                    DisableTimeout();
                    m_SessionAccepted = false;
                    s_Log.LogVerbose("Got a CancelSessionAck. Resend the OpenSessionPing");
                    SendPacket(CodecUsb.EncodeOpenSessionPing(m_SessionId, m_TransferLength), resetTimeout: true);
                    return;
                }
                CompleteTransfer(TransferResult.Canceled);
                return;
            }

            //<summary>
            //Analyse Controlbits
            //</summary>
            if (CodecUsb.ControlBits.ResendPacket == controlBits)
            {
                // Control bits are compared by equality, so ResendPacket or CancelSession combined
                // with other bits falls through to the positive path below.
                DisableTimeout();
                ResendPacket();
                return;
            }
            else if (CodecUsb.ControlBits.CancelSession == controlBits)
            {
                Cancel();
                return;
            }

            DisableTimeout();
            // m_Offset already includes the packet just acknowledged.
            m_Transferred = (uint)m_Offset;

            //<summary>
            // if the last packet was send, it would be the CodecUsb.ControlBits.TransferComplete in ControlBits.
            // End the data transfer for send.
            //</summary>
            if (m_LastDataPacketSent)
            {
                // Tests that the TransferComplete bit is set. Without it, the code logs and goes
                // on to encode another packet from the end offset.
                if ((CodecUsb.ControlBits.TransferComplete | controlBits) == controlBits)
                {
                    CompleteTransfer(TransferResult.Completed);
                    return;
                }
                s_Log.LogError("Lastpacket got send but TransferComplete not set in Ack" + CodecUsb.BufferOut(packet));
            }

            ReportProgress(this);

            //<summary>
            // Save successfull send data and Send next Packet
            //</summary>
            m_LastSendOffset = m_Offset;
            m_LastSendPacketNumber = m_PacketNumber;
            m_SinglePacketResendCount = 0;

            SendPacket(CodecUsb.EncodeDataPacket(sessionId, ref m_PacketNumber, m_Data, ref m_Offset, out m_LastDataPacketSent), resetTimeout: true);
        }

        /// <summary>
        /// Rebuilds the last frame from the saved offset and number: the ping before acceptance, or
        /// the data packet after it. Only resends made here count toward the limits.
        /// </summary>
        private void ResendPacket()
        {
            if (m_LastDataPacketSent)
            {
                // Set again only if the re-encoded data packet below is the last.
                m_LastDataPacketSent = false;
            }

            //<summary>
            //Check
            //</summary>
            if ((m_TotalResendPacketsCount > m_MaxPacketResendsTotal) || (m_SinglePacketResendCount > m_MaxSinglePacketResend))
            {
                // A limit counts as passed only when a count exceeds its maximum. With the default
                // of 3, a packet is resent four times and the fifth call cancels; likewise, 1001
                // resends are allowed in total.
                CompleteTransfer(TransferResult.Canceled);
                m_Sink.ReportTimeout();
                return;
            }

            //<summary>
            //Resend last Packet
            //</summary>
            m_PacketNumber = m_LastSendPacketNumber;
            m_Offset = m_LastSendOffset;
            if (!m_SessionAccepted)
            {
                SendPacket(CodecUsb.EncodeOpenSessionPing(m_SessionId, m_TransferLength), resetTimeout: true);
            }
            else
            {
                SendPacket(CodecUsb.EncodeDataPacket(m_SessionId, ref m_PacketNumber, m_Data, ref m_Offset, out m_LastDataPacketSent), resetTimeout: true);
            }

            m_TotalResendPacketsCount++;
            m_SinglePacketResendCount++;
        }
    }
}
