/*
 * Converts a logger data series between its binary blob layout and a MeasuringSet. After the blob
 * header, the layout holds a series header, the nested setup blobs, a chunk description header,
 * one description table per channel, the ASCII marker "LOGGERDATA" and then the packed points.
 * FromBuffer parses that layout and ToBuffer writes it back in the same order. Update rebuilds the
 * headers, tables and packed data from a MeasuringSet and then recomputes the blob header, while
 * GetData decodes the packed points into per-column double values. The item sizes chosen in
 * UpdateChunkDescriptions must match both the bytes UpdateData writes and the sizes
 * GetMeasuringPoints reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;
using LordeNo.Common;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Definitions;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.ArmFluxus
{
    /// <summary>
    /// Represents a series of logger data
    /// </summary>
    class DataSeriesBlob : Blob
    {
        /// <summary>
        /// Marks the start of the data behind the chunk descriptions
        /// </summary>
        private const string Trigger = "LOGGERDATA";
        /// <summary>
        /// Written into MyPsum of both the series header and the chunk description header whenever
        /// Update rebuilds them.
        /// </summary>
        private const ushort DefaultChecksum = 0xbeaf;

        /// <summary>
        /// Filled by FromBuffer or UpdateSeriesHeader. Its MySize steps past it on both read and
        /// write, and its StartDT year feeds both time packers.
        /// </summary>
        private MSHeaderBI_t m_SeriesHeader;
        //each setup-blob after this series header

        private ChunkDescHeaderBI_t m_ChunkDescriptionHeader;
        /// <summary>
        /// Holds one table per distinct channel. The setup-only constructor leaves it unset until
        /// Update runs UpdateChunkDescriptions.
        /// </summary>
        private DescTabBI_t[] m_ChunkDescriptions;
        /// <summary>
        /// Holds the packed points that follow the marker. Each point is a 4-byte packed time, then
        /// every channel's items in table order. After Update its length is ChunkSize times the
        /// point count.
        /// </summary>
        private byte[] m_Data;

        /// <summary>
        /// These are written between the series header and the chunk description header, and they
        /// are the source for GetSetup and CompleteSetupSize.
        /// </summary>
        public Blob[] SetupBlobs { get; private set; }

        /// <summary>
        /// Create an empty series. Use Update() before any calls to ToBuffer()
        /// Just uses the setup because for the setup blobs no calculation is needed
        /// </summary> 
        private DataSeriesBlob(Blob[] setupBlobs) : base(BlobType.DATL, 32, 32)
        {
            SetupBlobs = setupBlobs;
            // A zero chunk size and an empty data array make DataSize 0 before any Update.
            m_ChunkDescriptionHeader.ChunkSize = 0;
            m_Data = new byte[0];
        }
        /// <summary>
        /// Creates an empty Blob with Header and the setup
        /// </summary>
        /// <param name="setupBlobs">The setups</param>
        /// <returns>An empty Series with the Header and the setup filled</returns>
        public static DataSeriesBlob CreateEmptyDataSeriesWithSetupOnly(Blob[] setupBlobs)
        {
            return new DataSeriesBlob(setupBlobs);
        }

        private DataSeriesBlob(BlobHeader header, ref MSHeaderBI_t seriesHeader, Blob[] setupBlobs, ref ChunkDescHeaderBI_t chunkDescriptionHeader, DescTabBI_t[] chunkDescriptions, byte[] data) : base(header)
        {
            // Struct parameters are copied into the fields by assignment, while the arrays are
            // kept as passed in.
            m_SeriesHeader = seriesHeader;

            SetupBlobs = setupBlobs;

            m_ChunkDescriptionHeader = chunkDescriptionHeader;
            m_ChunkDescriptions = chunkDescriptions;
            m_Data = data;
        }

        public DataSeriesBlob Copy()
        {
            // Round-trips through the byte form, so the copy shares no arrays with this instance.
            // The buffer is sized from the current header, so the header must agree with what
            // ToBuffer writes.
            int totalSize = Header.BlobSize;
            byte[] bytes = new byte[totalSize];
            ToBuffer(bytes, 0);

            return FromBuffer(Header, bytes, 0);
        }

        /// <summary>
        /// Returns null when the buffer is shorter than the header claims, when a nested setup blob
        /// reports a size of zero or less, or when the tables and marker would run past the blob
        /// end.
        /// </summary>
        public static new DataSeriesBlob FromBuffer(BlobHeader header, byte[] buffer, int blobOffset)
        {
            if (blobOffset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
            {
                return null;
            }

            // blobEnd is the exclusive end of this series blob and bounds all further reads.
            int blobEnd = blobOffset + header.BlobSize;
            if (blobEnd > buffer.Length)
            {
                return null;
            }

            var seriesHeader = new MSHeaderBI_t();
            int offset = blobOffset + BlobHeader.DataOffset;
            Marshalling.ReadStructure(buffer, offset, ref seriesHeader);
            // The header's own MySize, not a fixed size, decides where the setup blobs start.
            offset += seriesHeader.MySize;

            var setupBlobs = new List<Blob>();
            Blob setupBlob = ArmSerializer.BlobFromBuffer(buffer, offset);
            // Setup blobs are read back to back, and the chunk description header is taken to
            // start where BlobFromBuffer first returns null.
            while (setupBlob != null)
            {
                // A size of zero or less would leave offset unchanged, and the loop would read the
                // same blob forever.
                if (setupBlob.Header.BlobSize <= 0)
                {
                    return null;
                }
                setupBlobs.Add(setupBlob);
                offset += setupBlob.Header.BlobSize;

                setupBlob = ArmSerializer.BlobFromBuffer(buffer, offset);
            }

            // Setup blobs may not extend past the end of this series blob.
            if (offset > blobEnd)
            {
                return null;
            }

            var chunkDescriptionHeader = new ChunkDescHeaderBI_t();
            Marshalling.ReadStructure(buffer, offset, ref chunkDescriptionHeader);
            // A MySize above 100 is replaced by 13, the value UpdateChunkDescriptions writes, so
            // the following offsets stay usable.
            if (chunkDescriptionHeader.MySize > 100)
            {
                // implausible header size, fall back to the regular one
                chunkDescriptionHeader.MySize = 13;
            }
            offset += chunkDescriptionHeader.MySize;

            // With 2 tables of 388 bytes, offset plus 776 plus the 10 marker bytes must still lie
            // within blobEnd.
            if (offset + chunkDescriptionHeader.NumDescTabs*chunkDescriptionHeader.DescTabSize + Trigger.Length > blobEnd)
            {
                return null;
            }

            DescTabBI_t[] chunkDescriptions = ReadStructureArray<DescTabBI_t>(buffer, offset, chunkDescriptionHeader.NumDescTabs,
                chunkDescriptionHeader.DescTabSize);
            offset += chunkDescriptionHeader.NumDescTabs*chunkDescriptionHeader.DescTabSize;

            // The marker bytes are skipped without being compared to Trigger.
            offset += Trigger.Length;
            // Everything from after the marker to the end of the blob counts as point data, and no
            // size field is consulted for it.
            int dataLength = blobOffset + header.BlobSize - offset;
            var data = new byte[dataLength];
            Array.Copy(buffer, offset, data, 0, dataLength);

            return new DataSeriesBlob(header, ref seriesHeader, setupBlobs.ToArray(), ref chunkDescriptionHeader,
                chunkDescriptions, data);
        }

        public override int ToBuffer(byte[] buffer, int offset)
        {
            // Writes in the same order FromBuffer reads. The buffer needs room for Header.BlobSize
            // bytes starting at offset.
            Header.ToBuffer(buffer, offset);
            offset += BlobHeader.DataOffset;

            Marshalling.WriteStructure(m_SeriesHeader, buffer, offset);
            offset += m_SeriesHeader.MySize;

            // BlobsToBuffer returns the byte count written, which moves offset past the setup
            // blobs.
            offset += ArmSerializer.BlobsToBuffer(SetupBlobs, buffer, offset);

            Marshalling.WriteStructure(m_ChunkDescriptionHeader, buffer, offset);
            offset += m_ChunkDescriptionHeader.MySize;

            WriteStructureArray(m_ChunkDescriptions, m_ChunkDescriptionHeader.DescTabSize, buffer, offset);
            // Advances by NumDescTabs times DescTabSize, mirroring the step taken in FromBuffer.
            offset += m_ChunkDescriptionHeader.NumDescTabs*m_ChunkDescriptionHeader.DescTabSize;

            // The marker is written as plain ASCII, 10 bytes, right before the point data.
            Encoding.ASCII.GetBytes(Trigger).CopyTo(buffer, offset);
            offset += Trigger.Length;

            Array.Copy(m_Data, 0, buffer, offset, m_Data.Length);

            // Returns the header size rather than the counted offset, so Update must have made the
            // header match the written content.
            return Header.BlobSize;
        }

        public string StartTime
        {
            get
            {
                var time = m_SeriesHeader.StartDT;
                // Builds zero-padded year-month-day hour:minute:second text from the header
                // fields, with a four-digit year, no fractions and no time zone.
                return String.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}", time.Year, time.Month, time.Day,
                    time.Hour, time.Minute, time.Second);
            }
        }
        public int DataSize
        {
            // Counts only packed point bytes, excluding headers, setup blobs, tables and marker.
            get { return m_Data.Length; }
        }

        /// <summary>
        /// Order matters here. The chunk tables must exist before UpdateSeriesHeader computes
        /// Offset2Trg from them, and the series header must hold the start year before UpdateData
        /// builds its time packer.
        /// </summary>
        public void Update(MeasuringSet measuringSet)
        {
            using (new PerformanceLogger("Updating Coloumn descriptions", 10, false))
            {
                UpdateChunkDescriptions(measuringSet);
            }

            UpdateSeriesHeader(measuringSet);
            UpdateData(measuringSet, m_SeriesHeader.StartDT.Year);

            // Example: a 55-byte series header, 1000 setup bytes, a 13-byte table header, 2 tables
            // of 388 bytes, 10 marker bytes and 340 data bytes give 55 + 1000 + 13 + 776 + 10 +
            // 340 = 2194.
            int blobSize = (int)(m_SeriesHeader.MySize + m_SeriesHeader.CompleteSetupSize + m_ChunkDescriptionHeader.MySize
                + m_ChunkDescriptionHeader.NumDescTabs * m_ChunkDescriptionHeader.DescTabSize
                + Trigger.Length + m_Data.Length);
            // The second argument adds BlobHeader.DataOffset to blobSize and is used as the total
            // blob size; the third is blobSize alone.
            Header = new BlobHeader(BlobType.DATL, BlobHeader.DataOffset + blobSize, blobSize, 1);
        }

        public MeasuringSet GetData(bool isRestore)
        {
            MeasuringSet result = new MeasuringSet();

            // The setup is decoded first because column resolution needs it and the time packer
            // uses its firmware version.
            Setup setup = GetSetup();
            result.Setup = setup;

            List<int> colSizes;
            result.ColDescriptions = GetLoggerColumns(result.Setup, out colSizes);

            var timePacker = new DataSeriesTimePacker(result.Setup.Device.FirmwareVersion, m_SeriesHeader.StartDT.Year);

            // A packed point is the 4-byte time plus every column's size, with virtual bit columns
            // counting as 0. Example: sizes 4, 4, 8 and several zeros give 20 bytes, so 200 data
            // bytes yield 10 points, and any remainder bytes are ignored.
            int pointSize = colSizes.Sum() + 4;
            int pointCount = m_Data.Length/pointSize;

            double time1stPoint = 0;
            double timeLastPoint = 0;
            int retriggerCount = 0;
            using (new PerformanceLogger("Unpacking Measuring Points", 10, false))
            {
                // Points are decoded even on restore because the first and last times and the
                // retrigger count come from them; only the returned array is left empty.
                MeasuringSetP[] points = GetMeasuringPoints(timePacker, result.ColDescriptions, colSizes, pointCount, out time1stPoint,
                        out timeLastPoint, out retriggerCount);
                result.MeasuringPoints = isRestore
                    ? new MeasuringSetP[0]
                    : points;
            }
            // With no points, GetMeasuringPoints leaves both times at NaN, so the header start
            // time is used instead.
            if (pointCount == 0)
            {
                // if no points, start and end time sould be the startTime of this series
                result.StartDT = GetStartTime();
                result.EndeDT = result.StartDT;
            }
            else
            {
                // These times already include the millisecond item of the first and last point.
                result.StartDT = time1stPoint;
                result.EndeDT = timeLastPoint;
            }
            
            result.PointsCount = (uint)pointCount;
            result.isPointsAsBinary = true;

            // Mirrors UpdateSeriesHeader, which writes "MLOG" for monitored sets and "DLOG"
            // otherwise.
            result.hasBeenMonitored = ArrayToString(m_SeriesHeader.ID) == "MLOG";

            // Matches the 10 bytes per column written by GetMeasuringPoints: an index byte, a
            // state byte and a double.
            result.BinaryPointSize = 10;
            result.Comment = String.Empty;
            result.RegtriggerCount = (uint)retriggerCount;

            return result;
        }

        private void UpdateChunkDescriptions(MeasuringSet measuringSet)
        {
            // colects the distinct channels (can be "FL", "TAY", "TAZ", "TNS"
            List<string> channels = new List<string>();
            // Channels keep their first-appearance order, which fixes the order of the tables and
            // of the data inside each packed point.
            foreach (MeasuringSetCol measuringSetCol in measuringSet.ColDescriptions)
            {
                if (!channels.Contains(measuringSetCol.Chan))
                {
                    channels.Add(measuringSetCol.Chan);
                }
            }

            // create chunk description header
            m_ChunkDescriptionHeader = new ChunkDescHeaderBI_t();
            m_ChunkDescriptionHeader.ID = new byte[4];
            StringToAnsiArray("CHDS", ref m_ChunkDescriptionHeader.ID);
            m_ChunkDescriptionHeader.MyPsum = DefaultChecksum;
            // Starts at 4 for the packed time that opens each point. Each channel's SubChunkSize
            // is added below, giving the bytes per point.
            m_ChunkDescriptionHeader.ChunkSize = 4;
            m_ChunkDescriptionHeader.NumDescTabs = (byte)channels.Count;
            // These are the fixed sizes that FromBuffer and ToBuffer use to step over the tables
            // and the header.
            m_ChunkDescriptionHeader.DescTabSize = 388;
            m_ChunkDescriptionHeader.MySize = 13;

            // create a desctab per channels
            m_ChunkDescriptions = new DescTabBI_t[channels.Count];
            int columnCount = 0;
            for (int i = 0; i < channels.Count; i++)
            {
                // The double cast unboxes the table returned by CreateDescTab, whose item array is
                // already allocated.
                m_ChunkDescriptions[i] = (DescTabBI_t)(object)CreateDescTab();
                m_ChunkDescriptions[i].ChanID = ChannelStringToByte(channels[i]);
                m_ChunkDescriptions[i].SubChunkSize = 0;
                m_ChunkDescriptions[i].NumItems = 0;

                // initialize rids to a dummy value to avoid nulls
                for (int iInner = 0; iInner < m_ChunkDescriptions[i].Item.Length; iInner++)
                {
                    // Slots beyond NumItems keep "?RID" when the table is written.
                    m_ChunkDescriptions[i].Item[iInner].RID = new byte[4];
                    StringToAnsiArray("?RID", ref m_ChunkDescriptions[i].Item[iInner].RID);
                }

                // fill the items with the m_Columns
                foreach (MeasuringSetCol col in measuringSet.ColDescriptions)
                {
                    if (!String.Equals(col.Chan, channels[i]))
                    {
                        continue;
                    }

                    ELoggerCol loggerCol = (ELoggerCol)col.ColID;
                    columnCount++;

                    // flag bits are not stored as real columns
                    if (DataSeriesConstants.LoggerColBits.ContainsKey(loggerCol))
                    {
                        // Flag-bit columns get no item. GetLoggerColumns adds them back as virtual
                        // columns when the channel has a ChannelInfoBits item.
                        continue;
                    }

                    // use the RID from the col. SkipTo, ShaftPower and a few other dynamically calculated values have fixed RIDS. They are manged in GetRIDFromLoggerCol;
                    string rid = ColConversions.GetRIDFromLoggerCol(loggerCol);
                    // GetRIDFromLoggerCol answers "?RID" for columns without a fixed RID, and
                    // those columns keep the RID they carry themselves.
                    if (rid == "?RID")
                    {
                        rid = col.RID;
                    }


                    // NumItems doubles as the next free slot index, so items fill the slots in
                    // column order.
                    int currentitempos = m_ChunkDescriptions[i].NumItems;
                    StringToAnsiArray(rid, ref m_ChunkDescriptions[i].Item[currentitempos].RID);

                    // no special bits at the moment
                    m_ChunkDescriptions[i].Item[currentitempos].SpecialBits = 0;

                    // These widths must match the writes in UpdateData and the size-based reads in
                    // GetMeasuringPoints. Example: VolumePos, DiagErrorBits and one other column
                    // give 8 + 1 + 4 = 13, so SubChunkSize becomes 13 and ChunkSize becomes 4 + 13
                    // = 17.
                    switch (loggerCol)
                    {
                        case ELoggerCol.VolumePos: // 10
                        case ELoggerCol.VolumeNeg: // 11
                        case ELoggerCol.NormVolumePos: // 75
                        case ELoggerCol.NormVolumeNeg: // 76
                        case ELoggerCol.MassPos: // 77
                        case ELoggerCol.MassNeg: // 78
                        case ELoggerCol.HeatPos: // 79
                        case ELoggerCol.HeatNeg: // 80
                            m_ChunkDescriptions[i].Item[currentitempos].Size = 8;
                            break;
                        case ELoggerCol.DiagErrorBits: // 36
                            m_ChunkDescriptions[i].Item[currentitempos].Size = 1;
                            break;
                        case ELoggerCol.ChannelInfoBits: // 89
                            m_ChunkDescriptions[i].Item[currentitempos].Size = 4;
                            break;
                        case ELoggerCol.Milliseconds: // 96
                            m_ChunkDescriptions[i].Item[currentitempos].Size = 2;
                            break;
                        default:
                            m_ChunkDescriptions[i].Item[currentitempos].Size = 4;
                            break;
                    }
                    m_ChunkDescriptions[i].SubChunkSize += m_ChunkDescriptions[i].Item[currentitempos].Size;
                    m_ChunkDescriptions[i].NumItems++;
                }

                m_ChunkDescriptionHeader.ChunkSize += m_ChunkDescriptions[i].SubChunkSize;
            }
        }

        private void UpdateSeriesHeader(MeasuringSet measuringSet)
        {
            // The ID array is allocated once and then overwritten by every later Update.
            if (m_SeriesHeader.ID == null)
            {
                m_SeriesHeader.ID = new byte[4];
            }
            StringToAnsiArray(measuringSet.hasBeenMonitored ? "MLOG" : "DLOG", ref m_SeriesHeader.ID);
            m_SeriesHeader.MySize = 55;

            // StartDT is an OLE Automation date. Only whole seconds are kept, and each part is
            // narrowed to its header field type.
            var startTime = DateTime.FromOADate(measuringSet.StartDT);
            m_SeriesHeader.StartDT.Year = (ushort)startTime.Year;
            m_SeriesHeader.StartDT.Month = (byte)startTime.Month;
            m_SeriesHeader.StartDT.Day = (byte)startTime.Day;
            m_SeriesHeader.StartDT.Hour = (byte)startTime.Hour;
            m_SeriesHeader.StartDT.Minute = (byte)startTime.Minute;
            m_SeriesHeader.StartDT.Second = (byte)startTime.Second;

            // Measured from the setup blobs as ToBuffer will write them.
            m_SeriesHeader.CompleteSetupSize = (uint)ArmSerializer.GetBufferSize(SetupBlobs);

            m_SeriesHeader.MyPsum = DefaultChecksum;

            // Distance from the start of the series header to the first data byte after the
            // marker. Example: 55 + 1000 + 13 + 2 * 388 + 10 = 1854.
            m_SeriesHeader.Offset2Trg = (uint)(m_SeriesHeader.MySize + m_SeriesHeader.CompleteSetupSize +
                m_ChunkDescriptionHeader.MySize + m_ChunkDescriptionHeader.NumDescTabs * m_ChunkDescriptionHeader.DescTabSize + Trigger.Length);

        }

        /// <summary>
        /// Repacks each point into m_Data. An input point holds an OA-date double, then per column
        /// one ignored byte, a state byte and a value whose width follows the column's LogValType.
        /// </summary>
        private void UpdateData(MeasuringSet measuringSet, ushort year)
        {
            // needed for conversion:
            DataSeriesTimePacker timePacker = new DataSeriesTimePacker(measuringSet.Setup.Device.FirmwareVersion, year);

            // The array is exactly ChunkSize bytes per point. A MemoryStream over a fixed array
            // cannot grow, so writes past its end fail.
            int totalDataSize = m_ChunkDescriptionHeader.ChunkSize*(int) measuringSet.PointsCount;
            m_Data = new byte[totalDataSize];

            using (Stream dataStream = new MemoryStream(m_Data))
            {
                using (BinaryWriter dataWriter = new BinaryWriter(dataStream))
                {
                    foreach (MeasuringSetP measuringPoint in measuringSet.MeasuringPoints)
                    {
                        using (Stream pointStream = new MemoryStream(measuringPoint.Value))
                        {
                            using (BinaryReader pointReader = new BinaryReader(pointStream))
                            {
                                double timeOADate = pointReader.ReadDouble();
                                DateTime time = DateTime.FromOADate(timeOADate);

                                int columnIndex = 0;
                                foreach (MeasuringSetCol column in measuringSet.ColDescriptions)
                                {
                                    pointReader.ReadByte();
                                    // The state byte decides below whether the value read next is
                                    // kept or replaced.
                                    byte valueState = pointReader.ReadByte();
                                    
                                    double value = 0;
                                    ELoggerCol loggerCol = (ELoggerCol) column.ColID;

                                    ELogValType logValType = (ELogValType)column.LogValType_ENUM;
                                    // Any other LogValType reads no value bytes and leaves value
                                    // at 0.
                                    switch (logValType)
                                    {
                                        case ELogValType.Boolean8Bit:
                                            value = pointReader.ReadByte();
                                            break;
                                        case ELogValType.Double64Bit:
                                            value = pointReader.ReadDouble();
                                            break;
                                        case ELogValType.Int32Bit:
                                            value = pointReader.ReadInt32();
                                            break;
                                    }
                                    // The value bytes are consumed before the flag-bit check, so
                                    // the reader stays aligned for the next column.
                                    columnIndex++;

                                    // the flag bits are not written as real columns
                                    if (DataSeriesConstants.LoggerColBits.ContainsKey(loggerCol))
                                    {
                                        continue;
                                    }
                                    // the first column must be a time column
                                    if (columnIndex - 1 == 0)
                                    {
                                        // Here index 0 is the position in ColDescriptions, so the
                                        // packed time goes before the first column's value.
                                        uint packedItem = timePacker.PackTime(time, measuringPoint.isTrg);

                                        dataWriter.Write(packedItem);
                                    }
                                    // Non-valid states are written as marker magnitudes that
                                    // CalculateValueState classifies by range on reading: Unknown
                                    // and unrecognized states become 1e37, NeverSet 1e36 and
                                    // Exceeding 1e35.
                                    switch (valueState)
                                    {
                                        case (byte) ELogValueState.Unknown:
                                            value = 1e37;
                                            break;
                                        case (byte) ELogValueState.NeverSet:
                                            value = 1e36;
                                            break;
                                        case (byte) ELogValueState.Exceeding:
                                            value = 1e35;
                                            break;
                                        case (byte)ELogValueState.Valid:
                                            break;
                                        default:
                                            value = 1e37;
                                            break;
                                    }

                                    // These widths match the item sizes from
                                    // UpdateChunkDescriptions. The default 4-byte float keeps only
                                    // about seven significant digits.
                                    switch (loggerCol)
                                    {
                                        case ELoggerCol.DiagErrorBits: // 36
                                            byte valueByte = (byte)value;
                                            dataWriter.Write(valueByte);
                                            break;

                                        case ELoggerCol.VolumePos: // 10
                                        case ELoggerCol.VolumeNeg: // 11
                                        case ELoggerCol.NormVolumePos: // 75
                                        case ELoggerCol.NormVolumeNeg: // 76
                                        case ELoggerCol.MassPos: // 77
                                        case ELoggerCol.MassNeg: // 78
                                        case ELoggerCol.HeatPos: // 79
                                        case ELoggerCol.HeatNeg: // 80
                                            dataWriter.Write(value);
                                            break;
                                        case ELoggerCol.ChannelInfoBits: // 89
                                            int int4Int = (int)value;
                                            dataWriter.Write(int4Int);
                                            break;
                                        case ELoggerCol.Milliseconds: // 96
                                            ushort ushortCounter = (ushort)value;
                                            dataWriter.Write(ushortCounter);
                                            break;
                                        default:
                                            float float4Byte = (float)value;
                                            dataWriter.Write(float4Byte);
                                            break;
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }

        private double GetStartTime()
        {
            var time = m_SeriesHeader.StartDT;
            // The DateTime constructor throws for out-of-range fields such as month 0.
            var dateTime = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
            return dateTime.ToOADate();
        }


        private Setup GetSetup()
        {
            // The nested setup blobs are handed to ArmFluxusSetup, whose GetData supplies the
            // Setup.
            var setupHelper = new ArmFluxusSetup(SetupBlobs);
            return setupHelper.GetData();
        }

        /// <summary>
        /// Builds one column per table item across all channels with a running index, plus the
        /// virtual flag columns. colSizes receives the matching byte width per column, 0 for
        /// virtual ones, and stays parallel to the returned array.
        /// </summary>
        private MeasuringSetCol[] GetLoggerColumns(Setup setup, out List<int> colSizes)
        {
            List<MeasuringSetCol> columns = new List<MeasuringSetCol>();
            uint index = 0;

            colSizes = new List<int>();

            foreach (DescTabBI_t chunkDescription in m_ChunkDescriptions)
            {
                var channelChar = chunkDescription.ChanID;
                // ChanID is a single byte turned back into a one-character channel string, the
                // same string ResolveGPP compares with ChannelID.
                string channel = Encoding.UTF8.GetString(new byte[] { channelChar });
                bool virtualBitColsNeeded = false;

                for (int columnPos = 0; columnPos < chunkDescription.NumItems; columnPos++)
                {
                    var item = chunkDescription.Item[columnPos];
                    var rid = Encoding.UTF8.GetString(item.RID);
                    var loggerCol = ColConversions.GetLoggerColFromRID(rid);

                    var gpp = ResolveGPP(rid, channel, setup);

                    MeasuringSetCol measuringSetCol = CreateMeasuringSetCol(index++, channel, loggerCol, gpp);
                    columns.Add(measuringSetCol);
                    colSizes.Add(item.Size);

                    // V is the only one we care about in this case
                    if (loggerCol == ELoggerCol.NoCol)
                    {
                        // Such columns keep the raw RID text read from the table item.
                        measuringSetCol.RID = rid;
                    }

                    if (loggerCol == ELoggerCol.ChannelInfoBits)
                    {
                        // The virtual columns are appended after all of the channel's stored
                        // items. So when they are decoded, flags already holds the ChannelInfoBits
                        // value of the same point.
                        virtualBitColsNeeded = true;
                    }
                }

                // hack: The GLC sends us all bits as virtual COLUMNS. ADL needs to see them in this series
                // A workaround is to inject a virtual column per flag bit, that need do be disabled on the ADL
                if (virtualBitColsNeeded)
                {
                    foreach (ELoggerCol loggerCol in DataSeriesConstants.LoggerColBits.Keys)
                    {
                        // One column per LoggerColBits key, in dictionary enumeration order. Each
                        // has size 0, so no bytes are read for it.
                        columns.Add(CreateMeasuringSetCol(index++, channel, loggerCol, GPP.Bit));
                        colSizes.Add(0);
                    }
                }
            }

            return columns.ToArray();
        }

        private static MeasuringSetCol CreateMeasuringSetCol(uint index, string channel, ELoggerCol loggerCol, GPP gpp)
        {
            // Every column is declared as a double with factor 1 and offset 0, matching the double
            // values GetMeasuringPoints writes.
            return new MeasuringSetCol
            {
                Idx = index,
                Chan = channel,
                ColID = (uint)loggerCol,
                LogValType_ENUM = (uint)ELogValType.Double64Bit,
                GPP_ENUM = (uint)gpp,

                Int2Akt = new MeasuringSetColInt2Akt
                {
                    FAK = 1.0,
                    OFS = 0.0,
                    NK = 2,
                    UnitStr = String.Empty
                }
            };
        }

        /// <summary>
        /// Decodes pointCount packed points from m_Data in sequence. Each output point is an
        /// OA-date double, then per column an index byte, a state byte and a double.
        /// </summary>
        private MeasuringSetP[] GetMeasuringPoints(DataSeriesTimePacker timePacker, MeasuringSetCol[] cols, List<int> colSizes, int pointCount, out double timeOfFirstPoint, out double timeOfLastPoint, out int retriggerCount)
        {
            var points = new MeasuringSetP[pointCount];
            timeOfFirstPoint = Double.NaN;
            timeOfLastPoint = Double.NaN;
            retriggerCount = 0;

            using (Stream dataStream = new MemoryStream(m_Data))
            {
                using (BinaryReader dataReader = new BinaryReader(dataStream))
                {
                    int colCount = colSizes.Count;
                    // Example: 3 columns give 3 * 10 + 8 = 38 bytes, where the 8 are the leading
                    // time double.
                    int outputPointSize = colCount * 10 /*(double + 2 * byte)*/ + 8;

                    for (int pointIndex = 0; pointIndex < pointCount; pointIndex++)
                    {
                        MeasuringSetP measuringPoint = new MeasuringSetP();
                        measuringPoint.Value = new byte[outputPointSize];

                        using (Stream pointStream = new MemoryStream(measuringPoint.Value))
                        {
                            using (BinaryWriter pointWriter = new BinaryWriter(pointStream))
                            {
                                // the first col is always time
                                uint packedTime = dataReader.ReadUInt32();
                                if (pointIndex == 0)
                                {
                                    // The packer is initialized from the first point's packed time
                                    // before the first UnpackTime call.
                                    timePacker.InitializeFromTimeOfFirstPoint(packedTime);
                                }
                                bool isTriggerPoint;
                                DateTime time = timePacker.UnpackTime(packedTime, out isTriggerPoint);
                                measuringPoint.isTrg = isTriggerPoint;
                                measuringPoint.isTrgSpecified = isTriggerPoint;
                                if (isTriggerPoint)
                                {
                                    // Every trigger-flagged point counts toward the retrigger
                                    // count, the first point included.
                                    retriggerCount++;
                                }

                                int msec1stPoint = 0; // ms inside current second at time-of-1st-point
                                // Both are reset per point. flags is set by the ChannelInfoBits
                                // column and read by the virtual columns after it.
                                int flags = 0;

                                // the cols after that St, T_
                                for (int columnIndex = 0; columnIndex < colCount; columnIndex++)
                                {
                                    ELogValueState logState = ELogValueState.Valid;
                                    
                                    double value;
                                    if (colSizes[columnIndex] == 1)
                                    {
                                        var valueFromBuffer = dataReader.ReadByte();
                                        value = valueFromBuffer;
                                    }
                                    else if (colSizes[columnIndex] == 2)
                                    {
                                        var valueFromBuffer = dataReader.ReadUInt16();
                                        // A 2-byte item is also kept as the millisecond count
                                        // added to the point time below.
                                        msec1stPoint = valueFromBuffer;
                                        value = valueFromBuffer;
                                    }
                                    else if (colSizes[columnIndex] == 4)
                                    {
                                        // Among 4-byte items only ChannelInfoBits is read as an
                                        // integer; all others are read as floats.
                                        if (cols[columnIndex].ColID == (uint)ELoggerCol.ChannelInfoBits)
                                        {
                                            var valueFromBuffer = dataReader.ReadInt32();
                                            flags = valueFromBuffer;
                                            value = valueFromBuffer;
                                        }
                                        else
                                        {
                                            var valueFromBuffer = dataReader.ReadSingle();
                                            value = valueFromBuffer;
                                            logState = CalculateValueState(value);
                                        }
                                    }
                                    else if (colSizes[columnIndex] == 8)
                                    {
                                        var valueFromBuffer = dataReader.ReadDouble();
                                        value = valueFromBuffer;
                                        logState = CalculateValueState(value);
                                    }
                                    // those are the virtual colummns
                                    else if (colSizes[columnIndex] == 0)
                                    {
                                        ELoggerCol loggerCol = (ELoggerCol) cols[columnIndex].ColID;
                                        uint bitMask = DataSeriesConstants.LoggerColBits[loggerCol];
                                        uint flagValue = (uint)flags & bitMask;
                                        // Example: flags 0x6 with mask 0x4 gives 1, and with mask
                                        // 0x1 it gives 0.
                                        value = flagValue == 0 ? 0 : 1;
                                    }
                                    else
                                    {
                                        // Items of any other width are skipped, which keeps the
                                        // reader aligned with the next column.
                                        dataReader.ReadBytes(colSizes[columnIndex]);
                                        // garbage data. Set to 0 so the values class is ok, status set to unknown
                                        value = 0;
                                        logState = ELogValueState.Unknown;
                                    }

                                    if (columnIndex == 0)
                                    {
                                        // The first column is always a time col
                                        pointWriter.Write(time.ToOADate());
                                    }

                                    // The column position, cast to a byte, is written as the
                                    // per-column index.
                                    byte channel = (byte)columnIndex;
                                    pointWriter.Write(channel);
                                    pointWriter.Write((byte)logState);
                                    pointWriter.Write(value);
                                }

                                if (pointIndex == 0)
                                {
                                    // With a single point, first and last time come from the same
                                    // packed time and milliseconds.
                                    timeOfFirstPoint = time.AddMilliseconds(msec1stPoint).ToOADate();
                                }

                                if (pointIndex == (pointCount-1))
                                {
                                    timeOfLastPoint = time.AddMilliseconds(msec1stPoint).ToOADate();
                                }

                            }
                        }

                        points[pointIndex] = measuringPoint;
                    }
                }
            }

            return points;
        }

        /// <summary>
        /// Values below 1e34 are valid, negatives included. Values within 1% of 1e35 are Exceeding,
        /// within 1% of 1e36 NeverSet, and anything else, 1e37 among it, Invalid. Example: 1.005e35
        /// gives Exceeding, while 5e34 gives Invalid.
        /// </summary>
        private static ELogValueState CalculateValueState(double value)
        {
            const double maxValidValue = 1e34;
            if (value < maxValidValue)
            {
                return ELogValueState.Valid;
            }

            const double delta = 0.01;

            const double exceedingValue = 1.0e35;
            if (value.InRange(exceedingValue - delta * exceedingValue, exceedingValue + delta * exceedingValue))
            {
                return ELogValueState.Exceeding;
            }

            const double notReadyValue = 1.0e36;
            if (value.InRange(notReadyValue - delta * notReadyValue, notReadyValue + delta * notReadyValue))
            {
                return ELogValueState.NeverSet;
            }

            const double invalidValue = 1.0e37;
            if (value.InRange(invalidValue - delta*invalidValue, invalidValue + delta*invalidValue))
            {
                return ELogValueState.Invalid;
            }
            return ELogValueState.Invalid;
        }

        private static GPP ResolveGPP(string rid, string channel, Setup setup)
        {
            // Looks up the physical channel whose ChannelID equals the one-character channel
            // string.
            var physicalChannel = setup.PhysicalChannels.FirstOrDefault(oneElem => oneElem.IDandNames.ChannelID == channel);
            if (physicalChannel == null)
            {
                return ColConversions.GetGPPIdFromRID(rid);
            }
            var logCol = ColConversions.GetLoggerColFromRID(rid);

            string nameOfInput = String.Empty;
            // Maps the column to the input linked on that channel. Columns not listed leave the
            // name empty and fall back to the RID lookup.
            switch (logCol)
            {
                case ELoggerCol.TemperatureAux: // 12
                    nameOfInput = physicalChannel.InputLinkage.FluidTempAux.MeasuredBy;
                    break;
                case ELoggerCol.TemperatureFluid: // 13
                case ELoggerCol.TemperatureDiff: // 101
                    nameOfInput = physicalChannel.InputLinkage.FluidTemp.MeasuredBy;
                    break;
                case ELoggerCol.PressureFluid:
                    nameOfInput = physicalChannel.InputLinkage.FluidPressure.MeasuredBy;
                    break;
                case ELoggerCol.PressureAux:
                    nameOfInput = physicalChannel.InputLinkage.FluidPressureAux.MeasuredBy;
                    break;
                case ELoggerCol.Density:
                    nameOfInput = physicalChannel.InputLinkage.FluidDensity.MeasuredBy;
                    break;
                case ELoggerCol.KinematicViscosity:
                    nameOfInput = physicalChannel.InputLinkage.FluidViscosity.MeasuredBy;
                    break;
                case ELoggerCol.DynamicViscosity:
                    nameOfInput = physicalChannel.InputLinkage.FluidViscosityDYN.MeasuredBy;
                    break;
                case ELoggerCol.GasCompFactor:
                    nameOfInput = physicalChannel.InputLinkage.GasCompFactor.MeasuredBy;
                    break;
                case ELoggerCol.CommonInput1: // 85
                    nameOfInput = physicalChannel.InputLinkage.Common1.MeasuredBy;
                    break;
                case ELoggerCol.CommonInput2: // 86
                    nameOfInput = physicalChannel.InputLinkage.Common2.MeasuredBy;
                    break;
                case ELoggerCol.CommonInput3: // 87
                    nameOfInput = physicalChannel.InputLinkage.Common3.MeasuredBy;
                    break;
                case ELoggerCol.CommonInput4: // 88
                    nameOfInput = physicalChannel.InputLinkage.Common4.MeasuredBy;
                    break;
            }
            if (String.IsNullOrEmpty(nameOfInput))
            {
                return ColConversions.GetGPPIdFromRID(rid);
            }

            // Only the first process input with the matching name counts, and its measure enum
            // becomes the result.
            var input = setup.ProcessInputs.FirstOrDefault(oneElem => oneElem.Name == nameOfInput);
            if (input == null)
            {
                return ColConversions.GetGPPIdFromRID(rid);
            }
            return (GPP) input.Measure_AsGPP_ENUM;
        }
        private static ValueType CreateDescTab()
        {
            // The struct is handled boxed because FieldInfo.SetValue on a box changes the box
            // itself, while an unboxed struct would only change a copy. The first non-public
            // instance array field gets a 63-element array of its element type.
            ValueType ddtvt = (ValueType)new DescTabBI_t();
            FieldInfo fiML = typeof(DescTabBI_t).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).First(oneElem => oneElem.FieldType.IsArray);
            Type type = fiML.FieldType;
            Type elementType = type.GetElementType();

            Array array = Array.CreateInstance(elementType, 63);
            fiML.SetValue(ddtvt, array);

            return ddtvt;
        }
    }
}
