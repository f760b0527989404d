/*
 * Parses an event logger section: one fixed logger-file structure followed by a run of event items
 * of equal size. The blob can be written back or converted into the SetupEOILogger data type.
 * FromBuffer checks the declared item count and item size against the blob size before reading
 * anything further. Input that does not add up goes to UnknownBlob, which keeps its bytes
 * unparsed. ToBuffer uses the item size stored in the logger-file structure as the stride between
 * items.
 */
using LordeNo.Common;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class EoiLoggerBlob : Blob
    {
        private tBI_EOILoggerFile m_EoiLoggerFile;
        /// <summary>
        /// Set only from FromBuffer through the private constructor, so Count and GetData reflect
        /// exactly what was parsed.
        /// </summary>
        private readonly tBI_EOIItem[] m_EoiItems; 

        private EoiLoggerBlob(BlobHeader header,
            tBI_EOILoggerFile eoiLoggerFile,
            tBI_EOIItem[] items)
            : base(header)
        {
            m_EoiLoggerFile = eoiLoggerFile;
            m_EoiItems = items;
        }

        public static Blob FromBuffer(BlobHeader header, byte[] buffer, int offset)
        {
            tBI_EOILoggerFile header_EoiLogger = new tBI_EOILoggerFile();
            Marshalling.ReadStructure(buffer, offset, ref header_EoiLogger);
            
            // Unmanaged size of the logger-file structure; it is both the start offset of the item
            // array and part of the size check below.
            int sizeOfHeader = System.Runtime.InteropServices.Marshal.SizeOf(header_EoiLogger);

            // The long cast keeps EOINumber * EOIItemSize from overflowing int. Example: if the
            // structure were 16 bytes, 3 items of 40 bytes would require BlobSize 136. Any other
            // BlobSize, or a nonzero count with item size 0, falls back to UnknownBlob.
            if (header.BlobSize != sizeOfHeader + (long)header_EoiLogger.EOINumber * header_EoiLogger.EOIItemSize
                || (header_EoiLogger.EOINumber > 0 && header_EoiLogger.EOIItemSize == 0))
            {
                return UnknownBlob.FromBuffer(header, buffer, offset); 
            }

            tBI_EOIItem[] items
                = ReadStructureArray<tBI_EOIItem>(
                    buffer,
                    offset + sizeOfHeader,
                    (int)header_EoiLogger.EOINumber,
                    (int)header_EoiLogger.EOIItemSize);

         return new EoiLoggerBlob(header,
            header_EoiLogger,
            items);
        }

        public override int ToBuffer(byte[] buffer, int offset)
        {
            Marshalling.WriteStructure(m_EoiLoggerFile, buffer, offset);
            offset += System.Runtime.InteropServices.Marshal.SizeOf(m_EoiLoggerFile);
            // Items are written with the stride taken from the stored structure, the same stride
            // FromBuffer used to read them.
            WriteStructureArray(m_EoiItems, (int)m_EoiLoggerFile.EOIItemSize, buffer, offset);

            return Header.BlobSize;
        }

        public int Count { get { return m_EoiItems.Length; } }

        public SetupEOILogger GetData()
        {
            // ItemCount is taken from the length of the parsed array, while ItemSize is copied
            // from the stored structure.
            var eoiData = new SetupEOILogger
            {
                ItemCount = (uint)m_EoiItems.Length,
                Items = GetItems(),
                ItemSize = m_EoiLoggerFile.EOIItemSize
            };

            return eoiData;
        }

        private LordeNo.DataSource.Common.Generated.SetupEOILoggerItem[] GetItems()
        {
           var items = m_EoiItems;

            var loggerItems = new SetupEOILoggerItem[items.Length];

            for (int i = 0; i < loggerItems.Length; i++)
            {
                // Class, ModuleMember and Data3 are character arrays converted with ArrayToString;
                // the numeric fields are copied unchanged.
                loggerItems[i] = new SetupEOILoggerItem
                {
                    TimeStamp = items[i].TimeStamp,
                    EventCount = items[i].EventCount,
                    ClassChr = ArrayToString(items[i].Class),
                    ModuleMemberChr = ArrayToString(items[i].ModuleMember),
                    InfoBits = items[i].InfoData,
                    Data1 = items[i].Data1,
                    Data2 = items[i].Data2,
                    Data3Chr = ArrayToString(items[i].Data3)
                };
            }

            return loggerItems;
        }
    }
}
