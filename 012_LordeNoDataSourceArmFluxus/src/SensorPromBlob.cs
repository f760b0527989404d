/*
 * Holds the sensor PROM records of a configuration buffer and hands out the one that belongs to a
 * measuring channel. The data area starts with a 32-byte reserved block, followed by a 32-bit
 * record count and then the records, with SensorSizeMax passed to the array reader and writer.
 * ToBuffer writes the same layout from the held array and takes the count from the array's length.
 */
using System;
using System.Linq;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class SensorPromBlob : Blob
    {
        private const int SensPromReservedSize = 32;
        private const int SensorSizeMax = 260;

        private readonly tBI_SensPromData[] m_SensorProms;
        private readonly byte[] m_Reserved;

        private SensorPromBlob(BlobHeader header, tBI_SensPromData[] sensorProms, byte[] reserved)
            : base(header)
        {
            m_SensorProms = sensorProms;
            m_Reserved = reserved;
        }

        public static SensorPromBlob FromBuffer(BlobHeader header, Byte[] buffer, int offset)
        {
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
            {
                return null;
            }

            offset += BlobHeader.DataOffset;

            byte[] reserved = ReadBytes(buffer, ref offset, SensPromReservedSize);
            uint numSensProm = ReadUint32(buffer, ref offset);
            tBI_SensPromData[] sensorProms = ReadStructureArray<tBI_SensPromData>(buffer, offset, (int)numSensProm, SensorSizeMax);

            return new SensorPromBlob(header, sensorProms, reserved);
        }

        public override int ToBuffer(byte[] buffer, int offset)
        {
            Header.ToBuffer(buffer, ref offset);

            WriteBytes(m_Reserved, buffer, ref offset);
            WriteUInt32((uint)m_SensorProms.Length, buffer, ref offset);
            WriteStructureArray<tBI_SensPromData>(m_SensorProms, SensorSizeMax, buffer, offset);

            return Header.BlobSize;
        }

        public int Count { get { return m_SensorProms.Length; } }

        /// <summary>
        /// Compares the channel character with the low 16 bits of each record's InfoOptBits; for
        /// example, InfoOptBits 0x00010041 matches 'A'. Returns the first match's SensProm, or an
        /// empty array when nothing matches.
        /// </summary>
        public byte[] GetChannelSensProm(char channel)
        {
            var prom = m_SensorProms.Where(sp => (ushort)sp.InfoOptBits == channel).ToArray();
            if (!prom.Any())
                return new byte[0];

            return prom.First().SensProm;
        }
    }
}
