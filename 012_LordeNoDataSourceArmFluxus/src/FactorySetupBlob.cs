/*
 * Represents a container blob whose used area holds a sequence of nested blobs. ArmSerializer
 * parses them and they are kept in order in SubBlobs. Writing emits this blob's own header and
 * then hands the nested blobs back to ArmSerializer, which serializes them directly after it.
 */
using System.Collections.Generic;
using LordeNo.DataSource.ArmFluxus.Raw;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class FactorySetupBlob : Blob
    {
        public Blob[] SubBlobs { get; private set; }

        private FactorySetupBlob(BlobHeader header, Blob[] subBlobs, byte[] buffer, int offset)
            : base(header)
        {
            SubBlobs = subBlobs;
        }

        public static FactorySetupBlob FromBuffer(BlobHeader header, byte[] buffer, int offset)
        {
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
            {
                // Not enough bytes in buffer
                return null;
            }

            var blobs = new List<Blob>();

            var position = offset + BlobHeader.DataOffset;

            var blob = ArmSerializer.BlobFromBuffer(buffer, position);
            // Reading stops at the first position ArmSerializer cannot parse, or once position
            // reaches the end of the used area. A blob starting exactly at that end is read but
            // not added.
            while (blob != null && position < offset + BlobHeader.DataOffset + header.UsedSize)
            {
                blobs.Add(blob);
                // BlobSize spans a nested blob's own header and data, so adding it lands on the
                // next nested header.
                position += blob.Header.BlobSize; // Move to the next Blob header
                blob = ArmSerializer.BlobFromBuffer(buffer, position);
            }

            return new FactorySetupBlob(header, blobs.ToArray(), buffer, offset);
        }

        public override int ToBuffer(byte[] buffer, int offset)
        {
            // Advances offset by the value that Header.ToBuffer returns, so the nested blobs are
            // written right after the header.
            offset += Header.ToBuffer(buffer, offset);

            ArmSerializer.BlobsToBuffer(SubBlobs, buffer, offset);
            return Header.BlobSize;
        }
    }
}
