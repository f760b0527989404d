/*
 * Parses, holds, edits and writes back a blob of embedded files. FromBuffer reads a flag byte, a
 * file count, 27 reserved bytes and then each file record, and checks the result against the
 * header size. ToBuffer writes the same fields in the same order. CalcBlobSize is the single size
 * formula shared by CreateEmpty, FromBuffer and UpdateFiles, so the header's BlobSize stays equal
 * to what ToBuffer emits. GetFiles and UpdateFiles convert between the raw records and the shared
 * EmbeddedFile model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Common;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.ArmFluxus.Blobs
{
    internal class EmbeddedFilesBlob : Blob
    {
        /// <summary>
        /// Not readonly because UpdateFiles replaces the whole array; after that the header must be
        /// rebuilt so BlobSize still matches.
        /// </summary>
        private EmbeddedFile[] m_EmbedFiles;
        private readonly byte[] m_Reserved;
        private readonly byte m_IsUtf8Encoding;

        /// <summary>
        /// Takes the arrays as given without copying; callers must pass a header whose BlobSize
        /// equals CalcBlobSize of the files.
        /// </summary>
        private EmbeddedFilesBlob(BlobHeader header, EmbeddedFile[] embeddedFiles, byte utf8Encoding, byte[] reserved)
            : base(header)
        {
            m_EmbedFiles = embeddedFiles;

            m_IsUtf8Encoding = utf8Encoding;
            m_Reserved = reserved;
        }

        public static EmbeddedFilesBlob CreateEmpty()
        {
            var files = new EmbeddedFile[0];
            // With no files this is just the fixed 64-byte start.
            var size = CalcBlobSize(files);

            // UsedSize is the blob size minus the header's data offset, the same derivation
            // UpdateFiles uses.
            var blobHeader = new BlobHeader(BlobType.INIS, size, size - BlobHeader.DataOffset, 1);

            return new EmbeddedFilesBlob(
                header: blobHeader,
                embeddedFiles: files,
                utf8Encoding: 0,
                reserved: new byte[27]);
        }

        public static Blob FromBuffer(BlobHeader header, byte[] buffer, int offset)
        {
            // Returning null here, rather than an UnknownBlob, signals that the buffer itself is
            // too short to hold the declared data.
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
            {
                // Not enough bytes in buffer
                return null;
            }

            try
            {
                var position = offset + BlobHeader.DataOffset;

                var isUtf8Encoding = ReadByte(buffer, ref position);
                var embedCount = ReadUint32(buffer, ref position);
                // The field order flag, count, reserved must match ToBuffer exactly.
                var reserved = ReadBytes(buffer, ref position, 27);

                // Every embedded file occupies at least 25 bytes (24 Bytes Transmitter Structure + null termination)
                if (embedCount > (buffer.Length - position) / 25)
                {
                    throw new InvalidOperationException(
                        string.Format("EmbeddedFiles count ({0}) exceeds the available data.", embedCount));
                }

                EmbeddedFile[] embeddedFiles = new EmbeddedFile[embedCount];

                for (int i = 0; i < embedCount; i++)
                {
                    // Each call advances position past one record. An out-of-range length inside a
                    // record makes the copy throw, which the catch below turns into an
                    // UnknownBlob.
                    embeddedFiles[i] = EmbeddedFile.FromBuffer(buffer, ref position);
                }

                var calculatedSize = CalcBlobSize(embeddedFiles);
                // This check runs only after all files are parsed. A buffer in the old layout that
                // fails earlier still ends up as an UnknownBlob through the catch.
                if (header.BlobSize == 68)
                {
                    // Original blob format is no longer supported. They are written in InfoBlob
                    s_Log.LogWarning(string.Format("Found old unsupported BlobSize of {0} in EmbeddedFilesBlob", header.BlobSize));
                    return UnknownBlob.FromBuffer(header, buffer, offset, false);
                }
                else if (header.BlobSize != calculatedSize)
                {
                    throw new InvalidOperationException(
                        string.Format("EmbeddedFiles Header Used Size ({0}) could not be found. (Found {1})",
                                      header.BlobSize,
                                      calculatedSize));
                }

                return new EmbeddedFilesBlob(header, embeddedFiles, isUtf8Encoding, reserved);
            }
            catch (Exception e)
            {
                // Any parsing failure keeps the raw bytes as an UnknownBlob instead of losing the
                // data.
                s_Log.LogError(string.Format("Error while parsing Embedded files structure \n\n{0}", e));
                return UnknownBlob.FromBuffer(header, buffer, offset, false);
            }
        }


        /// <summary>
        /// Writes header, flag, count, reserved and then each record, mirroring FromBuffer. The
        /// buffer must hold at least Header.BlobSize bytes from offset on. The return value is that
        /// stored size, not a count taken while writing.
        /// </summary>
        public override int ToBuffer(byte[] buffer, int offset)
        {
            Header.ToBuffer(buffer, ref offset);

            WriteByte(m_IsUtf8Encoding, buffer, ref offset);
            WriteUInt32((uint)m_EmbedFiles.Length, buffer, ref offset);
            WriteBytes(m_Reserved, buffer, ref offset);
            foreach (EmbeddedFile embeddedFile in m_EmbedFiles)
            {
                EmbeddedFile.ToBuffer(buffer, ref offset, embeddedFile);
            }

            return Header.BlobSize;
        }

        /// <summary>
        /// Worked example: one file with a 3-char description, an 8-char name, 2 reserved bytes and
        /// a 100-byte payload gives 64 + 25 + 6 + 16 + 2 + 100 = 213.
        /// </summary>
        private static int CalcBlobSize(EmbeddedFile[] embedded)
        {
            int size = 64; //Fixed start
            foreach (var files in embedded)
            {
                size += 25; //24 Bytes Transmitter Structure + null termination
                // Description and file name are arrays of 16-bit units, so each element costs two
                // bytes.
                size += files.Description.Length * 2;

                size += files.FileName.Length * 2;
                size += files.Reserved.Length;
                size += files.Payload.Length;
            }
            return size;
        }

        /// <summary>
        /// The query is deferred, so each enumeration builds new model objects. Content and
        /// Reserved refer to the same arrays the blob holds, and nothing copies them.
        /// </summary>
        public IEnumerable<LordeNo.DataSource.Common.Generated.EmbeddedFile> GetFiles()
        {
            return m_EmbedFiles.Select(embeddedFile => new LordeNo.DataSource.Common.Generated.EmbeddedFile
            {
                Activated = Bool8ToBool(embeddedFile.Item.Activated),
                Content = embeddedFile.Payload,
                DataType = (byte)embeddedFile.Item.DataType,
                Description = ArrayToString(embeddedFile.Description),
                ID = ArrayToString(embeddedFile.Item.DataID),
                InfoOptBits = embeddedFile.Item.InfoOptBits,
                Name = ArrayToString(embeddedFile.FileName),
                Reserved = embeddedFile.Reserved,
                Kind = (byte)embeddedFile.Item.EmbedFileKind
            });
        }

        /// <summary>
        /// Replaces the whole file list while keeping the flag byte, the reserved bytes and the
        /// header version.
        /// </summary>
        public void UpdateFiles(IEnumerable<LordeNo.DataSource.Common.Generated.EmbeddedFile> files)
        {
            m_EmbedFiles = files.Select(f =>
                {
                    // Length fields are taken from the source strings and arrays so FromBuffer can
                    // later slice the record back apart.
                    var item = new tBI_EmbedFileItem
                    {
                        Activated = BoolToBool8(f.Activated),
                        DataID = new byte[8],
                        DataType = (tEmbedFileDataType)f.DataType,
                        InfoOptBits = f.InfoOptBits,
                        EmbedFileKind = (tEmbedFileKind)f.Kind,
                        LenOfDescription = (ushort)f.Description.Length,
                        LenOfOrgFilename = (ushort)f.Name.Length,
                        LenOfReserved = (ushort)f.Reserved.Length,
                        LenOrByteSize = (uint)f.Content.Length
                    };
                    // DataID starts as an 8-byte array and is then filled from the ID string
                    // through the ref parameter.
                    StringToAnsiArray(f.ID, ref item.DataID);

                    return new EmbeddedFile(
                       item,
                       description: StringToUnicodeArray(f.Description, f.Description.Length),
                       filename: StringToUnicodeArray(f.Name, f.Name.Length),
                       reserved: f.Reserved,
                       payload: f.Content);
                })
                .ToArray();

            var size = CalcBlobSize(m_EmbedFiles);
            // Rebuilding the header keeps BlobSize in step with what ToBuffer will write.
            Header = new BlobHeader(BlobType.INIS, size, size - BlobHeader.DataOffset, Header.Version);
        }

        /// <summary>
        /// One raw record: a fixed structure, then description, file name, reserved bytes and
        /// payload in that order.
        /// </summary>
        private class EmbeddedFile
        {
            public EmbeddedFile(tBI_EmbedFileItem item, ushort[] description, ushort[] filename, byte[] reserved, byte[] payload)
            {
                Item = item;
                Description = description;
                FileName = filename;
                Reserved = reserved;
                Payload = payload;
            }

            public tBI_EmbedFileItem Item { get; private set; }
            public ushort[] Description { get; private set; }
            public ushort[] FileName { get; private set; }

            public byte[] Reserved { get; private set; }
            public byte[] Payload { get; private set; }

            internal static EmbeddedFile FromBuffer(byte[] buffer, ref int offset)
            {
                tBI_EmbedFileItem FileHeader = new tBI_EmbedFileItem();

                Marshalling.ReadStructure(buffer, offset, ref FileHeader);
                // Skips the structure and the extra alignment byte, which is why CalcBlobSize
                // counts 25 bytes per file.
                offset += 24 + 1; // (5*4 + 4 = 24 Byte for Struct Data) + 1BYTE for ensure 16Bit Alignment

                var description = new ushort[FileHeader.LenOfDescription];
                var fileName = new ushort[FileHeader.LenOfOrgFilename];
                var reserved = new byte[FileHeader.LenOfReserved];
                var payload = new byte[FileHeader.LenOrByteSize];

                // First copy the description bytes to the output array
                System.Buffer.BlockCopy(buffer, offset, description, 0, FileHeader.LenOfDescription * 2);
                offset += FileHeader.LenOfDescription * 2;

                // Secondly copy the filename bytes to the output array
                System.Buffer.BlockCopy(buffer, offset, fileName, 0, FileHeader.LenOfOrgFilename * 2);
                offset += FileHeader.LenOfOrgFilename * 2;

                // Then copy the rest
                Array.Copy(buffer, offset, reserved, 0, FileHeader.LenOfReserved);
                offset += FileHeader.LenOfReserved;

                Array.Copy(buffer, offset, payload, 0, FileHeader.LenOrByteSize);
                // Leaves offset at the start of the next record, which the caller's loop relies
                // on.
                offset += (int)FileHeader.LenOrByteSize;

                return new EmbeddedFile(FileHeader, description, fileName, reserved, payload);
            }

            internal static void ToBuffer(byte[] buffer, ref int offset, EmbeddedFile file)
            {
                // The structure's length fields are written as stored in Item, so they must agree
                // with the arrays written after it.
                Marshalling.WriteStructure(file.Item, buffer, offset);
                // The skipped alignment byte is not written here, so its value is whatever the
                // buffer already held.
                offset += 24 + 1; // (5*4 + 4 = 24 Byte for Struct Data) + 1BYTE for ensure 16Bit Alignment

                // First copy the description bytes to the output array
                System.Buffer.BlockCopy(file.Description, 0, buffer, offset, file.Description.Length * 2);
                offset += file.Description.Length * 2;

                // Secondly copy the filename bytes to the output array
                System.Buffer.BlockCopy(file.FileName, 0, buffer, offset, file.FileName.Length * 2);
                offset += file.FileName.Length * 2;

                // Then copy the rest
                Array.Copy(file.Reserved, 0, buffer, offset, file.Reserved.Length);
                offset += file.Reserved.Length;

                // After this, offset points just past the record, ready for the next file.
                Array.Copy(file.Payload, 0, buffer, offset, file.Payload.Length);
                offset += file.Payload.Length;
            }
        }
    }
}
