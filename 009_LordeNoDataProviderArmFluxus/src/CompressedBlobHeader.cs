/*
 * Reads and writes the eight-byte header placed before a zipped payload: a 32-bit original size, a
 * 16-bit CRC of the compressed bytes, an info byte and a reserved byte.
 */
using System;
using System.IO;

namespace LordeNo.DataProvider.ArmFluxus
{
    internal class CompressedBlobHeader
    {
        internal CompressedBlobHeader(Byte[] compressedBlobHeader)
        {
            // BitConverter uses the machine's byte order for both reading and writing; offsets 0,
            // 4, 6 and 7 match the write order in GetBytes.
            OriginalSize = BitConverter.ToUInt32(compressedBlobHeader, 0);
            CRC = BitConverter.ToUInt16(compressedBlobHeader, 4);
            InfoBits = compressedBlobHeader[6];
            Reserved = compressedBlobHeader[7];
        }

        internal CompressedBlobHeader(UInt32 originalSize, ushort crc, byte infobits = 0x01, byte reserved = 0x00)
        {
            OriginalSize = originalSize;
            CRC = crc;
            InfoBits = infobits;
            Reserved = reserved;
        }

        internal UInt32 OriginalSize { get; private set; }

        internal UInt16 CRC { get; private set; }

        internal Byte InfoBits { get; private set; }

        internal Byte Reserved { get; private set; }

        internal byte[] GetBytes()
        {
            var stream = new MemoryStream();
            
            stream.Write(BitConverter.GetBytes(OriginalSize), 0, sizeof(UInt32));
            stream.Write(BitConverter.GetBytes(CRC), 0, sizeof(UInt16));
            stream.WriteByte(InfoBits);
            stream.WriteByte(Reserved);

            return stream.ToArray();
        }
    }
}
