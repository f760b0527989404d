/*
 * Receives one framed TCP message in two phases: first a fixed 20-byte header, then a payload
 * whose length the header announces. ReceiveData starts the header read. PacketReceived gathers
 * partial reads into the current buffer, decodes the header once the buffer is full, swaps in a
 * payload buffer of the announced size and finally hands the payload to DataReceived. Zero-byte
 * reads, bad headers and time-outs end the transfer as Canceled, and a time-out also closes a TCP
 * transport.
 */
using System;
using LordeNo.DataProvider.ArmFluxus.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus
{
    class ReceiveTransferStateTcp : AsynchronousTransferState
    {
        /// <summary>
        /// False while header bytes are collected and true once the buffer holds payload; it
        /// decides how a full buffer is interpreted.
        /// </summary>
        private bool m_HeaderReceived = false;
        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.ReceiveTransferStateTcp");

        /// <summary>
        /// answerTimeout defaults to 30000 and is passed unchanged to the base class.
        /// </summary>
        public ReceiveTransferStateTcp(ITransferSink sink, IAsynchronousPhysicalTransport physicalTransport, int answerTimeout = 30000)
            : base(sink, physicalTransport, answerTimeout)
        {
            m_HeaderReceived = false;
        }

        protected override TransferDirection Direction => TransferDirection.Receive;

        protected override void SendData(byte[] data)
        {
            throw new InvalidOperationException("Receive Transfer does not support send operation!");
        }

        protected override void ReceiveData()
        {
            // The first read asks for exactly the header length, so header and payload bytes never
            // share one buffer.
            m_Data = new byte[CodecTcp.CommandHeaderSize];
            m_Offset = 0;

            BeginReceivePacket(m_Data, m_Offset, m_Data.Length);
        }

        protected override void Cancel()
        {
            CompleteTransfer(TransferResult.Canceled);
        }

        protected override void PacketSent(int offset)
        {
            throw new InvalidOperationException("Receive Transfer does not support send operation!");
        }

        protected override void PacketReceived(int bytesReceived)
        {
            // data or timeout have already been received, so the timer is not required
            DisableTimeout();

            // A zero-byte read is taken as a closed connection or other error.
            if (bytesReceived == 0)
            {
                s_Log.LogInformation("Zero bytes received!");
                // closed or other error
                CompleteTransfer(TransferResult.Canceled);
                return;
            }

            // Each read asks only for the space still left, so the sum reaches the buffer length
            // without passing it; e.g. a 20-byte header arriving as 12 then 8 bytes completes here
            // on the second call.
            if (m_Offset + bytesReceived >= m_Data.Length)
            {
                // received complete data buffer
                if (m_HeaderReceived)
                {
                    // the receive operation has been completed
                    m_Transferred = m_TransferLength;
                    // The transfer is marked complete before the payload is passed to
                    // DataReceived.
                    CompleteTransfer(TransferResult.Completed);
                    DataReceived(m_Data);
                }
                else
                {
                    // we have received the header, keep going
                    CodecTcp.DecodeResult result = CodecTcp.DecodeTcpHeader(
                        m_Data,
                        out byte version,
                        out CodecTcp.InfoBits infoBits,
                        out uint blobSize);

                    // A wrong length or signature ends the transfer; version and info bits are
                    // decoded but not checked.
                    if (CodecTcp.DecodeResult.Success != result)
                    {
                        s_Log.LogWarning("Receive protocol violation, couldn't deocde Header");
                        // bad request in our case should be a protocol error
                        CompleteTransfer(TransferResult.Canceled);
                        return;
                    }
                    m_HeaderReceived = true;

                    // The payload buffer replaces the header buffer and the offset restarts at 0,
                    // so later reads fill only payload.
                    m_Data = new byte[blobSize];
                    m_Offset = 0;
                    m_TransferLength = blobSize;
                    m_Transferred = 0;

                    // Progress is first reported as 0 of blobSize bytes transferred.
                    ReportProgress(this);

                    // get the proper amount of data
                    BeginReceivePacket(m_Data, m_Offset, m_Data.Length);
                }
            }
            else
            {
                m_Offset += bytesReceived;
                if (m_HeaderReceived)
                {
                    // Only payload bytes count toward m_Transferred; header bytes are never
                    // reported as progress.
                    m_Transferred += (uint)bytesReceived;
                    ReportProgress(this);
                }

                // Asks for just the bytes still missing, e.g. a 1000-byte payload with 600
                // received requests 400 bytes at offset 600.
                BeginReceivePacket(m_Data, m_Offset, m_Data.Length - m_Offset);
            }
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
