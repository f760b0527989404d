using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Modbus;
using Modbus.Device;
using Modbus.IO;
using Xunit;

namespace LordeNo.Tests.DataProvider
{
    public class ModbusFrameTests
    {
        /// <summary>
        /// Records what the master writes and hands out the given reply bytes.
        /// </summary>
        private sealed class ScriptedStream : IStreamResource
        {
            private readonly Queue<byte> m_Reply;

            public ScriptedStream(params byte[] reply)
            {
                m_Reply = new Queue<byte>(reply);
            }

            public readonly List<byte> Written = new List<byte>();
            public int InfiniteTimeout { get { return -1; } }
            public int ReadTimeout { get; set; }
            public int WriteTimeout { get; set; }
            public void DiscardInBuffer() { }
            public void Write(byte[] buffer, int offset, int count) { Written.AddRange(buffer.Skip(offset).Take(count)); }
            public void Dispose() { }

            public int Read(byte[] buffer, int offset, int count)
            {
                int read = Math.Min(count, m_Reply.Count);
                for (int i = 0; i < read; i++) buffer[offset + i] = m_Reply.Dequeue();
                return read;
            }
        }

        [Fact]
        public void IpMaster_ReadInputRegisters_SendsMbapFrameAndReadsBigEndianRegisters()
        {
            var stream = new ScriptedStream(0x00, 0x01, 0x00, 0x00, 0x00, 0x07, 0x11, 0x04, 0x04, 0x12, 0x34, 0x00, 0x07);

            ushort[] registers = ModbusIpMaster.CreateIp(stream).ReadInputRegisters(0x11, 1000, 2);

            Assert.Equal(new byte[] { 0x00, 0x01, 0x00, 0x00, 0x00, 0x06, 0x11, 0x04, 0x03, 0xE8, 0x00, 0x02 }, stream.Written);
            Assert.Equal(new ushort[] { 0x1234, 7 }, registers);
        }

        [Fact]
        public void RtuTransport_FramesWithCrc16_AndChecksTheReplyCrc()
        {
            var master = new ModbusRtuTransport(new ScriptedStream(0x01, 0x04, 0x02, 0x00, 0x0A, 0x39, 0x37));
            Assert.Equal(new byte[] { 0x04, 0x02, 0x00, 0x0A }, master.UnicastMessage(1, new byte[] { 0x04, 0x00, 0x00, 0x00, 0x01 }));
            Assert.Equal(new byte[] { 0x01, 0x04, 0x00, 0x00, 0x00, 0x01, 0x31, 0xCA }, ModbusRtuTransport.BuildFrame(1, new byte[] { 0x04, 0x00, 0x00, 0x00, 0x01 }));

            var corrupted = new ModbusRtuTransport(new ScriptedStream(0x01, 0x04, 0x02, 0x00, 0x0A, 0x39, 0x38));
            Assert.Throws<IOException>(() => corrupted.UnicastMessage(1, new byte[] { 0x04, 0x00, 0x00, 0x00, 0x01 }));
        }

        [Fact]
        public void Master_ReportsSlaveExceptionAndNullDeviceInfoWithoutAnswer()
        {
            var exceptionReply = new ScriptedStream(0x00, 0x01, 0x00, 0x00, 0x00, 0x03, 0x01, 0x84, 0x02);
            Assert.Equal(2, Assert.Throws<SlaveException>(() => ModbusIpMaster.CreateIp(exceptionReply).ReadInputRegisters(1, 0, 1)).SlaveExceptionCode);

            Assert.Null(ModbusIpMaster.CreateIp(new ScriptedStream()).GetDeviceInfo(1));
        }
    }
}
