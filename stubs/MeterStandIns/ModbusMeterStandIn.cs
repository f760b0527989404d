// Meter stand-in program, not a meter: a plain Modbus TCP slave stand-in on 127.0.0.1. It answers read input registers
// (0x04) from the register values handed to it (0 for any other address) and read device identification (0x2B/0x0E)
// with the objects handed to it; other functions get the exception reply "illegal function".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace MeterStandIns
{
    public sealed class ModbusMeterStandIn : LoopbackServer
    {
        public readonly Dictionary<ushort, ushort> InputRegisters = new Dictionary<ushort, ushort>();
        public string[] DeviceInfo = { "Vendor", "Meter", "1.0" };

        public ModbusMeterStandIn(int port = 0) : base(port)
        {
        }

        protected override void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    while (true)
                    {
                        byte[] mbap = ReadExactly(stream, 7);
                        byte[] pdu = ReadExactly(stream, ((mbap[4] << 8) | mbap[5]) - 1);
                        byte[] reply = Answer(pdu);
                        var frame = new List<byte>(mbap.Take(4)) { (byte)((reply.Length + 1) >> 8), (byte)(reply.Length + 1), mbap[6] };
                        frame.AddRange(reply);
                        stream.Write(frame.ToArray(), 0, frame.Count);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private byte[] Answer(byte[] pdu)
        {
            if (pdu[0] == 0x04)
            {
                // No range check on the quantity: a Modbus slave answers exception 0x03 for a
                // register count outside 1 to 125.
                int start = (pdu[1] << 8) | pdu[2], count = (pdu[3] << 8) | pdu[4];
                var reply = new List<byte> { 0x04, (byte)(2 * count) };
                lock (InputRegisters)
                {
                    for (int address = start; address < start + count; address++)
                    {
                        ushort value;
                        InputRegisters.TryGetValue((ushort)address, out value);
                        reply.Add((byte)(value >> 8));
                        reply.Add((byte)value);
                    }
                }
                return reply.ToArray();
            }
            if (pdu[0] == 0x2B && pdu[1] == 0x0E)
            {
                // A real slave answers the request's read code and object id. Here conformity
                // level 0x01 and "no more follows" are fixed, and every object is listed from id 0
                // whatever id was asked for.
                var reply = new List<byte> { 0x2B, 0x0E, pdu[2], 0x01, 0x00, 0x00, (byte)DeviceInfo.Length };
                for (int id = 0; id < DeviceInfo.Length; id++)
                {
                    reply.Add((byte)id);
                    reply.Add((byte)DeviceInfo[id].Length);
                    reply.AddRange(Encoding.ASCII.GetBytes(DeviceInfo[id]));
                }
                return reply.ToArray();
            }
            return new byte[] { (byte)(pdu[0] | 0x80), 0x01 };
        }
    }
}
