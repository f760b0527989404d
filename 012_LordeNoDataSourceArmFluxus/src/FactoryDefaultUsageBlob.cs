/*
 * Reads and writes the factory default usage blob. After the common blob header come a 16-bit item
 * count, an item size byte, a reserved byte and then the items. Only an item size of 4 is
 * accepted; any other size logs a warning and yields null instead of a blob. ToBuffer writes the
 * same layout back, with the size fixed at 4 and the reserved byte as it was read.
 */
using LordeNo.DataSource.ArmFluxus.Raw;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class FactoryDefaultUsageBlob : Blob
    {
        internal readonly tBI_FactoryDefaultUsageItem[] FactoryDefaultUsageItems;
        /// <summary>
        /// Kept only so ToBuffer can write this byte back exactly as it was read.
        /// </summary>
        private readonly byte m_Reserved;

        private FactoryDefaultUsageBlob(BlobHeader header, tBI_FactoryDefaultUsageItem[] factoryDefaultUsageItems, byte reserved)
            : base(header)
        {
            FactoryDefaultUsageItems = factoryDefaultUsageItems;
            m_Reserved = reserved;
        }

        public static FactoryDefaultUsageBlob FromBuffer(BlobHeader header, byte[] buffer, int offset)
        {
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
            {
                // Not enough bytes in buffer
                return null;
            }

            // Skips the common header; each read below advances offset, so after the reserved byte
            // it points at the first item.
            offset += BlobHeader.DataOffset;

            ushort itemCount = ReadUint16(buffer, ref offset);
            byte itemSize = ReadByte(buffer, ref offset);
            byte reserved = ReadByte(buffer, ref offset);

            if (itemSize == 4) // Equals sizeOf() the structure <see cref="tBI_FactoryDefaultUsageItem"/>
            {
                tBI_FactoryDefaultUsageItem[] items = ReadStructureArray<tBI_FactoryDefaultUsageItem>(buffer, offset, itemCount, 4);
                return new FactoryDefaultUsageBlob(header, items, reserved);
            }
            s_Log.LogWarning("Factory Default usage blob 'DUSG' could not be read properly.");

            return null;
        }

        public override int ToBuffer(byte[] buffer, int offset)
        {
            Header.ToBuffer(buffer, ref offset);
            // The count fits in 16 bits because the array is set only by the private constructor,
            // which FromBuffer feeds from a ushort count.
            WriteUInt16((ushort)FactoryDefaultUsageItems.Length, buffer, ref offset);
            WriteByte(4, buffer, ref offset);
            WriteByte(m_Reserved, buffer, ref offset);
            // The items start right after the reserved byte, mirroring the read order in
            // FromBuffer.
            WriteStructureArray(FactoryDefaultUsageItems, 4, buffer, offset);

            return Header.BlobSize;
        }
    }
}
