/*
 * Reads and writes the config PROM blob. FromBuffer bounds-checks the buffer, then reads the
 * config record and the 60 bytes after it, starting past the header. ToBuffer writes the header,
 * the record and those bytes back in the same order.
 */
using System;
using LordeNo.Common;
using LordeNo.DataSource.ArmFluxus.Raw;

namespace LordeNo.DataSource.ArmFluxus
{
    class ConfigPromBlob : Blob
    {
        private readonly tBI_ConfigProm m_ConfigProm;
        private readonly Byte[] m_Reserved;

        private ConfigPromBlob(BlobHeader header, ref tBI_ConfigProm configProm, Byte[] reserved)
            : base(header)
        {
            m_ConfigProm = configProm;
            m_Reserved = reserved;
        }

        public static ConfigPromBlob FromBuffer(BlobHeader header, Byte[] buffer, Int32 offset)
        {
            // Check for buffer overflow
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
                return null;

            offset += BlobHeader.DataOffset;

            tBI_ConfigProm configPromBlob = new tBI_ConfigProm();
            Marshalling.ReadStructure(buffer, ref offset, ref configPromBlob);

            // The 60 bytes that follow the record are kept as read so that ToBuffer can write them
            // back.
            Byte[] reserved = ReadBytes(buffer, ref offset, 60);

            return new ConfigPromBlob(header, ref configPromBlob, reserved);
        }

        public override Int32 ToBuffer(Byte[] buffer, Int32 offset)
        {
            Header.ToBuffer(buffer, ref offset);
            Marshalling.WriteStructure(m_ConfigProm, buffer, ref offset);
            WriteBytes(m_Reserved, buffer, ref offset);
            // Returns the header's BlobSize rather than the number of bytes written.
            return Header.BlobSize;
        }
    }
}
