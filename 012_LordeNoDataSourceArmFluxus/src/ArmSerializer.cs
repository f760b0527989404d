/*
 * Turns a byte buffer into a list of typed blobs and turns blobs back into bytes. BlobsFromBuffer
 * first resets the shared ArmFluxusDefaults from their backup. It then calls BlobFromBuffer again
 * and again; each call reads a header and hands the buffer to the parser for that header's type.
 * Blobs sit end to end, and each header's BlobSize gives the distance to the next one. For
 * writing, GetBufferSize adds up those header sizes, GetBuffer allocates exactly that many bytes,
 * and BlobsToBuffer lets each blob write itself in array order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using LordeNo.DataSource.Common;
using LordeNo.DataSource.ArmFluxus.Blobs;


using GardeVik.Tools.TraceLog;


namespace LordeNo.DataSource.ArmFluxus
{
    internal static class ArmSerializer
    {
        private static readonly Source s_Log = new Source("ArmSerializer");


        /// <summary>
        /// Returns null when no header is read at offset, and that null is what ends the loop in
        /// BlobsFromBuffer. Types without a case of their own fall to UnknownBlob with false as the
        /// last argument.
        /// </summary>
        public static Blob BlobFromBuffer(byte[] buffer, int offset)
        {
            BlobHeader header = BlobHeader.FromBuffer(buffer, offset);

            if (header == null) return null;

            switch (header.Type)
            {
                case BlobType.DDHW: return DeviceDescriptionBlob.FromBuffer(header, buffer, offset);
                case BlobType.AFCP: return AnalyticCalibrationBlob.FromBuffer(header, buffer, offset);
                case BlobType.DGST: return DeviceSetupBlob.FromBuffer(header, buffer, offset);
                case BlobType.PHCS: return PhysicalChannelBlob.FromBuffer(header, buffer, offset);
                case BlobType.CACS: return CalculationChannelBlob.FromBuffer(header, buffer, offset);
                case BlobType.PRIS: return ProcessInputsBlob.FromBuffer(header, buffer, offset);
                case BlobType.PROS: return ProcessOutputsBlob.FromBuffer(header, buffer, offset);
                case BlobType.INIS: return EmbeddedFilesBlob.FromBuffer(header, buffer, offset);
                case BlobType.UBFL: return UserFluidsBlob.FromBuffer(header, buffer, offset);
                case BlobType.UBMA: return UserMaterialsBlob.FromBuffer(header, buffer, offset);
                case BlobType.UBKR: return UserConcentrationsBlob.FromBuffer(header, buffer, offset);
                case BlobType.SSCR: return SubstanceListsBlob.FromBuffer(header, buffer, offset);
                case BlobType.CFGP: return ConfigPromBlob.FromBuffer(header, buffer, offset);
                case BlobType.SENP: return SensorPromBlob.FromBuffer(header, buffer, offset);
                case BlobType.PICP: return UnknownBlob.FromBuffer(header, buffer, offset, true);
                case BlobType.PIC2: return UnknownBlob.FromBuffer(header, buffer, offset, true);
                // These three cases push the parsed min/max, usage and value data into the shared
                // ArmFluxusDefaults before returning the blob, so reading a buffer also changes
                // those defaults.
                case BlobType.MMEX:
                    MinMaxBlob minMaxBlob = MinMaxBlob.FromBuffer(header, buffer, offset);
                    ArmFluxusDefaults.ApplyMinMaxFromfluxus(minMaxBlob);
                    return minMaxBlob;
                case BlobType.DUSG:
                    FactoryDefaultUsageBlob factoryDefaultUsgBlob = FactoryDefaultUsageBlob.FromBuffer(header, buffer, offset);
                    if (factoryDefaultUsgBlob != null) ArmFluxusDefaults.ApplyFactoryDefaultUsageFromfluxus(factoryDefaultUsgBlob);
                    return factoryDefaultUsgBlob;
                case BlobType.DVAL:
                    FactoryDefaultValueBlob defaultValBlob = FactoryDefaultValueBlob.FromBuffer(header, buffer, offset);
                    ArmFluxusDefaults.ApplyFactoryDefaultValueFromFluxus(defaultValBlob);
                    return defaultValBlob;
                case BlobType.UBCO: return UserLibraryCommentsBlob.FromBuffer(header, buffer, offset);
                case BlobType.EOIL: return EoiLoggerBlob.FromBuffer(header, buffer, offset);
                case BlobType.DATL: return DataSeriesBlob.FromBuffer(header, buffer, offset);
                case BlobType.DATC: return DataSeriesCommentBlob.FromBuffer(header, buffer, offset);
                case BlobType.SNAP: return SnapsBlob.FromBuffer(header, buffer, offset);
                case BlobType.FACD: return FactorySetupBlob.FromBuffer(header, buffer, offset);
                case BlobType.V25F: return FLXBlob.FromBuffer(header, buffer, offset);
                case BlobType.AFLX: return InfoBlob.FromBuffer(header, buffer, offset);
                default: return UnknownBlob.FromBuffer(header, buffer, offset, false);
            }
        }

        /// <summary>
        /// The defaults are restored first so that values applied by an earlier buffer's MMEX, DUSG
        /// or DVAL blobs do not carry over. Parsing stops at the first offset where BlobFromBuffer
        /// returns null.
        /// </summary>
        public static Blob[] BlobsFromBuffer(byte[] buffer)
        {
            ArmFluxusDefaults.RestoreDefaultsFromBackup();

            List<Blob> blobs = new List<Blob>();

            int offset = 0;
            Blob blob = BlobFromBuffer(buffer, offset);
            while (blob != null)
            {
                blobs.Add(blob);

                // The next blob starts BlobSize bytes after this one's start, as its header
                // states.
                offset += blob.Header.BlobSize;

                blob = BlobFromBuffer(buffer, offset);
            }
            return blobs.ToArray();
        }

        public static int GetBufferSize(Blob[] blobs)
        {
            return blobs.Aggregate(0, (s, b) => s + b.Header.BlobSize);
        }

        /// <summary>
        /// Returns the sum of the header sizes rather than the sum of the ToBuffer results, so each
        /// blob's header has to match what it writes. The buffer must hold that many bytes from
        /// offset onward.
        /// </summary>
        public static int BlobsToBuffer(Blob[] blobs, byte[] buffer, int offset)
        {
            int bufferSize = GetBufferSize(blobs);

            foreach (var blob in blobs)
            {
                offset += blob.ToBuffer(buffer, offset);
            }

            return bufferSize;
        }

        public static byte[] GetBuffer(Blob[] blobs)
        {
            int bufferSize = GetBufferSize(blobs);

            byte[] buffer = new byte[bufferSize];

            BlobsToBuffer(blobs, buffer, 0);

            return buffer;
        }

        /// <summary>
        /// Takes the four bytes of the type from least to most significant and turns each into one
        /// character, so the low byte gives the first character of the string.
        /// </summary>
        public static string BlobTypeToString(BlobType type)
        {
            uint uiType = (uint)type;
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < 4; i++)
            {
                sb.Append(System.Convert.ToChar(uiType & 0xFF));
                uiType >>= 8;
            }

            return sb.ToString();
        }
    }
}
