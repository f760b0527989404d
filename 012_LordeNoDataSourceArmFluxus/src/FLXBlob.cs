/*
 * Holds the payload of a V25F blob as raw bytes, taken from between the blob header and the end of
 * its used area, without parsing it. A blob is either read from a buffer, or created empty and
 * later filled through Update. Update rebuilds the header from the payload length, so ToBuffer
 * always writes a header that matches the bytes after it.
 */
using System;
using System.Collections.Generic;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class FLXBlob : Blob
    {
        private byte[] m_FLXData;

        /// <summary>
        /// An empty blob's BlobSize covers only the header and its UsedSize is 0, so HasData stays
        /// false until Update is called.
        /// </summary>
        public FLXBlob()
            : base(BlobType.V25F, blobSize: BlobHeader.DataOffset, usedSize: 0)
        {
            m_FLXData = new byte[0];
        }

        private FLXBlob(BlobHeader header, byte[] flxData)
            : base(header)
        {
            m_FLXData = flxData;
        }

        public static FLXBlob FromBuffer(BlobHeader header, byte[] buffer, int offset)
        {
            // Returns null when the buffer ends before the used area does; only UsedSize bytes
            // after the header are copied.
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
            {
                // Not enough bytes in buffer
                return null;
            }

            var dataStart = offset + BlobHeader.DataOffset;

            var data = new byte[header.UsedSize];
            Array.Copy(buffer, dataStart, data, 0, header.UsedSize);

            return new FLXBlob(header, data);
        }

        public override int ToBuffer(byte[] buffer, int offset)
        {
            Header.ToBuffer(buffer, offset);
            var dataStart = offset + BlobHeader.DataOffset;
            m_FLXData.CopyTo(buffer, dataStart);

            return Header.BlobSize;
        }

        public void Update(byte[] flxData)
        {
            // Stores the caller's array itself. Example: a 100-byte payload gives UsedSize 100 and
            // BlobSize 100 plus DataOffset.
            m_FLXData = flxData;
            var usedSize = flxData.Length;
            Header = new BlobHeader(BlobType.V25F, usedSize + BlobHeader.DataOffset, usedSize, 1);
        }

        /// <summary>
        /// Returns the stored array rather than a copy, so changes made by the caller show up in
        /// what ToBuffer writes.
        /// </summary>
        public byte[] GetData()
        {
            return m_FLXData;
        }

        public bool HasData()
        {
            return m_FLXData.Length > 0;
        }
    }
}
