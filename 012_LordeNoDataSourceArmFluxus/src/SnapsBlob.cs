/*
 * Holds the snap logger setup as ASCII text that fills exactly UsedSize bytes after the header,
 * and exposes it as a SetupSnapLogger; ToBuffer writes the header at offset and the text starting
 * DataOffset bytes later.
 */
using LordeNo.DataSource.Common.Generated;
using System;
using System.Text;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class SnapsBlob : Blob
    {
        private readonly string m_SnapText;

        private SnapsBlob(BlobHeader header, string snapText)
            : base(header)
        {
            m_SnapText = snapText;
        }

        public static SnapsBlob FromBuffer(BlobHeader header, Byte[] buffer, int offset)
        {
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
            {
                return null;
            }

            int pos = offset + BlobHeader.DataOffset;
            int count = (int)header.UsedSize;
            // Bytes above 0x7F decode to '?', so such text does not come back unchanged when
            // written.
            string snapText = Encoding.ASCII.GetString(buffer, pos, count);

            return new SnapsBlob(header, snapText);
        }

        public override int ToBuffer(byte[] buffer, int offset)
        {
            Header.ToBuffer(buffer, offset);

            int pos = offset + BlobHeader.DataOffset;
            Encoding.ASCII.GetBytes(m_SnapText).CopyTo(buffer, pos);

            return Header.BlobSize;
        }

        /// <summary>
        /// Counts characters, which for ASCII equals the number of bytes ToBuffer writes.
        /// </summary>
        public int Length { get { return m_SnapText.Length; } }

        public SetupSnapLogger GetData()
        {
            var data = new SetupSnapLogger
            {
                AsTxt = m_SnapText
            };

            return data;
        }
    }
}
