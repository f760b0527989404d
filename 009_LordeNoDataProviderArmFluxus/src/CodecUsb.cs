/*
 * Builds and parses the byte frames of a USB transfer protocol: a 20-byte open-session ping from
 * the sending side, a 22-byte answer from the receiving side, fixed 512-byte data packets and
 * 6-byte ack packets. Each frame ends in a two-byte CRC over all bytes before it, and the decoders
 * read the low byte first. Each decoder checks length, then CRC, before it reads any field. Data
 * and ack packets share a 3-byte header of a 4-bit session id and a 20-bit packet number. The
 * transfer state classes pass their packet number and payload offset by reference, so encoding and
 * decoding advance that state.
 */
using GardeVik.Tools.TraceLog;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace LordeNo.DataProvider.ArmFluxus
{
    internal static class CodecUsb
    {
        /// <summary>
        /// Every data packet is exactly this long. DecodeDataPacket rejects any other length, and
        /// both open-session frames announce this value for the peer to check.
        /// </summary>
        public const ushort PacketSize = 512;
        public const ushort CrcSize = 2;
        /// <summary>
        /// Ping body before its CRC: 4 signature + session + control + 2 packet size + 4 blob size
        /// + 2 delay + 4 reserved = 18 bytes.
        /// </summary>
        public const ushort OpenSessionPingSize = 18;
        /// <summary>
        /// Answer body before its CRC: 4 + 1 + 1 + 2 packet size + 2 ack size + 2 delay + 4 blob
        /// size + 4 reserved = 20 bytes. After the sizes, its field order differs from the ping's.
        /// </summary>
        public const ushort OpenSessionAnswerSize = 20;

        #region packet definitions

        /// <summary>
        /// In the data header, byte 0 holds the session id in its high nibble and packet number
        /// bits 16–19 in its low nibble. Bytes 1–2 hold the rest of the number and byte 3 the
        /// ControlBits, and the payload starts right after.
        /// </summary>
        private const ushort DataHeaderSize = 4;
        /// <summary>
        /// Header plus CRC: the framing overhead of every data packet, and also the whole size of
        /// an ack packet.
        /// </summary>
        private const ushort DataProtocolSize = 6;

        /// <summary>
        /// 512 - 6 = 506 payload bytes per data packet, so a 1000-byte payload goes out as 506
        /// bytes and then 494.
        /// </summary>
        public const ushort MaxPayloadSize = PacketSize - DataProtocolSize;

        /// <summary>
        /// The data CRC covers bytes 0–509 and is stored at 510 (low byte) and 511 (high byte), so
        /// it also covers the zero padding after a short final fragment.
        /// </summary>
        private const ushort DataCrcLength = PacketSize - CrcSize;

        public const ushort AckPacketSize = DataProtocolSize;
        /// <summary>
        /// The ack CRC covers the four header bytes and sits at offsets 4 and 5.
        /// </summary>
        private const ushort AckCrcLength = AckPacketSize - CrcSize;
        /// <summary>
        /// Written as a two-byte zero in both open-session frames.
        /// </summary>
        private const ushort TimeBetweenPackets = 0;

        private const uint ReservedDoubleWord = 0;

        #endregion packet definitions

        /// <summary>
        /// Flag bits of the control byte. The transfer state classes set them singly or combined,
        /// for example TransferOk | TransferComplete, and compare some of them by plain equality.
        /// </summary>
        [Flags]
        public enum ControlBits : byte
        {
            None = 0x00,
            GetAcknowledge = 0x01,
            IsLastPacket = 0x02,
            ResendPacket = 0x04,
            TransferOk = 0x08,
            CancelSession = 0x10,
            TransferComplete = 0x20
        }

        /// <summary>
        /// Each Decode method returns the first check that fails. DecodeDataPacket still fills its
        /// flag outputs on WrongSession and UnexpectedPacket.
        /// </summary>
        public enum DecodeResult : byte
        {
            Success = 0,
            CrcError = 1,
            UnexpectedPacket = 2,
            WrongSession = 3,
            InvalidPacket = 4,
            InvalidLength = 5
        }

        //<summary>
        //Signatures
        //</summary>
        //<summary>
        // OpenSessionPing   Host -> BlackBox
        //</summary>
        private static readonly byte[] s_FcosSignature;

        //<summary>
        //OpenSessionAnswer  BlackBox -> Host
        //</summary>
        private static readonly byte[] s_RedySignature;

        private static readonly Source s_Log;

        /// <summary>
        /// Builds the two four-byte ASCII signatures once. CheckSignature later compares the start
        /// of incoming frames against them.
        /// </summary>
        static CodecUsb()
        {
            s_Log = new Source("CodecUsb");

            s_FcosSignature = EncodeString("FCOS");
            s_RedySignature = EncodeString("REDY");
        }

        /// <summary>
        /// Writes the 18-byte ping body little-endian through BinaryWriter and appends the CRC,
        /// giving a 20-byte frame.
        /// </summary>
        public static byte[] EncodeOpenSessionPing(byte sessionId, uint blobSize)
        {
            // Every encoder in this class blocks the calling thread for 10 ms before it builds its
            // frame.
            Thread.Sleep(10);

            var outString = new MemoryStream();
            var outStream = new BinaryWriter(outString, Encoding.ASCII);

            outStream.Write(s_FcosSignature);
            outStream.Write(sessionId);
            outStream.Write((byte)ControlBits.None);
            outStream.Write(PacketSize);
            outStream.Write(blobSize);
            outStream.Write(TimeBetweenPackets);
            outStream.Write(ReservedDoubleWord);

            // GetBuffer can return more bytes than were written, so the CRC is limited to the
            // stream's length, which is the 18 bytes written so far.
            byte[] buffer = outString.GetBuffer();
            int length = (int)outString.Length;
            var crc = CalculateCrc(buffer, 0, length);
            outStream.Write(crc.Word);

            // ToArray copies only the written bytes, including the CRC, unlike GetBuffer.
            return outString.ToArray();
        }

        /// <summary>
        /// Runs its checks in this order: length, trailing zeros, CRC, FCOS signature. It then
        /// reads the session id, control bits and blob size. A packet-size field other than 512 is
        /// only logged and still returns Success.
        /// </summary>
        public static DecodeResult DecodeOpenSessionPing(byte[] buffer, out byte sessionId, out ControlBits controlBits, out uint blobSize)
        {
            // Outputs are zeroed first, so a failure before the field reads leaves them at zero.
            sessionId = 0;
            controlBits = ControlBits.None;
            blobSize = 0;

            //<summary>
            //Valid Length Check
            //</summary>
            int l = buffer.Length;
            // The frame may arrive inside a larger buffer, but that buffer must hold at least the
            // 20 frame bytes.
            if (l < OpenSessionPingSize + CrcSize)
            {
                s_Log.LogError("OpenSessionPing got the wrong length." + BufferOut(buffer));
                return DecodeResult.InvalidLength;
            }
            // x ^ x is zero, so the first 20 bytes always pass. Only bytes past the frame are
            // tested, and any nonzero one gives InvalidLength. For example, a 512-byte buffer
            // holding a ping followed by zeros passes.
            var cvalid = new byte[l];
            for (int i = 0; i < l; i++)
            {
                cvalid[i] = i < OpenSessionPingSize + CrcSize ? (byte)(buffer[i] ^ buffer[i]) : buffer[i];
                if (0 != cvalid[i])
                {
                    s_Log.LogError("OpenSessionPing got the wrong length." + BufferOut(buffer));
                    return DecodeResult.InvalidLength;
                }
            }

            //<summary>
            //Crc Check
            //</summary>
            var calculated = CalculateCrc(buffer, 0, OpenSessionPingSize);
            // The CRC sits right after the 18-byte body: low byte at offset 18, high byte at 19.
            byte crcLowByte = buffer[OpenSessionPingSize];
            byte crcHighByte = buffer[OpenSessionPingSize + 1];

            //<summary>
            //Check CRC
            //</summary>
            if ((calculated.LowByte != crcLowByte) || (calculated.HighByte != crcHighByte))
            {
                s_Log.LogError($"CRC Mismatch in OpenSessionPing. Expected: {calculated.LowByte + calculated.HighByte} Received: {crcLowByte + crcHighByte} {BufferOut(buffer)}");

                return DecodeResult.CrcError;
            }

            //<summary>
            //Signature Check
            //</summary>
            if (!CheckSignature(s_FcosSignature, buffer))
            {
                s_Log.LogError("SignateureCheck in DecodeOpenSessionPing failed." + BufferOut(buffer));
                return DecodeResult.UnexpectedPacket;
            }

            var inStream = new MemoryStream(buffer);

            try
            {
                var inData = new BinaryReader(inStream, Encoding.ASCII);

                // The four signature bytes were already checked above, so they are read only to
                // move the reader past them.
                var magic = inData.ReadBytes(s_FcosSignature.Length);
                sessionId = inData.ReadByte();
                controlBits = (ControlBits)inData.ReadByte();
                var packetSize = inData.ReadUInt16();
                blobSize = inData.ReadUInt32();

                // A mismatched packet size is logged but does not fail the decode.
                if (PacketSize != packetSize)
                {
                    s_Log.LogError($"CodecUsb: Unexpected packet size of {packetSize}! Expected was {PacketSize}." + BufferOut(buffer));
                }
            }
            catch (EndOfStreamException)
            {
                s_Log.LogError($"EndOfStreamException in DecodeOpenSessionPing" + BufferOut(buffer));
                return DecodeResult.InvalidPacket;
            }
            return DecodeResult.Success;
        }

        /// <summary>
        /// Builds the 20-byte answer body plus CRC, 22 bytes in all. controlBits lets the receiving
        /// side refuse a session with CancelSession. blobSize lands in the field that
        /// DecodeOpenSessionAnswer returns as maxBlobSize.
        /// </summary>
        public static byte[] EncodeOpenSessionAnswer(byte sessionId, uint blobSize, ControlBits controlBits = ControlBits.None)
        {
            Thread.Sleep(10);

            var outString = new MemoryStream();
            var outStream = new BinaryWriter(outString, Encoding.ASCII);

            outStream.Write(s_RedySignature);
            outStream.Write(sessionId);
            outStream.Write((byte)controlBits);
            outStream.Write(PacketSize);
            // DataProtocolSize, 6, is announced here as the ack packet size, and
            // DecodeOpenSessionAnswer checks it.
            outStream.Write(DataProtocolSize);
            outStream.Write(TimeBetweenPackets);
            outStream.Write(blobSize);
            outStream.Write(ReservedDoubleWord);

            byte[] buffer = outString.GetBuffer();
            int length = (int)outString.Length;
            var crc = CalculateCrc(buffer, 0, length);
            outStream.Write(crc.Word);

            return outString.ToArray();
        }

        /// <summary>
        /// Uses the same length, trailing-zero and CRC checks as the ping decoder, but over 20
        /// bytes. Here the fields are read before the REDY signature check, so on UnexpectedPacket
        /// the outputs already hold the buffer's values. Mismatched packet or ack sizes are only
        /// logged.
        /// </summary>
        public static DecodeResult DecodeOpenSessionAnswer(byte[] buffer, out byte sessionId, out ControlBits controlBits, out uint maxBlobSize)
        {
            sessionId = 0;
            controlBits = ControlBits.None;
            maxBlobSize = 0;

            //<summary>
            //Valid Length Check
            //</summary>
            {
                int l = buffer.Length;
                if (l < OpenSessionAnswerSize + CrcSize)
                {
                    s_Log.LogError("Open Session Answer got the wrong length." + BufferOut(buffer));
                    return DecodeResult.InvalidLength;
                }
                // As in the ping decoder, only bytes from offset 22 on are tested, and each of
                // them must be zero.
                byte[] cvalid = new byte[l];
                for (int i = 0; i < l; i++)
                {
                    cvalid[i] = i < OpenSessionAnswerSize + CrcSize ? (byte)(buffer[i] ^ buffer[i]) : buffer[i];
                    if (0 != cvalid[i])
                    {
                        s_Log.LogError("Open Session Answer got the wrong length." + BufferOut(buffer));
                        return DecodeResult.InvalidLength;
                    }
                }

                var calculated = CalculateCrc(buffer, 0, OpenSessionAnswerSize);
                byte crcLowByte = buffer[OpenSessionAnswerSize];
                byte crcHighByte = buffer[OpenSessionAnswerSize + 1];

                //<summary>
                //Check CRC
                //</summary>
                if ((calculated.LowByte != crcLowByte) || (calculated.HighByte != crcHighByte))
                {
                    s_Log.LogError(string.Format("CRC Mismatch in OpenSessionAnswer. Expected: {0} Received: {1}", calculated.LowByte + calculated.HighByte, crcLowByte + crcHighByte) + BufferOut(buffer));
                    return DecodeResult.CrcError;
                }
            }

            var inString = new MemoryStream(buffer);

            //<summary>
            //Check Signature and others
            //</summary>
            try
            {
                var inData = new BinaryReader(inString, Encoding.ASCII);

                var magic = inData.ReadBytes(s_RedySignature.Length);
                sessionId = inData.ReadByte();
                controlBits = (ControlBits)inData.ReadByte();
                var packetSize = inData.ReadUInt16();
                var dataPacketSize = inData.ReadUInt16();
                inData.ReadUInt16(); // unknown - timeBetweenPackets
                maxBlobSize = inData.ReadUInt32();

                if (!CheckSignature(s_RedySignature, buffer))
                {
                    s_Log.LogError("CodecUsb: Check Signature failed." + BufferOut(buffer));
                    return DecodeResult.UnexpectedPacket;
                }

                if (PacketSize != packetSize)
                {
                    s_Log.LogError($"CodecUsb: Unexpected packet size of {packetSize}! Expected was {PacketSize}." + BufferOut(buffer));
                }

                if (DataProtocolSize != dataPacketSize)
                {
                    s_Log.LogError($"CodecUsb: Unexpected ack packet size of {dataPacketSize}! Expected was {DataProtocolSize}." + BufferOut(buffer));
                }
            }
            catch (EndOfStreamException)
            {
                s_Log.LogError("CodecUsb: Received EndOfStreamException.");
                return DecodeResult.InvalidPacket;
            }
            return DecodeResult.Success;
        }

        /// <summary>
        /// Builds one 512-byte data packet from payload starting at offset. It advances
        /// packetNumber by one and offset by the number of bytes copied. isLastPacket is set when
        /// the remaining bytes fit, so callers keep calling until it is true.
        /// </summary>
        public static byte[] EncodeDataPacket(byte sessionId, ref int packetNumber, byte[] payload, ref int offset, out bool isLastPacket)
        {
            Thread.Sleep(10);

            var buffer = new byte[PacketSize];

            //<summary>
            //HifsNo 24Bit = 4Bit SessionId + 20Bit PacketNumber
            //</summary>
            buffer[0] = (byte)(sessionId << 4 | (15 & (packetNumber >> 16)));
            // Example: session 3 with packet 0x12345 gives bytes 0x31, 0x23 and 0x45. Only the low
            // 4 bits of the session id and the low 20 bits of the number are carried.
            buffer[1] = (byte)((packetNumber >> 8) & 0xFF);
            buffer[2] = (byte)(packetNumber & 0xFF);

            // The number is advanced after being written, so on return it names the next packet.
            packetNumber++;

            //<summary>
            // ControlByte
            //</summary>
            var remainingBytes = payload.Length - offset;
            // Example with a 1000-byte payload: at offset 0, 1000 bytes remain, more than 506, so
            // the packet is not last. At offset 506, 494 remain, so it is last. An empty payload
            // yields one last packet carrying no data.
            isLastPacket = MaxPayloadSize >= remainingBytes;
            // Every data packet requests an acknowledgement.
            var controlByte = ControlBits.GetAcknowledge;
            if (isLastPacket)
                controlByte |= ControlBits.IsLastPacket;

            buffer[3] = (byte)controlByte;

            //<summary>
            // Payload
            //</summary>
            int payloadFragmentSize = isLastPacket ? remainingBytes : MaxPayloadSize;
            // Bytes after a short final fragment stay zero from the array allocation, and the CRC
            // covers them too.
            Array.Copy(payload, offset, buffer, DataHeaderSize, payloadFragmentSize);
            offset += payloadFragmentSize;

            //<summary>
            // CRC
            //</summary>
            var crc = CalculateCrc(buffer, 0, DataCrcLength);
            buffer[DataCrcLength + 0] = crc.LowByte;
            buffer[DataCrcLength + 1] = crc.HighByte;

            return buffer;
        }

        /// <summary>
        /// Hex dump for log messages with trailing zero bytes dropped, so a padded frame logs only
        /// its content. For example, 46-00-12-00-00 logs as 46-00-12.
        /// </summary>
        internal static string BufferOut(byte[] packet) => BitConverter.ToString(packet.Reverse().SkipWhile(b => b == 0).Reverse().ToArray());

        /// <summary>
        /// decodes a data packet
        /// </summary>
        /// <param name="packet">the packet to decode</param>
        /// <param name="sessionId">out: session id from packet</param>
        /// <param name="packetNumber">in/out: packet number to decode - expected next packet number upon return</param>
        /// <param name="payload">buffer to write data payload to</param>
        /// <param name="offset">in/out: offset to write data to - new offset upon return</param>
        /// <param name="isAckRequested">out: a flag from the packet that indicates if an ack is requested</param>
        /// <param name="isLastPacket">out: a flag from the packet that indicates if it is the last packet of the transfer</param>
        /// <returns>decode result - invalid length if packet has wrong length,
        ///        crc error if package has wrong checksum,
        /// unexpected packet if packet has wrong number or if it is not the last packet though it should be/is,
        ///          wrong session id if packet has wrong session id</returns>
        public static DecodeResult DecodeDataPacket(byte[] packet, byte sessionId, ref int packetNumber, byte[] payload, ref int offset,
                                                    out bool isAckRequested, out bool isLastPacket)
        {
            //<summary>
            //Defaultinitinals
            //</summary>
            isAckRequested = false;
            isLastPacket = false;

            //<summary>
            //Check Packet length
            //</summary>
            if (PacketSize != packet.Length)
            {
                s_Log.LogError($"Wrong size of Datapacket. Expected: {PacketSize} Received: {packet.Length}" + BufferOut(packet));
                return DecodeResult.InvalidLength;
            }

            //<summary>
            // Check CRC
            //</summary>
            var calculatedCrc = CalculateCrc(packet, 0, DataCrcLength);
            var packetCrcLowByte = packet[DataCrcLength];
            var packetCrcHighByte = packet[DataCrcLength + 1];
            if ((calculatedCrc.LowByte != packetCrcLowByte) || (calculatedCrc.HighByte != packetCrcHighByte))
            {
                s_Log.LogError($"CRC Mismatch in DataPacket. Expected: {calculatedCrc.LowByte + calculatedCrc.HighByte} Received: {packetCrcLowByte + packetCrcHighByte} {BufferOut(packet)}");
                return DecodeResult.CrcError;
            }

            //<summary>
            //4 Bit SessionId
            //</summary>
            var result = DecodeResult.Success;
            // The session id sits in the top nibble of byte 0. A mismatch skips the number check
            // and leaves packetNumber unchanged.
            var s = (byte)(packet[0] >> 4);
            if (sessionId != s)
            {
                s_Log.LogError($"SessionId Mismatch in Datapacket. Expected: {sessionId} Received: {s}" + BufferOut(packet));
                result = DecodeResult.WrongSession;
            }

            //<summary>
            //HifsNo
            //</summary>
            int packetNo = ((packet[0] & 0xF) << 16) + (packet[1] << 8) + packet[2];
            // The packet number must equal the expected one, or the one before it, which is a
            // repeat of the previous packet.
            if ((result == DecodeResult.Success) && (packetNumber != packetNo) && (packetNumber - 1 != packetNo))
            {
                s_Log.LogError($"Packet Number Mismatch in DataPacket. Expected: {packetNumber} Received: {packetNo}" + BufferOut(packet));
                result = DecodeResult.UnexpectedPacket;
            }

            //<summary>
            //If the packet was received again - BB didn't recieve previous Ack => need to ignore the packet
            //</summary>
            if ((result == DecodeResult.Success) && ((packetNumber - 1) == packetNo))
            {
                // For a repeat, the number and offset step back one packet so the fragment is
                // written again to the same place. Example: expected 5 at offset 2530, and packet
                // 4 arrives. State becomes 4 and 2024, then 5 after the increment below, and the
                // copy brings the offset back to 2530. Offsets below 506 fall back to 0.
                packetNumber = packetNo;
                offset = (offset >= MaxPayloadSize) ? (offset - MaxPayloadSize) : (offset - offset);
            }

            // Only a packet that passed the session and number checks advances packetNumber, so on
            // return it names the next packet wanted.
            if (result == DecodeResult.Success)
                packetNumber++;

            //<summary>
            //Control Bits
            //</summary>
            var cb = (ControlBits)packet[3];
            // The flags are filled before the failure return, so callers see them for WrongSession
            // and UnexpectedPacket too.
            isAckRequested = (cb & ControlBits.GetAcknowledge) != 0;
            isLastPacket = (cb & ControlBits.IsLastPacket) != 0;

            if (result != DecodeResult.Success)
            {
                s_Log.LogError($"Unexpected result {result} " + BufferOut(packet));
                return result;
            }

            // Whether this must be the last packet is worked out from the size of the destination
            // buffer, and it must agree with the packet's IsLastPacket flag. When they disagree,
            // packetNumber has already been advanced but offset has not.
            int remainingBytes = payload.Length - offset;
            bool islastDataPacket = remainingBytes <= MaxPayloadSize;
            if (islastDataPacket != isLastPacket)
            {
                s_Log.LogError("Last Packet expected, but it isn't" + BufferOut(packet));
                return DecodeResult.UnexpectedPacket;
            }

            int payloadFragmentSize = islastDataPacket ? remainingBytes : MaxPayloadSize;
            // Copies the fragment, which starts at byte 4, into payload at offset. A final
            // fragment copies only the remaining bytes, so its zero padding is dropped.
            Array.Copy(packet, DataHeaderSize, payload, offset, payloadFragmentSize);
            offset += payloadFragmentSize;

            return DecodeResult.Success;
        }

        /// <summary>
        /// Builds a 6-byte ack: the same session/number header as a data packet, one control byte,
        /// then the CRC over bytes 0–3. Unlike EncodeDataPacket, it leaves packetNumber unchanged.
        /// </summary>
        public static byte[] EncodeAckPacket(byte sessionId, int packetNumber, ControlBits controlBits)
        {
            Thread.Sleep(10);

            var buffer = new byte[AckPacketSize];

            //<summary>
            //HifsNo 24Bit = 4Bit SessionId + 20Bit PacketNumber
            //</summary>
            buffer[0] = (byte)(sessionId << 4 | (15 & (packetNumber >> 16)));
            buffer[1] = (byte)((packetNumber >> 8) & 0xFF);
            buffer[2] = (byte)(packetNumber & 0xFF);

            //<summary>
            //ControlByte
            //</summary>
            buffer[3] = (byte)controlBits;

            //<summary>
            //CRC16 Checksum
            //</summary>
            var crc = CalculateCrc(buffer, 0, AckCrcLength);
            buffer[AckCrcLength] = crc.LowByte;
            buffer[AckCrcLength + 1] = crc.HighByte;

            return buffer;
        }

        /// <summary>
        /// Requires at least 6 bytes, with only zero bytes after the sixth. It then checks the CRC
        /// over bytes 0–3 and splits out the header. It does not compare session or number with any
        /// expected value; callers do that.
        /// </summary>
        public static DecodeResult DecodeAckPacket(byte[] packet, out byte sessionId, out int packetNumber, out ControlBits controlBits)
        {
            sessionId = 0;
            packetNumber = 0;
            controlBits = ControlBits.None;

            //<summary>
            //Valid Length Check
            //</summary>
            int l = packet.Length;
            if (l < AckPacketSize)
            {
                s_Log.LogError("Invalid Length in DecodeAckPacket" + BufferOut(packet));
                return DecodeResult.InvalidLength;
            }
            // As in the open-session decoders, x ^ x makes the first six bytes pass, so only
            // trailing bytes are tested.
            var x = new byte[l];
            for (int i = 0; i < l; i++)
            {
                x[i] = i < AckPacketSize ? (byte)(packet[i] ^ packet[i]) : packet[i];
                if (0 != x[i])
                {
                    s_Log.LogError("Invalid Length in DecodeAckPacket" + BufferOut(packet));
                    return DecodeResult.InvalidLength;
                }
            }

            //<summary>
            //Crc Check
            //</summary>
            var calculatedCrc = CalculateCrc(packet, 0, AckCrcLength);
            var packetCrcLowByte = packet[AckCrcLength];
            var packetCrcHighByte = packet[AckCrcLength + 1];

            if ((calculatedCrc.LowByte != packetCrcLowByte) || (calculatedCrc.HighByte != packetCrcHighByte))
            {
                s_Log.LogError("Crc Error in DecodeAckPacket" + BufferOut(packet));
                return DecodeResult.CrcError;
            }

            //<summary>
            //get sessionid, packetnumber and controlbits
            //</summary>
            sessionId = (byte)(packet[0] >> 4);
            // Reverses the header encoding: 0x31, 0x23, 0x45 gives session 3 and packet 0x12345.
            packetNumber = ((packet[0] & 0xF) << 16) + (packet[1] << 8) + packet[2];
            controlBits = (ControlBits)packet[3];

            return DecodeResult.Success;
        }

        /// <summary>
        /// Writes each character as one ASCII byte, so a four-character signature becomes four
        /// bytes.
        /// </summary>
        private static byte[] EncodeString(string s)
        {
            var result = new MemoryStream(4);
            var sw = new BinaryWriter(result, Encoding.ASCII);
            sw.Write(s.ToCharArray());
            return result.ToArray();
        }

        /// <summary>
        /// Prefix comparison: returns true when the buffer starts with every signature byte. A
        /// buffer shorter than the signature fails.
        /// </summary>
        private static bool CheckSignature(byte[] signature, byte[] buffer)
        {
            int signatureLength = signature.Length;
            if (signatureLength > buffer.Length)
                return false; // Buffer too small to compare signature

            for (int i = 0; i < signatureLength; i++)
                if (signature[i] != buffer[i])
                    return false;

            return true;
        }

        /// <summary>
        /// Feeds the bytes from offset to offset + count - 1 one at a time into a new Crc16Ccitt
        /// and returns it. Callers read LowByte and HighByte, or Word, from the result.
        /// </summary>
        private static Crc16Ccitt CalculateCrc(byte[] buffer, int offset, long count)
        {
            var crc = new Crc16Ccitt();

            for (long i = offset; i < (offset + count); i++)
                crc.AddByte(buffer[i]);

            return crc;
        }
    }
}
