// Meter stand-in program, not a meter: a plain ARM meter stand-in on 127.0.0.1. It speaks the Ethernet framing the
// driver's TransportTcp speaks (20-byte FLXC header, 5-byte command header, 4-byte reply header, LZ77 + CRC16 zipped
// payloads), built with the project's own codec classes, and answers the commands the jobs send from the setup, logger,
// snaps and result lines handed to it. It serves the setup it was last written; deleting the logger or the snaps clears
// them. It records every command it receives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using LordeNo.DataProvider.ArmFluxus;
using LordeNo.DataProvider.ArmFluxus.Commands;

namespace MeterStandIns
{
    public sealed class ArmMeterStandIn : LoopbackServer
    {
        private const byte AnswerNone = 0x41;
        private const byte AnswerZipped = 0x61;

        private readonly List<TcpClient> m_Clients = new List<TcpClient>();
        private readonly List<byte[]> m_Received = new List<byte[]>();

        public byte[] Setup = new byte[0];
        public byte[] Logger = new byte[0];
        public byte[] Snaps = new byte[0];
        public string[] ResultLines = new string[0];
        public DateTime Time = new DateTime(2020, 1, 2, 3, 4, 5);
        public bool Measuring;
        public bool Protected;
        public string ProtectionCode = "000000";
        public byte[] WrittenSetup;

        public ArmMeterStandIn(int port = 0) : base(port)
        {
        }

        /// <summary>
        /// The commands received so far: the command blob after unzipping (header of 5 bytes, then payload).
        /// </summary>
        public List<byte[]> Received
        {
            get { lock (m_Received) return m_Received.ToList(); }
        }

        /// <summary>
        /// Closes the open connections, as a meter does that is switched off; the listener stays.
        /// </summary>
        public void DropConnections()
        {
            lock (m_Clients)
            {
                m_Clients.ForEach(c => c.Close());
                m_Clients.Clear();
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            DropConnections();
        }

        protected override void Accepted(TcpClient client)
        {
            lock (m_Clients) m_Clients.Add(client);
        }

        protected override void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                while (true)
                {
                    byte version;
                    CodecTcp.InfoBits infoBits;
                    uint blobSize;
                    if (CodecTcp.DecodeTcpHeader(ReadExactly(stream, CodecTcp.CommandHeaderSize), out version, out infoBits, out blobSize)
                        != CodecTcp.DecodeResult.Success)
                    {
                        return;
                    }
                    byte[] reply = Answer(ReadExactly(stream, (int)blobSize));
                    byte[] header = CodecTcp.EncodeTcpHeader(1, (uint)reply.Length, false, false);
                    stream.Write(header.Concat(reply).ToArray(), 0, header.Length + reply.Length);
                }
            }
            catch (Exception)
            {
                client.Close();
            }
        }

        private byte[] Answer(byte[] command)
        {
            byte[] payload = command.Skip(ArmFluxusCodec.CommandHeaderSize).ToArray();
            var compression = (FluxusCommandCompression)command[0];
            if (compression == FluxusCommandCompression.BlobZipped || compression == FluxusCommandCompression.Zipped)
            {
                // The zipped command payload has the layout of a zipped reply payload.
                payload = new BlobReply(new byte[] { AnswerZipped, 0, 0, 0 }.Concat(payload).ToArray()).Payload;
            }
            lock (m_Received) m_Received.Add(command.Take(ArmFluxusCodec.CommandHeaderSize).Concat(payload ?? new byte[0]).ToArray());

            var group = (FluxusCommand)command[1];
            byte sub = command[2];
            byte arg0 = command[3];
            switch (group)
            {
                case FluxusCommand.Info when sub == 0x05:
                    var measureAndMisc = new byte[128];
                    measureAndMisc[0] = (byte)'A';
                    measureAndMisc[1] = Measuring ? (byte)2 : (byte)0;
                    return Reply(0, measureAndMisc);
                case FluxusCommand.Setup when sub == 0x0A:
                    return Reply(Protected ? (byte)'+' : (byte)'-', Encoding.ASCII.GetBytes(ProtectionCode));
                case FluxusCommand.Setup when sub == 0x09:
                    Protected = arg0 == '+';
                    ProtectionCode = Encoding.ASCII.GetString(payload);
                    return Reply(0, null);
                case FluxusCommand.Setup when sub == 0x02:
                    return ZippedReply(Setup);
                case FluxusCommand.Setup when sub == 0x01:
                    Setup = WrittenSetup = payload;
                    return Reply(0, null);
                case FluxusCommand.Logger when sub == 0x02:
                    return ZippedReply(Logger);
                case FluxusCommand.Logger when sub == 0x06:
                    return ZippedReply(Snaps);
                case FluxusCommand.Logger when sub == 0x04 || sub == 0x05:
                    Logger = new byte[0];
                    return Reply(0, null);
                case FluxusCommand.Logger when sub == 0x03:
                    return Reply(0, LoggerStatus());
                case FluxusCommand.Measure when sub == 0x01:
                    Measuring = true;
                    return Reply(0, null);
                case FluxusCommand.Measure when sub == 0x02:
                    Measuring = false;
                    return Reply(0, null);
                case FluxusCommand.Measure when sub == 0x05:
                    Snaps = new byte[0];
                    return Reply(0, null);
                case FluxusCommand.Measure when sub == 0x0E:
                    return Reply(0, Encoding.ASCII.GetBytes(string.Concat(ResultLines.Select(l => l + "\n"))));
                case FluxusCommand.DateTime when sub == 0x02:
                    return Reply(0, DeviceTimeProvider.Encode(Time));
                case FluxusCommand.DateTime when sub == 0x01:
                    Time = DeviceTimeProvider.Decode(payload);
                    return Reply(0, null);
                default:
                    return Reply(0, null);
            }
        }

        private static byte[] Reply(byte argument, byte[] payload)
        {
            return new byte[] { AnswerNone, 0, 0, argument }.Concat(payload ?? new byte[0]).ToArray();
        }

        private static byte[] ZippedReply(byte[] data)
        {
            if (data.Length == 0) return Reply(0, null);
            // CommandBlob zips a payload the way the meter zips its replies: size/CRC header, then LZ77.
            byte[] zipped = new CommandBlob(FluxusCommandCompression.Zipped, FluxusCommand.Setup, 0, 0, 0, data).Payload;
            return new byte[] { AnswerZipped, 0, 0, 0 }.Concat(zipped).ToArray();
        }

        /// <summary>
        /// Logger status as LoggerInfoProvider reads it: 40 % used, 10 h 20 min 30 s to full.
        /// </summary>
        private static byte[] LoggerStatus()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(new byte[] { 1, 0, 0 });
            writer.Write(5u);
            writer.Write(40.0f);
            writer.Write((byte)1);
            writer.Write(10u);
            writer.Write(new byte[] { 20, 30 });
            writer.Write((ushort)2021);
            writer.Write(new byte[] { 1, 1, 0, 0, 0 });
            return stream.ToArray();
        }
    }
}
