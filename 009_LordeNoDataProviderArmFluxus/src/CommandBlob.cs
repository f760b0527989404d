/*
 * Builds an outgoing command from a five-byte header and an optional payload. When the compression
 * mode asks for it, the payload is zipped and an 8-byte compressed-blob header goes in front of
 * it. The header object is held by reference, so EncodePayload can reset its compression byte
 * after a failed compression, before GetBytes serialises it.
 */
using System;
using System.Linq;
using System.IO;
using GardeVik.Tools.TraceLog;
using LordeNo.DataProvider.ArmFluxus.Commands;
using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider.ArmFluxus
{
    internal class CommandBlob
    {
        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.CommandBlob");

        internal CommandBlob(FluxusCommandCompression compression, FluxusCommand command, FluxusSubCommand subCommand,
            EFluxusArgument arg0 = EFluxusArgument.None, EFluxusArgument arg1 = EFluxusArgument.None, Byte[] blob = null)
        {
            m_Compression = compression;
            Header = new CommandHeader(m_Compression, command, subCommand, arg0, arg1);
            // Without a blob, Payload stays null and GetBytes sends the five header bytes alone.
            if (null != blob)
            {
                EncodePayload(blob);
            }
        }

        private void EncodePayload(byte[] blob)
        {
            m_Payload = blob;
            // Both BlobZipped and Zipped compress the blob; any other mode sends it unchanged.
            if ((FluxusCommandCompression.BlobZipped == m_Compression) || (FluxusCommandCompression.Zipped == m_Compression))
            {
                using (var stream = new MemoryStream())
                {
                    if (LZ77DotNet.CompressFast(blob, stream))
                    {
                        // the compressed buffer is copied into an array once more, then the header is
                        // prepended and the result is transformed into an array.
                        var compressedPayload = stream.ToArray();
                        // For example, a 100-byte blob compressed to 40 bytes gives OriginalSize
                        // 100 and the CRC of those 40 bytes, so the payload becomes 48 bytes and
                        // the whole command 53.
                        uint originalSize = (uint)blob.Length;
                        ushort crc = new Crc16Ccitt().AddBytes(compressedPayload, 0).Word;
                        var compressedHeader = new CompressedBlobHeader(originalSize, crc);

                        m_Payload = compressedHeader.GetBytes().Concat(compressedPayload).ToArray();
                    }
                    else
                    {
                        s_Log.LogError("Compressing the blob failed");
                        // m_Payload still holds the raw blob here, so the header is switched to
                        // None to match the uncompressed payload that gets sent.
                        Header.Compression = FluxusCommandCompression.None;
                    }
                }
            }

            Payload = m_Payload;
        }

        private FluxusCommandCompression m_Compression;

        internal CommandHeader Header { get; private set; }

        internal Byte[] Payload { get; private set; }

        private Byte[] m_Payload;

        internal byte[] GetBytes()
        {
            using (var stream = new MemoryStream())
            {
                var header = Header.GetBytes();
                stream.Write(header, 0, header.Length);
                if (null != Payload)
                {
                    stream.Write(Payload, 0, Payload.Length);
                }

                return stream.ToArray();
            }
        }
    }
}
