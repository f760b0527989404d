/*
 * Splits a raw reply into its four-byte header and the bytes after it. When the header says the
 * reply is zipped, it checks those bytes and unzips them. Payload stays null when a zipped payload
 * is too short or fails its CRC, and DecodeAnswer reports that as a protocol violation.
 */
using System;
using System.Linq;
using System.IO;
using GardeVik.Tools.TraceLog;
using LordeNo.DataProvider.ArmFluxus.Commands;
using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider.ArmFluxus
{
    internal class BlobReply
    {
        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.BlobReply");

        internal BlobReply(Byte[] data)
        {
            Header = new BlobHeader(data.Take(ArmFluxusCodec.AnswerHeaderSize).ToArray());
            m_Payload = data.Skip(ArmFluxusCodec.AnswerHeaderSize).ToArray();
            if (FluxusAnswerCompression.Zipped == Header.Compression)
            {
                // A zipped payload must be longer than its 8-byte compressed header, so exactly 8
                // bytes with nothing after them also counts as too short.
                if (ArmFluxusCodec.CompressedBlobHeaderSize < m_Payload.Length)
                {
                    var compressedHeader = new CompressedBlobHeader(m_Payload.Take(ArmFluxusCodec.CompressedBlobHeaderSize).ToArray());
                    // The CRC covers only the compressed bytes after the 8-byte header, the same
                    // bytes CommandBlob hashes when encoding.
                    var crc = new Crc16Ccitt().AddBytes(m_Payload, ArmFluxusCodec.CompressedBlobHeaderSize).Word;

                    if (compressedHeader.CRC == crc)
                    {
                        using (var stream = new MemoryStream())
                        {
                            LZ77DotNet.Uncompress(m_Payload, ArmFluxusCodec.CompressedBlobHeaderSize, stream);

                            Payload = stream.ToArray();
                        }
                    }
                    else
                    {
                        s_Log.LogError(string.Format("Calculated Crc ({0}) and Crc from the CompressedBlobHeader ({1}) are not equal.", crc, compressedHeader.CRC));
                    }
                }
                else
                {
                    s_Log.LogError(string.Format("The payload should be compressed, but it is smaller ({0} bytes) than the header should be.", m_Payload.Length));
                }
            }
            else
            {
                // Unzipped payloads are kept as they are; an empty array here means no data, which
                // DecodeAnswer turns into a null blob.
                Payload = m_Payload;
            }
        }
        
        internal BlobHeader Header { get; private set; }

        internal Byte[] Payload { get; private set; }

        private Byte[] m_Payload;
    }
}
