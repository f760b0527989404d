/*
 * Holds the active fluid and material lists of a configuration buffer as a raw
 * tBI_BibSubstanceActiveLists structure followed by an opaque 386-byte block. FromBuffer checks
 * bounds and reads both after the header. ToBuffer writes header, structure and block back in that
 * same order, so unchanged data round-trips.
 */
using System;
using LordeNo.Common;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class SubstanceListsBlob : Blob
    {
        /// <summary>
        /// Size of the trailing block, which is kept only to be written back exactly as read.
        /// </summary>
        private const int ActiveListReservedSize = 386;

        private tBI_BibSubstanceActiveLists m_ActiveLists;
        private readonly byte[] m_Reserved;

        private SubstanceListsBlob(BlobHeader header, ref tBI_BibSubstanceActiveLists activeLists, byte[] reserved)
            : base(header)
        {
            m_ActiveLists = activeLists;
            m_Reserved = reserved;
        }

        public static SubstanceListsBlob FromBuffer(BlobHeader header, Byte[] buffer, int offset)
        {
            // Returns null when the buffer cannot hold the header plus UsedSize bytes from offset.
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
            {
                return null;
            }

            offset += BlobHeader.DataOffset;

            tBI_BibSubstanceActiveLists activeLists = new tBI_BibSubstanceActiveLists();
            Marshalling.ReadStructure<tBI_BibSubstanceActiveLists>(buffer, ref offset, ref activeLists);

            byte[] reserved = ReadBytes(buffer, ref offset, ActiveListReservedSize);

            return new SubstanceListsBlob(header, ref activeLists, reserved);
        }

        public override int ToBuffer(byte[] buffer, int offset)
        {
            Header.ToBuffer(buffer, ref offset);
            Marshalling.WriteStructure<tBI_BibSubstanceActiveLists>(m_ActiveLists, buffer, ref offset);
            WriteBytes(m_Reserved, buffer, ref offset);

            return Header.BlobSize;
        }

        /// <summary>
        /// Both counts come straight from the lists' own Count fields, cast to int.
        /// </summary>
        public int FluidCount { get { return (int)m_ActiveLists.FluidList.Count; } }
        public int MaterialCount { get { return (int)m_ActiveLists.MaterialList.Count; } }

        public static void Update(SetupSubstanceScrollLists substances)
        {
        }

        public static SetupSubstanceScrollLists GetData()
        {
            var data = new SetupSubstanceScrollLists();

            return data;
        }
    }
}
