/*
 * Reads and writes the extended min/max bounds blob. Its layout is the header, a 16-bit item
 * count, an item size byte and a reserved byte, followed by the items. Only an item size of 11 is
 * accepted, and any other value returns null. ToBuffer writes the same layout back with the size
 * fixed at 11, keeping the reserved byte. IsIntegerItem classifies a single bound by a flag in its
 * InfoBits.
 */
using LordeNo.DataSource.ArmFluxus.Raw;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class MinMaxBlob : Blob
    {
        internal readonly tBI_ExMinMaxBoundsItem[] MinMaxBounds;
        /// <summary>
        /// Stored so that the reserved byte survives a read and write cycle unchanged.
        /// </summary>
        private readonly byte m_Reserved;

        private MinMaxBlob(BlobHeader header, tBI_ExMinMaxBoundsItem[] minMaxBounds, byte reserved)
            : base(header)
        {
            MinMaxBounds = minMaxBounds;
            m_Reserved = reserved;
        }

        public static MinMaxBlob FromBuffer(BlobHeader header, byte[] buffer, int offset)
        {
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
            {
                // Not enough bytes in buffer
                return null;
            }

            // The offset walks past the header and the three small fields, so the items are read
            // starting from the following byte.
            offset += BlobHeader.DataOffset;

            ushort itemCount = ReadUint16(buffer, ref offset);
            byte itemSize = ReadByte(buffer, ref offset);
            byte reserved = ReadByte(buffer, ref offset);

            // A mismatching size returns null without a warning, so the caller gets no min/max
            // data for this section.
            if (itemSize == 11) // Equals sizeOf() the structure <see cref="tBI_ExMinMaxBoundsItem"/>
            {
                tBI_ExMinMaxBoundsItem[] items = ReadStructureArray<tBI_ExMinMaxBoundsItem>(buffer, offset, itemCount, itemSize);
                return new MinMaxBlob(header, items, reserved);
            }

            return null;
        }

        public override int ToBuffer(byte[] buffer, int offset)
        {
            Header.ToBuffer(buffer, ref offset);
            // The count cannot exceed 16 bits, because the array only ever comes from a ushort
            // count read in FromBuffer.
            WriteUInt16((ushort)MinMaxBounds.Length, buffer, ref offset);
            WriteByte(11, buffer, ref offset);
            WriteByte(m_Reserved, buffer, ref offset);
            WriteStructureArray(MinMaxBounds, 11, buffer, offset);

            return Header.BlobSize;
        }

        /// <summary>
        /// Uses the same InfoBits mask 1u test as the factory default value items.
        /// </summary>
        internal static bool IsIntegerItem(tBI_ExMinMaxBoundsItem item)
        {
            return Bool32ToBool(item.InfoBits, 1u);
        }
    }
}
