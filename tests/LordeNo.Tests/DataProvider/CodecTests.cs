/*
 * Round-trip and edge-case tests for the ARM codec layer: LZ77 packing, the CRC-16, command
 * encoding and answer decoding, the TCP and USB headers, and measure-mode parsing. Each test
 * builds its input in memory and calls the static codec methods directly, with no meter or
 * connection. The zipped answers are made by re-using the payload of an encoded command behind a
 * reply header. This makes EncodeCommand and DecodeAnswer check each other.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using LordeNo.Contracts.DataProvider;
using LordeNo.DataProvider.ArmFluxus;
using LordeNo.DataProvider.ArmFluxus.Commands;
using LordeNo.DataProvider.ArmFluxus.Contracts;
using Xunit;

namespace LordeNo.Tests.DataProvider
{
    public class CodecTests
    {
        /// <summary>
        /// Builds deterministic inputs of three kinds. "repeating" is 3000 bytes cycling 0 to 4.
        /// "random" is 3000 bytes of (i*7919+13)%251, so values stay in 0..250; for example i=0
        /// gives 13 and i=1 gives 7932%251=151. Any other kind, "short" included, gives a
        /// seven-byte array with a run of three 0xFF bytes.
        /// </summary>
        private static byte[] Payload(string kind)
        {
            switch (kind)
            {
                case "repeating": return Enumerable.Range(0, 3000).Select(i => (byte)(i % 5)).ToArray();
                case "random": return Enumerable.Range(0, 3000).Select(i => (byte)((i * 7919 + 13) % 251)).ToArray();
                default: return new byte[] { 0x00, 0xFF, 0xFF, 0xFF, 0x00, 0x00, 0x01 };
            }
        }

        [Theory]
        [InlineData("repeating")]
        [InlineData("random")]
        [InlineData("short")]
        public void Lz77_Uncompress_GivesBackWhatCompressFastPacked(string kind)
        {
            byte[] data = Payload(kind);
            var packed = new MemoryStream();
            // CompressFast reports through its return value whether it packed the data, so a false
            // result fails the test before the unpack step.
            Assert.True(LZ77DotNet.CompressFast(data, packed));

            var unpacked = new MemoryStream();
            // Unpacks from offset 0 of the packed bytes into a fresh stream, so the unpacked
            // stream holds only what Uncompress wrote.
            LZ77DotNet.Uncompress(packed.ToArray(), 0, unpacked);

            Assert.Equal(data, unpacked.ToArray());
        }

        [Fact]
        public void Crc16Ccitt_GivesTheCheckValueOfCcittFalse()
        {
            // Feeds the nine ASCII digits "123456789" from offset 0 and reads the 16-bit Word;
            // 0x29B1 is the check value that the test name attributes to the CCITT-FALSE variant.
            Assert.Equal(0x29B1, new Crc16Ccitt().AddBytes(Encoding.ASCII.GetBytes("123456789"), 0).Word);
        }

        [Fact]
        public void EncodeCommand_WritesHeaderThenZippedPayload_WhichDecodeAnswerUnpacks()
        {
            byte[] setup = Payload("repeating");
            // The setup blob is packed with BlobZipped, and the two arguments ChannelA and On ride
            // in the header.
            byte[] command = ArmFluxusCodec.EncodeCommand(FluxusCommandCompression.BlobZipped, FluxusCommand.Setup,
                                                          FluxusSubCommand.WriteCurrentSetup, EFluxusArgument.ChannelA, EFluxusArgument.On, setup);

            // The first five bytes form the command header; the last two are the characters 'A'
            // and '+' for the two arguments.
            Assert.Equal(new byte[] { 0x63, 0x0B, 0x01, (byte)'A', (byte)'+' }, command.Take(5).ToArray());
            // The header is followed at offset 5 by the unpacked payload length as a UInt32: 3000
            // for the "repeating" payload.
            Assert.Equal((uint)setup.Length, BitConverter.ToUInt32(command, 5));

            // The meter zips its replies in the same way: the zipped payload behind a reply header.
            byte[] reply = new byte[] { 0x61, 0, 0, (byte)'+' }.Concat(command.Skip(5)).ToArray();
            FluxusResult result;
            EFluxusArgument argument;
            byte[] blob;
            // The '+' at reply index 3 comes back as EFluxusArgument.On, and the blob is the
            // unpacked setup, not the zipped bytes.
            Assert.Equal(ArmFluxusResult.Success, ArmFluxusCodec.DecodeAnswer(reply, out result, out argument, out blob));
            Assert.Equal(FluxusResult.Success, result);
            Assert.Equal(EFluxusArgument.On, argument);
            Assert.Equal(setup, blob);
        }

        /// <summary>
        /// The cases cover a four-byte plain reply with no payload, which gives a null blob, and
        /// trailing bytes returned as the blob. They also cover a reply too short for its header,
        /// and a 0x61 reply whose length field says 3 but whose remaining bytes do not unpack.
        /// </summary>
        [Theory]
        [InlineData(new byte[] { 0x41, 5, 0, 0 }, ArmFluxusResult.Success, null)]
        [InlineData(new byte[] { 0x41, 0, 0, 0, 1, 2 }, ArmFluxusResult.Success, new byte[] { 1, 2 })]
        [InlineData(new byte[] { 0x41, 0 }, ArmFluxusResult.ProtocolViolation, null)]
        [InlineData(new byte[] { 0x61, 0, 0, 0, 3, 0, 0, 0, 0, 0, 1, 0 }, ArmFluxusResult.ProtocolViolation, null)]
        public void DecodeAnswer_PlainShortAndUnzippableReplies(byte[] reply, ArmFluxusResult expected, byte[] expectedBlob)
        {
            FluxusResult result;
            EFluxusArgument argument;
            byte[] blob;

            Assert.Equal(expected, ArmFluxusCodec.DecodeAnswer(reply, out result, out argument, out blob));
            Assert.Equal(expectedBlob, blob);
        }

        [Fact]
        public void DecodeAnswer_RejectsZippedReplyWithBadCrc()
        {
            byte[] command = ArmFluxusCodec.EncodeCommand(FluxusCommandCompression.Zipped, FluxusCommand.Logger,
                                                          FluxusSubCommand.ReadDataLogger, EFluxusArgument.None, EFluxusArgument.None, Payload("random"));
            // The length field and zipped payload of a Logger command are put behind a reply
            // header, as in the zipped-setup test above.
            byte[] reply = new byte[] { 0x61, 0, 0, 0 }.Concat(command.Skip(5)).ToArray();
            // Flips the lowest bit of the final byte, which spoils the checksum that ends the
            // zipped data.
            reply[reply.Length - 1] ^= 0x01;

            FluxusResult result;
            EFluxusArgument argument;
            byte[] blob;
            Assert.Equal(ArmFluxusResult.ProtocolViolation, ArmFluxusCodec.DecodeAnswer(reply, out result, out argument, out blob));
            // A protocol violation leaves the out blob null, so no partly unpacked data leaks out.
            Assert.Null(blob);
        }

        [Fact]
        public void TcpHeader_DecodesWhatWasEncoded_AndRejectsAnotherSignature()
        {
            // Version 1, size 1234, then two flags: the first set and the second clear. The decode
            // shows this gives exactly InfoBits.KeepAlive.
            byte[] header = CodecTcp.EncodeTcpHeader(1, 1234, true, false);
            byte version;
            CodecTcp.InfoBits infoBits;
            uint size;

            Assert.Equal(CodecTcp.DecodeResult.Success, CodecTcp.DecodeTcpHeader(header, out version, out infoBits, out size));
            // Compares all three out values in one assertion by boxing them into object arrays.
            Assert.Equal(new object[] { (byte)1, CodecTcp.InfoBits.KeepAlive, 1234u }, new object[] { version, infoBits, size });

            // Overwriting the first byte breaks the header signature, so the same buffer is now
            // rejected as InvalidPacket.
            header[0] = (byte)'X';
            Assert.Equal(CodecTcp.DecodeResult.InvalidPacket, CodecTcp.DecodeTcpHeader(header, out version, out infoBits, out size));
        }

        [Fact]
        public void UsbAck_ShorterThanAnAckPacket_IsInvalidLength()
        {
            byte sessionId;
            int packetNumber;
            CodecUsb.ControlBits controlBits;

            // A four-byte buffer is below the ack packet length, so decoding stops with
            // InvalidLength before any field is read.
            Assert.Equal(CodecUsb.DecodeResult.InvalidLength, CodecUsb.DecodeAckPacket(new byte[4], out sessionId, out packetNumber, out controlBits));
        }

        [Fact]
        public void MeasureModeInfos_OfTwoDevices_KeepTheirOwnChannels()
        {
            // A 128-byte blob whose first two bytes are 'A' and 2 is expected to parse as
            // MeasureMode.Running.
            var measuring = new byte[128];
            measuring[0] = (byte)'A';
            measuring[1] = 2;
            var first = new MeasureModeInfos();
            var second = new MeasureModeInfos();

            first.SetInfoMeasureAndMiscBlob(measuring);
            // The second instance gets an all-zero blob after the first was filled; its empty
            // ChannelInfo shows that the channels parsed for the first are not shared.
            second.SetInfoMeasureAndMiscBlob(new byte[128]);

            Assert.Equal(MeasureMode.Running, first.MeasureMode);
            Assert.Empty(second.ChannelInfo);
        }
    }
}
