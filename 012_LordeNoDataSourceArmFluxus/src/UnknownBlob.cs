/*
 * Keeps a blob it cannot or should not interpret as an exact byte copy, covering the header and
 * the data. ToBuffer then writes those bytes back verbatim. Other blob readers fall back to it
 * when a layout check fails. Each creation is logged, at verbose level for blobs marked obsolete
 * and as a warning otherwise.
 */
using System;
using System.Linq;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class UnknownBlob : Blob
    {
        private readonly byte[] m_Buffer;

        private UnknownBlob(BlobHeader header, byte[] buffer, int offset)
            : base(header)
        {
            // Copies BlobSize bytes starting at the blob's own header, so the header is included
            // and nothing has to be rebuilt on write.
            m_Buffer = new byte[header.BlobSize];
            Array.Copy(buffer, offset, m_Buffer, 0, header.BlobSize);
        }

        public static UnknownBlob FromBuffer(BlobHeader header, byte[] buffer, int offset, bool obsolete = false)
        {
            // The full BlobSize has to fit in the buffer, not just the used size; otherwise the
            // method returns null and logs nothing.
            if (offset + (header.BlobSize) > buffer.Length)
            {
                // Not enough bytes in buffer
                return null;
            }

            if (obsolete)
            {
                // The type code's four bytes, in BitConverter's byte order, are each turned into a
                // char to print the type as readable text.
                s_Log.LogVerbose(string.Format("Obsolete BlobType {0}",
                    new string(BitConverter.GetBytes((uint)header.Type)
                               .Select(b => (char)b)
                               .ToArray())));
            }
            else
            {
                s_Log.LogWarning(string.Format("Unknown BlobType {0}",
                    new string(BitConverter.GetBytes((uint)header.Type)
                    .Select(b => (char)b)
                    .ToArray()))); 
            }

            return new UnknownBlob(header, buffer, offset);
        }

        public override int ToBuffer(byte[] buffer, int offset)
        {
            Array.Copy(m_Buffer, 0, buffer, offset, Header.BlobSize);
            return Header.BlobSize;
        }
    }
}
