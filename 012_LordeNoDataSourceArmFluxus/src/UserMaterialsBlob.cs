/*
 * Holds a device's user material library as raw marshalled structures and converts it to and from
 * the Material objects used elsewhere. After the header, FromBuffer reads 32 flag bytes, a
 * one-byte entry count, a two-byte entry size and a reserved byte, and then the entries; ToBuffer
 * writes the same layout back. Update replaces the entries from Material objects and recomputes
 * the header sizes that ToBuffer's return value and the serializer's buffer sizing rely on.
 * GetData goes the other way and can attach comments from a UserLibraryCommentsBlob.
 */
using System;
using System.Linq;

using LordeNo.Common;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.ArmFluxus.Raw;


namespace LordeNo.DataSource.ArmFluxus
{
    internal class UserMaterialsBlob : Blob
    {
        private tBI_UBibMaterialData[] m_UserMaterials;

        /// <summary>
        /// These fields are kept only to be written back unchanged; m_Reserved holds the 32 leading
        /// flag bytes.
        /// </summary>
        private readonly byte m_ReservedByte;
        private readonly byte[] m_Reserved;

        private UserMaterialsBlob(BlobHeader header, tBI_UBibMaterialData[] userMaterials, byte reservedByte, byte[] reserved)
            : base(header)
        {
            m_UserMaterials = userMaterials;
            m_ReservedByte = reservedByte;
            m_Reserved = reserved;
        }

        /// <summary>
        /// The 36 used bytes are the fixed fields before the entries (32 + 1 + 2 + 1). 68 is the
        /// size of the whole blob with no entries, the same base that Update uses.
        /// </summary>
        public static UserMaterialsBlob CreateEmpty()
        {
            BlobHeader header = new BlobHeader(BlobType.UBMA, 68, 32 + 4, 1);
            return new UserMaterialsBlob(header, new tBI_UBibMaterialData[0], 0, new byte[32]);
        }

        public static new Blob FromBuffer(BlobHeader header, byte[] buffer, int offset)
        {
            // If the declared used size does not fit in the buffer, null is returned, and that
            // stops the serializer's blob walk.
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length) { return null; }

            int localOffset = offset + BlobHeader.DataOffset;

            byte[] helpTextFlags = ReadBytes(buffer, ref localOffset, 32);
            byte bibNumEntries = ReadByte(buffer, ref localOffset);
            UInt16 bibEntrySize = ReadUint16(buffer, ref localOffset);
            byte reservedByte = ReadByte(buffer, ref localOffset);

            // Only entries of exactly MaterialNewSize bytes are decoded. Any other size is logged,
            // and the blob is handed to UnknownBlob instead.
            if (bibEntrySize == ArmFlxConstants.MaterialNewSize)
            {
                tBI_UBibMaterialData[] userMaterials = ReadStructureArray<tBI_UBibMaterialData>(buffer, localOffset, bibNumEntries, bibEntrySize);

                return new UserMaterialsBlob(header, userMaterials, reservedByte, helpTextFlags);
            }

            s_Log.LogWarning($"FromBuffer - Unknown material item data size of {bibEntrySize}. User materials could not be read!");
            return UnknownBlob.FromBuffer(header, buffer, offset, false);
        }

        /// <summary>
        /// Writes the fields in the order FromBuffer reads them and always records MaterialNewSize
        /// as the entry size, the only size FromBuffer accepts. The count field is a single byte.
        /// The returned size comes from the header, so it is only correct once Update has
        /// recomputed it.
        /// </summary>
        public override int ToBuffer(byte[] buffer, int offset)
        {
            this.Header.ToBuffer(buffer, ref offset);

            WriteBytes(m_Reserved, buffer, ref offset);
            WriteByte((byte)m_UserMaterials.Length, buffer, ref offset);
            WriteUInt16(ArmFlxConstants.MaterialNewSize, buffer, ref offset);
            WriteByte(m_ReservedByte, buffer, ref offset);

            WriteStructureArray(this.m_UserMaterials, ArmFlxConstants.MaterialNewSize, buffer, offset);

            return Header.BlobSize;
        }

        public int Count => m_UserMaterials.Length;

        /// <summary>
        /// Materials without BinaryData are dropped, and the rest are unmarshalled from those
        /// bytes. With 3 kept entries the blob size becomes 68 + 3 × MaterialNewSize, and the used
        /// size is that value minus the header's data offset.
        /// </summary>
        public void Update(Material[] materials)
        {
            m_UserMaterials = materials.Where(m => m.BinaryData != null)
                                       .Select(m =>
                                       {
                                           tBI_UBibMaterialData d = default(tBI_UBibMaterialData);
                                           Marshalling.ReadStructure(m.BinaryData, 0, ref d);
                                           return d;
                                       })
                                       .ToArray();

            int newBlobSize = 68 + ArmFlxConstants.MaterialNewSize * m_UserMaterials.Length;
            Header = new BlobHeader(Header.Type, newBlobSize, newBlobSize - BlobHeader.DataOffset, Header.Version);
        }

        public Material[] GetData(UserLibraryCommentsBlob commentsBlob)
        {
            Material[] d = new Material[this.Count];

            for (int i = 0; i < this.Count; i++)
            {
                d[i] = GetMaterial(ref m_UserMaterials[i]);
                if (commentsBlob != null)
                {
                    // GetMaterial sets Item to a DescAndHash; its description and hash are the key
                    // for the comment lookup.
                    DescAndHash descAndHash = d[i].Item as DescAndHash;
                    d[i].Comment = commentsBlob.GetComment(descAndHash.Desc, descAndHash.Hash);
                }
            }

            return d;
        }

        private static Material GetMaterial(ref tBI_UBibMaterialData raw)
        {
            Material d = new Material();
            // The raw structure is copied back into bytes so that Update can rebuild the same
            // entry later.
            d.BinaryData = new byte[ArmFlxConstants.MaterialNewSize];
            Marshalling.WriteStructure<tBI_UBibMaterialData>(raw, d.BinaryData, 0);
            d.InfoOptBits = raw.InfoOptBits;
            d.Item = GetDescAndHash(ref raw.Props.DescAndHash);
            d.Name = ArrayToString(raw.Name);
            d.BibInfoOptBits = raw.Props.InfoBits;
            d.PropertyBits = raw.Props.PropertyBits;
            d.isPlastic = Bool32ToBool(raw.Props.PropertyBits, 2u);

            d.IdAndProtect = new IdAndProtect();
            d.IdAndProtect.Created = raw.BibInfoData.CreatedDMY;
            d.IdAndProtect.Modified = raw.BibInfoData.LastModifiedDMY;

            d.isDataAsBinary = false;

            d.isDataAsBinarySpecified = false;

            System.Collections.Generic.List<ItemsChoiceType1> lstItemsElementName = new System.Collections.Generic.List<ItemsChoiceType1>();
            System.Collections.Generic.List<object> lstItems = new System.Collections.Generic.List<object>();

            // Items and ItemsElementName run in parallel: the name at each index tags the value at
            // the same index, with the four curves first and then the roughness.
            CharacteristicCurves c = GetCharacteristicCurves(ref raw.Props.SoundSpeedLong);
            lstItemsElementName.Add(ItemsChoiceType1.SoundSpeedLong);
            lstItems.Add(c);

            c = GetCharacteristicCurves(ref raw.Props.SoundSpeedTrans);
            lstItemsElementName.Add(ItemsChoiceType1.SoundSpeedTrans);
            lstItems.Add(c);

            c = GetCharacteristicCurves(ref raw.Props.DampLong);
            lstItemsElementName.Add(ItemsChoiceType1.AttenuationLong);
            lstItems.Add(c);

            c = GetCharacteristicCurves(ref raw.Props.DampTrans);
            lstItemsElementName.Add(ItemsChoiceType1.AttenuationTrans);
            lstItems.Add(c);

            lstItemsElementName.Add(ItemsChoiceType1.Roughness);
            lstItems.Add((double)raw.Props.Roughness);

            d.ItemsElementName = lstItemsElementName.ToArray();
            d.Items = lstItems.ToArray();

            // There are always eight localized names. Slots whose LangID is 0 stay as empty
            // objects, not null.
            d.localizedName = new MaterialLocalizedName[8];

            for (int i = 0; i < 8; i++)
            {
                d.localizedName[i] = new MaterialLocalizedName();
                if (raw.LocalizedNames.Language[i].LangID != 0)
                {
                    d.localizedName[i].languageId = raw.LocalizedNames.Language[i].LangID;
                    d.localizedName[i].name = ArrayToString(raw.LocalizedNames.Language[i].Name);
                }
            }

            return d;
        }
    }
}
