using GardeVik.Tools.TraceLog;
using System;
using System.IO;

namespace LordeNo.DataProvider.ArmFluxus
{
    /// <summary>
    /// Encodes and decodes the fixed 20-byte header that comes before every TCP blob. The header
    /// carries the blob length, which tells the receiver how many bytes follow.
    /// </summary>
    internal class CodecTcp
    {
        #region Static initializer

        private static readonly Source s_Log = new Source("CodecTcp");
        /// <summary>
        /// Written at the start of every header and compared byte by byte on decode. ASCII gives
        /// one byte per character, so it fills the 4 signature bytes.
        /// </summary>
        private static byte[] s_Signature = EncodeString("FLXC");
        private static byte s_Version = 0;
        private static InfoBits s_InfoBits = InfoBits.None;
        private static uint s_BlobSize = 0;
        private static byte[] s_Reserved = new byte[10];

        #endregion Static initializer

        // Total size of the header
        public const ushort CommandHeaderSize = 4     // signature
                                                + 1   // version
                                                + 1   // infobits
                                                + 4   // blobsize
                                                + 10; // reserved

        public const int DataFragmentSize = 1400;

        internal enum DecodeResult : byte
        {
            Success = 0,
            InvalidPacket = 1
        }

        [Flags]
        internal enum InfoBits : byte
        {
            None = 0,
            WrongHeader = 1 << 0,
            ServerBusy = 1 << 1,
            KeepAlive = 1 << 2,
            HeartBeat = 1 << 3
        }

        /// <summary>
        /// Encodes the Flx/eC TCP header from the defined static values
        /// </summary>
        /// <returns>Encoded TCP header. Its constant length is 20 bytes.</returns>
        public static byte[] EncodeTcpHeader(byte version, uint blobSize, bool keepAlive, bool heartBeat)
        {
            MemoryStream stm = new MemoryStream(); // not affecting memory as this is a local variable

            // BinaryWriter writes multi-byte values little-endian, so a blobSize of 1400 goes out
            // as 78 05 00 00.
            BinaryWriter writer = new BinaryWriter(stm, System.Text.Encoding.ASCII);
            byte infoBits = 0;

            // create info bits
            if (keepAlive)
            {
                infoBits |= (byte)InfoBits.KeepAlive;
            }
            if (heartBeat)
            {
                infoBits |= (byte)InfoBits.HeartBeat;
            }

            // 4 bytes signature
            writer.Write(s_Signature);
            // 1 byte version
            writer.Write(version);
            // 1 byte info bits
            writer.Write(infoBits);
            // 4 bytes blob size
            writer.Write(blobSize);
            // 10 bytes reserved
            writer.Write(s_Reserved);

            return stm.ToArray();
        }

        public static DecodeResult DecodeTcpHeader(
            byte[] header,
            out byte version,
            out InfoBits infoBits,
            out uint blobSize)
        {
            // Outputs are preset to the static defaults, so callers get defined values even when
            // decoding fails.
            version = s_Version;
            infoBits = s_InfoBits;
            blobSize = s_BlobSize;

            int headerSize = header.Length;
            // Only a buffer of exactly 20 bytes is accepted. Shorter or longer input is rejected
            // before anything is read.
            if (CommandHeaderSize != headerSize)
            {
                return DecodeResult.InvalidPacket;
            }

            MemoryStream stm = new MemoryStream(header);
            BinaryReader reader = new BinaryReader(stm, System.Text.Encoding.ASCII);

            int cursor = 0;

            // 4 bytes signature
            reader.ReadBytes(s_Signature.Length);
            bool headerError = !CheckSignature(s_Signature, header);
            if (headerError)
            {
                return DecodeResult.InvalidPacket;
            }
            cursor += s_Signature.Length;

            // 1 byte version
            version = reader.ReadByte();
            cursor += 1;

            // 1 byte info bits
            infoBits = (InfoBits)reader.ReadByte();
            cursor += 1;

            // 4 bytes blob size
            blobSize = reader.ReadUInt32();
            cursor += 4;

            // 1 byte reserved
            reader.ReadByte();
            cursor += 1;

            // 9 bytes reserved
            for (int i = cursor; i < CommandHeaderSize; i++)
            {
                reader.ReadByte();
            }

            return DecodeResult.Success;
        }

        private static byte[] EncodeString(string s)
        {
            MemoryStream stm = new MemoryStream(4);
            BinaryWriter writer = new BinaryWriter(stm, System.Text.Encoding.ASCII);
            // Write(char[]) uses the writer's ASCII encoding, one byte per character.
            writer.Write(s.ToCharArray());
            return stm.ToArray();
        }

        private static bool CheckSignature(
            byte[] signature,
            byte[] buffer)
        {
            int signatureSize = signature.Length;
            // first we check if we 'could' have a valid size for a signature inside the whole
            if (signatureSize > buffer.Length)
            {
                return false;
            }

            // check byte per byte until mismatch
            for (int i = 0; i < signatureSize; i++)
            {
                if (signature[i] != buffer[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
