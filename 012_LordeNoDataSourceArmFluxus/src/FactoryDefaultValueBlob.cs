/*
 * Reads and writes the factory default value blob. It uses the same layout as the usage blob:
 * header, 16-bit count, item size byte and reserved byte, followed by the items. Here the only
 * accepted item size is 7. A mismatch returns null without logging anything. IsIntegerItem lets
 * callers classify a single parsed item by a flag in its InfoBits.
 */
using LordeNo.DataSource.ArmFluxus.Raw;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class FactoryDefaultValueBlob : Blob
    {
        internal readonly tBI_FactoryDefaultValueItem[] FactoryDefaultValueItems;
        /// <summary>
        /// Preserved so that ToBuffer can write back the reserved byte unchanged.
        /// </summary>
        private readonly byte m_Reserved;

        private FactoryDefaultValueBlob(BlobHeader header, tBI_FactoryDefaultValueItem[] factoryDefaultValueItems, byte reserved)
            : base(header)
        {
            FactoryDefaultValueItems = factoryDefaultValueItems;
            m_Reserved = reserved;
        }

        public static FactoryDefaultValueBlob FromBuffer(BlobHeader header, byte[] buffer, int offset)
        {
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
            {
                // Not enough bytes in buffer
                return null;
            }

            // The offset moves past the header and then past each header field as it is read,
            // ending at the first item.
            offset += BlobHeader.DataOffset;

            ushort itemCount = ReadUint16(buffer, ref offset);
            byte itemSize = ReadByte(buffer, ref offset);
            byte reserved = ReadByte(buffer, ref offset);

            // Any other item size returns null silently, so the caller gets no blob at all for
            // this section.
            if (itemSize == 7) // Equals sizeOf() the structure <see cref="tBI_FactoryDefaultValueItem"/>
            {
                tBI_FactoryDefaultValueItem[] items = ReadStructureArray<tBI_FactoryDefaultValueItem>(buffer, offset, itemCount, itemSize);
                return new FactoryDefaultValueBlob(header, items, reserved);
            }

            return null;
        }

        public override int ToBuffer(byte[] buffer, int offset)
        {
            Header.ToBuffer(buffer, ref offset);
            WriteUInt16((ushort)FactoryDefaultValueItems.Length, buffer, ref offset);
            // The size byte is written as the constant 7, which is the only value FromBuffer
            // accepts.
            WriteByte(7, buffer, ref offset);
            WriteByte(m_Reserved, buffer, ref offset);
            WriteStructureArray(FactoryDefaultValueItems, 7, buffer, offset);

            return Header.BlobSize;
        }

        /// <summary>
        /// Checks the item's InfoBits against mask 1u through Bool32ToBool.
        /// </summary>
        internal static bool IsIntegerItem(tBI_FactoryDefaultValueItem item)
        {
            return Bool32ToBool(item.InfoBits, 1u);
        }
    }
}
