// Replacement for the NModbus4 library (not served), Modbus.IO part: the stream resource the masters talk through and
// the two transports (Modbus TCP with its MBAP header, Modbus RTU with its CRC16), with the timeouts and retries the
// callers set.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace Modbus.IO
{
    /// <summary>
    /// A byte stream to a slave (socket or serial port).
    /// </summary>
    public interface IStreamResource : IDisposable
    {
        int InfiniteTimeout { get; }
        int ReadTimeout { get; set; }
        int WriteTimeout { get; set; }
        void DiscardInBuffer();
        int Read(byte[] buffer, int offset, int count);
        void Write(byte[] buffer, int offset, int count);
    }

    /// <summary>
    /// Frames a request PDU for one slave, sends it and returns the reply PDU. A failed exchange (I/O error, timeout,
    /// bad frame) is tried again Retries times, WaitToRetryMilliseconds apart; a slave's exception reply is not.
    /// </summary>
    public abstract class ModbusTransport : IDisposable
    {
        internal ModbusTransport(IStreamResource streamResource)
        {
            StreamResource = streamResource;
        }

        public int Retries { get; set; }

        public int WaitToRetryMilliseconds { get; set; }

        public int ReadTimeout
        {
            get { return StreamResource.ReadTimeout; }
            set { StreamResource.ReadTimeout = value; }
        }

        public int WriteTimeout
        {
            get { return StreamResource.WriteTimeout; }
            set { StreamResource.WriteTimeout = value; }
        }

        internal IStreamResource StreamResource { get; private set; }

        internal byte[] UnicastMessage(byte slaveAddress, byte[] requestPdu)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    byte[] replyPdu = Exchange(slaveAddress, requestPdu);
                    if (replyPdu[0] == (requestPdu[0] | 0x80))
                    {
                        throw new SlaveException(replyPdu[0], replyPdu[1]);
                    }
                    if (replyPdu[0] != requestPdu[0])
                    {
                        throw new IOException(string.Format("Reply to function {0} has function {1}.", requestPdu[0], replyPdu[0]));
                    }
                    return replyPdu;
                }
                catch (Exception e) when (!(e is SlaveException) && attempt < Retries)
                {
                    Thread.Sleep(WaitToRetryMilliseconds);
                }
            }
        }

        /// <summary>
        /// One request/reply on the wire; returns the reply PDU (function code first).
        /// </summary>
        internal abstract byte[] Exchange(byte slaveAddress, byte[] requestPdu);

        internal void ReadExactly(List<byte> frame, int count)
        {
            var buffer = new byte[count];
            for (int offset = 0; offset < count;)
            {
                int read = StreamResource.Read(buffer, offset, count - offset);
                if (read <= 0)
                {
                    throw new IOException("The connection was closed while a reply was read.");
                }
                offset += read;
            }
            frame.AddRange(buffer);
        }

        public void Dispose()
        {
            StreamResource.Dispose();
        }
    }

    /// <summary>
    /// Modbus TCP: MBAP header (transaction id, protocol 0, length, unit id), then the PDU.
    /// </summary>
    internal sealed class ModbusIpTransport : ModbusTransport
    {
        private ushort m_TransactionId;

        internal ModbusIpTransport(IStreamResource streamResource) : base(streamResource)
        {
        }

        internal static byte[] BuildFrame(ushort transactionId, byte unitId, byte[] pdu)
        {
            var frame = new List<byte> { (byte)(transactionId >> 8), (byte)transactionId, 0, 0,
                                         (byte)((pdu.Length + 1) >> 8), (byte)(pdu.Length + 1), unitId };
            frame.AddRange(pdu);
            return frame.ToArray();
        }

        internal override byte[] Exchange(byte slaveAddress, byte[] requestPdu)
        {
            ushort transactionId = ++m_TransactionId;
            byte[] request = BuildFrame(transactionId, slaveAddress, requestPdu);
            StreamResource.Write(request, 0, request.Length);

            var reply = new List<byte>();
            ReadExactly(reply, 6);
            int length = (reply[4] << 8) | reply[5];
            if (((reply[0] << 8) | reply[1]) != transactionId || reply[2] != 0 || reply[3] != 0 || length < 2)
            {
                throw new IOException("Invalid MBAP header in reply.");
            }
            ReadExactly(reply, length);
            return reply.GetRange(7, length - 1).ToArray();
        }
    }

    /// <summary>
    /// Modbus RTU: slave address, PDU, CRC16 (polynomial 0xA001, start 0xFFFF, low byte first).
    /// </summary>
    internal sealed class ModbusRtuTransport : ModbusTransport
    {
        internal ModbusRtuTransport(IStreamResource streamResource) : base(streamResource)
        {
        }

        internal static ushort Crc16(IList<byte> data, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }

        internal static byte[] BuildFrame(byte slaveAddress, byte[] pdu)
        {
            var frame = new List<byte> { slaveAddress };
            frame.AddRange(pdu);
            ushort crc = Crc16(frame, frame.Count);
            frame.Add((byte)crc);
            frame.Add((byte)(crc >> 8));
            return frame.ToArray();
        }

        internal override byte[] Exchange(byte slaveAddress, byte[] requestPdu)
        {
            byte[] request = BuildFrame(slaveAddress, requestPdu);
            StreamResource.DiscardInBuffer();
            StreamResource.Write(request, 0, request.Length);

            // RTU has no length field: the reply's length follows from its function code.
            var reply = new List<byte>();
            ReadExactly(reply, 2);
            if ((reply[1] & 0x80) != 0)
            {
                ReadExactly(reply, 1);
            }
            else if (reply[1] == ModbusFunctions.ReadDeviceIdentification)
            {
                ReadExactly(reply, 6);
                for (int i = 0, objects = reply[7]; i < objects; i++)
                {
                    ReadExactly(reply, 2);
                    ReadExactly(reply, reply[reply.Count - 1]);
                }
            }
            else
            {
                ReadExactly(reply, 1);
                ReadExactly(reply, reply[2]);
            }
            ReadExactly(reply, 2);

            ushort crc = Crc16(reply, reply.Count - 2);
            if (reply[reply.Count - 2] != (byte)crc || reply[reply.Count - 1] != (byte)(crc >> 8) || reply[0] != slaveAddress)
            {
                throw new IOException("RTU reply with a wrong CRC or slave address.");
            }
            return reply.GetRange(1, reply.Count - 3).ToArray();
        }
    }

    /// <summary>
    /// A serial port as stream resource.
    /// </summary>
    internal sealed class SerialPortAdapter : IStreamResource
    {
        private readonly SerialPort m_Port;

        internal SerialPortAdapter(SerialPort port)
        {
            m_Port = port;
        }

        public int InfiniteTimeout { get { return SerialPort.InfiniteTimeout; } }
        public int ReadTimeout { get { return m_Port.ReadTimeout; } set { m_Port.ReadTimeout = value; } }
        public int WriteTimeout { get { return m_Port.WriteTimeout; } set { m_Port.WriteTimeout = value; } }
        public void DiscardInBuffer() { m_Port.DiscardInBuffer(); }
        public int Read(byte[] buffer, int offset, int count) { return m_Port.Read(buffer, offset, count); }
        public void Write(byte[] buffer, int offset, int count) { m_Port.Write(buffer, offset, count); }
        public void Dispose() { m_Port.Dispose(); }
    }

    internal static class ModbusFunctions
    {
        internal const byte ReadInputRegisters = 0x04;
        internal const byte ReadDeviceIdentification = 0x2B;
        internal const byte MeiReadDeviceIdentification = 0x0E;
    }
}

namespace Modbus
{
    /// <summary>
    /// The slave answered with an exception reply (function code | 0x80, exception code).
    /// </summary>
    public class SlaveException : Exception
    {
        public SlaveException(byte functionCode, byte slaveExceptionCode)
            : base(string.Format("Slave exception {0} for function {1}.", slaveExceptionCode, functionCode & 0x7F))
        {
            SlaveExceptionCode = slaveExceptionCode;
        }

        public byte SlaveExceptionCode { get; private set; }
    }
}
