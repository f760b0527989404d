/*
 * Wraps a MeasuringSet, and optionally an ArmFluxusDataSet, as a set of series and time-ordered
 * points. The constructor builds a FluxusSetup and creates one DataSeries per column description,
 * matched to its channel. It then picks the special series, loads the stored points and assigns
 * each active channel's primary series. New points come in through AddPoint, AddPoints or a
 * ModbusChunkParser; both AddSeries overloads refuse to run once points exist. UpdateMeasuringSet
 * copies m_Points back into the MeasuringSet, which ToStream and Clone rely on, and changes are
 * reported through FireChanged and the PointsAdded, AllDataInvalid and ChannelsOrSeriesChanged
 * events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.Definitions;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataSource.Common
{
    /// <summary>
    /// Each series is created with m_Series.Count as its first argument, and AddPointInternal uses
    /// a series' Id to index a point's Values and States, so series order and point value order
    /// must stay aligned.
    /// </summary>
    internal class DataSet : ModelBase, IDataSet
    {
        private static readonly Source s_Log = new Source("DataSource.Common.DataSet");
        private readonly FileWriter m_FileWriter = new FileWriter();
        private readonly FluxusSetup m_Setup;
        /// <summary>
        /// Kept in ascending DateTime order by AddPointInternal, and UpdateDataSetInfos relies on
        /// this when it reads the first and last point.
        /// </summary>
        private readonly List<IDataPoint> m_Points = new List<IDataPoint>();
        private readonly List<IDataSeries> m_Series = new List<IDataSeries>();
        /// <summary>
        /// Created lazily by the first AddSeries(modbusChunks) call; until then AddPoint(dateTime,
        /// chunks) logs a warning and returns null.
        /// </summary>
        private ModbusChunkParser m_ChunkParser;
        private readonly DataSetInfos m_Infos;

        public DataSet(MeasuringSet measuringSet, ArmFluxusDataSet armFluxusSet, DataChangedHandler dataChangedHandler) :
            base(dataChangedHandler)
        {
            MeasuringSet = measuringSet;
            ArmFluxusDataSet = armFluxusSet;

            m_Infos = new DataSetInfos(MeasuringSet, dataChangedHandler);

            // armFluxusSet may be null, for example when Clone rebuilds from XML, so the setup is
            // then built without ArmFluxus data.
            ArmFluxusSetup armFluxusSetup = armFluxusSet?.Setup;
            m_Setup = new FluxusSetup(measuringSet.Setup, armFluxusSetup, dataChangedHandler, true);

            // Series and points are built from the set only when it reports points; an empty set
            // starts with no series, so AddSeries can add them.
            if (MeasuringSet.PointsCount > 0)
            {
                // The parameter channel is appended so that column descriptions referring to it
                // also resolve to a channel.
                IChannel[] channels = m_Setup.Channels.Concat(new[] {m_Setup.ParameterChannel}).ToArray();
                foreach (MeasuringSetCol measuringSetCol in measuringSet.ColDescriptions)
                {
                    // Single throws if a column's Chan matches no channel or more than one, so a
                    // column with an unknown channel stops construction.
                    IChannel channel = channels.Single(c => c.ChannelID == measuringSetCol.Chan);
                    var dataSeries = new DataSeries(m_Series.Count, measuringSetCol, channel);
                    m_Series.Add(dataSeries);
                }
                // Must run before the points are loaded, because AddPointInternal reads
                // m_FastFoodSeries and each DataPoint is built with m_MillisecondsSeries.
                SetSpecialSeries();

                using (new PerformanceLogger("Adding Measuring Points"))
                {
                    foreach (MeasuringSetP point in measuringSet.MeasuringPoints)
                        AddPointInternal(point, m_Series);
                }

                // Runs after loading so that every series exists; each active channel must already
                // carry a primary measure result.
                SetPrimarySeriesBasedOnPrimaryMeasResult();
            }
        }

        /// <summary>
        /// This method updates the MeasuringSet based on the current DataSetInfo and DataPoints.
        /// </summary>
        public void UpdateMeasuringSet()
        {
            // Resizing truncates or extends the array, and the loop then overwrites every slot, so
            // points removed from m_Points disappear from the set.
            Array.Resize(ref MeasuringSet.MeasuringPoints, m_Points.Count);
            MeasuringSet.PointsCount = (uint) m_Points.Count;
            using (new PerformanceLogger("Updating measuring set"))
            {
                // The cast requires every stored point to be a DataPoint, which also applies to
                // points handed in through AddPoints.
                for (int index = 0; index < m_Points.Count; index++)
                    MeasuringSet.MeasuringPoints[index] = ((DataPoint) m_Points[index]).Point;
            }
            // Min and Max are used instead of First and Last; on an empty set StartDT and EndeDT
            // keep their previous values.
            if (m_Points.Count > 0)
            {
                MeasuringSet.StartDT = m_Points.Min(p => p.DateTime).ToOADate();
                MeasuringSet.EndeDT = m_Points.Max(p => p.DateTime).ToOADate();
            }
        }

        public void UpdateArmFluxusDataSet()
        {
            // Without an ArmFluxus set there is nothing to mirror, so this is a no-op.
            if (ArmFluxusDataSet == null)
                return;
            using (new PerformanceLogger("Updating fluxus measuring set"))
                ArmFluxusDataSet.Update(MeasuringSet);
        }

        public IChannel AddChannel(EChannelType channelType, string channelId)
        {
            return m_Setup.AddChannel(channelType, channelId);
        }

        public IDataSeries AddSeries(IChannel channel, ELoggerCol loggerColId)
        {
            // This overload throws, while the chunk-based overload only logs a warning and returns
            // null in the same situation.
            if(m_Points.Count > 0)
                throw new DataException("AddSeries - Already points available: " + m_Points.Count + ". Add series before adding any points");
            MeasuringSetCol measuringSetCol = (MeasuringSetCol) CreateInstanceAndInitFields(typeof(MeasuringSetCol));
            // Idx and the DataSeries id both take the current series count; with three series the
            // new column gets 3.
            measuringSetCol.Idx = (uint) m_Series.Count;
            measuringSetCol.Chan = channel.ChannelID;
            measuringSetCol.GPP_ENUM = (uint) ColConversions.GetGPPIdFromLoggerCol(loggerColId);
            measuringSetCol.ColID = (uint) loggerColId;
            measuringSetCol.LogValType_ENUM = 0;
            // The column is appended to ColDescriptions so that later updates and serialization of
            // the MeasuringSet include it.
            int count = MeasuringSet.ColDescriptions.Length;
            Array.Resize(ref MeasuringSet.ColDescriptions, count+1);
            MeasuringSet.ColDescriptions[count] = measuringSetCol;
            var series = new DataSeries(m_Series.Count, measuringSetCol, channel);
            m_Series.Add(series);
            // Rerun so that a newly added isFastFood or Milliseconds column becomes the special
            // series for later points.
            SetSpecialSeries();
            FireChanged(EDeviceDataChangeAction.AddedDataSetPoints);
            return series;
        }

        public IDataPoint AddPoint(DateTime dateTime, bool isTrigger, ELogValueState[] states, double[] values)
        {
            // The point is returned even if the private AddPoint rejects it for its timestamp and
            // does not store it.
            var point = new DataPoint(dateTime, isTrigger, states, values);
            AddPoint(point);
            return point;
        }

        public IEnumerable<IDataSeries> AddSeries(IEnumerable<string> modbusChunks)
        {
            if(m_Points.Count > 0)
            {
                s_Log.LogWarning("AddSeries - Already points available: " + m_Points.Count + ". Add series before adding any points.");
                return null;
            }
            if(m_ChunkParser == null)
                m_ChunkParser = new ModbusChunkParser(this);
            IList<IDataSeries> addedSeries = m_ChunkParser.AddSeries(modbusChunks);
            FireChanged(EDeviceDataChangeAction.AddedDataSetPoints);
            return addedSeries;
        }

        /// <summary>
        /// Processes chunks to create a point.
        /// AddSeries() has to be called before adding any points.
        /// </summary>
        public IDataPoint AddPoint(DateTime dateTime, IEnumerable<string> chunks)
        {
            if(m_ChunkParser == null)
            {
                s_Log.LogWarning("AddPoint - Call 'AddSeries(IEnumerable<string> modbusChunks)' first!");
                return null;
            }
            return m_ChunkParser.AddPoint(dateTime, chunks);
        }

        public void AddPoints(IEnumerable<IDataPoint> points)
        {
            // Materializing once avoids enumerating the input twice; these points are appended as
            // given, without the ordering and fast-food handling of AddPointInternal and without
            // FireChanged.
            var pointArray = points as IDataPoint[] ?? points.ToArray();
            m_Points.AddRange(pointArray);
            UpdateDataSetInfos();
            OnPointsAdded(pointArray);
        }

        public void RemovePointRange(int index, int count)
        {
            // RemoveRange throws when index or count fall outside the list; Infos are then
            // recomputed from the remaining points.
            m_Points.RemoveRange(index, count);
            UpdateDataSetInfos();
            FireChanged(EDeviceDataChangeAction.RemovedDataSetPoints);
        }

        private void UpdateDataSetInfos()
        {
            // StartTime and EndTime come from the first and last point, which holds only while
            // m_Points stays in time order.
            if (m_Points.Count > 0)
            {
                Infos.PointCount = (uint) m_Points.Count;
                Infos.StartTime = m_Points.First().DateTime;
                Infos.EndTime = m_Points.Last().DateTime;
                // Recomputed over all points, so removing the last fast-food point clears the flag
                // again.
                Infos.HasFastFoodPoints = m_Points.Any(p => p.FastFoodChannel != null);
            }
            else
                ClearDataSetInfos();
        }

        private void ClearDataSetInfos()
        {
            // An empty set gets the current time for both ends and also resets the comment,
            // retrigger count and binary flag, which the non-empty branch leaves alone.
            Infos.StartTime = DateTime.Now;
            Infos.EndTime = DateTime.Now;
            Infos.HasFastFoodPoints = false;
            Infos.PointCount = 0;
            Infos.RetriggerCount = 0;
            Infos.Comment = "";
            Infos.IsPointsBinary = false;
        }

        public void ClearPoints()
        {
            m_Points.Clear();
            UpdateDataSetInfos();
            // Listeners get AllDataInvalid here rather than a RemovedDataSetPoints change, so they can
            // discard everything at once.
            AllDataInvalid?.Invoke(this, EventArgs.Empty);
        }

        public void SetPrimarySeriesBasedOnHeuristic()
        {
            // Throws at the first channel that already has a primary series; channels handled
            // before it keep their new assignment.
            foreach (IChannel genericChannel in Setup.ActiveChannels)
            {
                var channel = (Channel) genericChannel;
                if (channel.PrimarySeries != null)
                    throw new ArgumentException("Channel already has primary series");
                // Results are tried from most to least important, and the first one with a series
                // on this channel wins and also becomes the channel's primary measure result.
                IList<EPrimaryResultId> primaryResultIds = MeasResults.PrimaryMeasResultsImportantFirst;
                IDataSeries primarySeries = null;
                foreach (EPrimaryResultId resultId in primaryResultIds)
                {
                    ELoggerCol loggerColInSearch = ColConversions.GetLoggerColFromPrimaryMeasureResult(resultId);
                    // Channels are compared by reference here, while
                    // SetPrimarySeriesBasedOnPrimaryMeasResult compares ChannelID.
                    var series = m_Series.FirstOrDefault(oneElem => oneElem.Channel == channel && oneElem.LoggerColId == loggerColInSearch);
                    if (series != null)
                    {
                        primarySeries = series;
                        channel.SetPrimaryMeasResult(resultId);
                        break;
                    }
                }
                // Falls back to any series of the channel; if there is none, null is set after a
                // warning.
                if (primarySeries == null)
                    primarySeries = m_Series.FirstOrDefault(oneElem => oneElem.Channel == channel);
                if (primarySeries == null)
                    s_Log.LogWarning("SetPrimarySeries - Not ANY series for channel " + channel.ChannelID + " found.");
                channel.SetPrimarySeries(primarySeries);
            }
        }

        public void SetPrimarySeriesBasedOnPrimaryMeasResult()
        {
            foreach (IChannel genericChannel in Setup.ActiveChannels)
            {
                var channel = (Channel) genericChannel;
                // Value is read without a check, so every active channel needs a primary measure
                // result at this point.
                EPrimaryResultId primaryMeasureResult = channel.PrimaryMeasureResult.Value;
                ELoggerCol loggerColFromPrimaryMeasureResult = ColConversions.GetLoggerColFromPrimaryMeasureResult(primaryMeasureResult);
                IDataSeries dataSeries = m_Series.FirstOrDefault(s => s.Channel.ChannelID == channel.ChannelID && s.LoggerColId == loggerColFromPrimaryMeasureResult);
                if (dataSeries == null)
                {
                    // The same logger column is looked up again only to build the RID used in the
                    // warning text.
                    ELoggerCol loggerCol = ColConversions.GetLoggerColFromPrimaryMeasureResult(primaryMeasureResult);
                    string ridFromLoggerCol = ColConversions.GetRIDFromLoggerCol(loggerCol);
                    s_Log.LogWarning("Ctor - No series for primary meas result " + ridFromLoggerCol + " for channel " + channel.ChannelID + " found.");
                    dataSeries = m_Series.FirstOrDefault(s => s.Channel.ChannelID == channel.ChannelID);
                }
                if (dataSeries == null)
                    s_Log.LogWarning("Ctor - Not ANY series for channel " + channel.ChannelID + " found.");
                // dataSeries may still be null here, leaving the channel without a primary series.
                channel.SetPrimarySeries(dataSeries);
            }
        }

        public void SignalChannelsOrSeriesChanged()
        {
            // Only raises the event; callers invoke it after changing channels or series
            // themselves.
            ChannelsOrSeriesChanged?.Invoke(this, EventArgs.Empty);
        }

        #region IDataSet

        public IDataSetInfos Infos => m_Infos;

        public event EventHandler<DataPointsEventArgs> PointsAdded;
        public event EventHandler AllDataInvalid;
        public event EventHandler ChannelsOrSeriesChanged;

        public MeasuringSet MeasuringSet { get; private set; }

        public ArmFluxusDataSet ArmFluxusDataSet { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public ISetup Setup => m_Setup;

        public IEnumerable<IDataPoint> Points => m_Points;

        public IEnumerable<IDataSeries> Series => m_Series;

        private void AddPoint(DataPoint point)
        {
            // The first point sets StartTime, and a later point earlier than EndTime is logged and
            // dropped, so only equal or later times reach AddPointInternal; with EndTime 10:00 a
            // 09:59 point is dropped here, while a 10:00 point passes and is dropped there as a
            // duplicate.
            if (m_Points.Count == 0)
                Infos.StartTime = point.DateTime;
            else if (point.DateTime < Infos.EndTime)
            {
                s_Log.LogError(string.Format("A point at {0} could not be added as DataSetInfo.EndTime was already higher: {1}", (object) point.DateTime, (object) Infos.EndTime));
                return;
            }
            // Comparing counts detects whether AddPointInternal ignored the point, in which case
            // Infos stay as they are and no event fires.
            int countBefore = m_Points.Count;
            AddPointInternal(point);
            if (m_Points.Count == countBefore)
                return;
            Infos.EndTime = point.DateTime;
            Infos.PointCount = (uint) m_Points.Count;
            OnPointsAdded(new[] {point});
            FireChanged(EDeviceDataChangeAction.AddedDataSetPoints);
        }

        private void AddPointInternal(MeasuringSetP point, IList<IDataSeries> series)
        {
            // m_MillisecondsSeries comes from SetSpecialSeries and must be set before stored
            // points are converted.
            AddPointInternal(new DataPoint(point, series, m_MillisecondsSeries));
        }

        #endregion
        #region Special Series

        private void SetSpecialSeries()
        {
            // Null when no such column exists, and only the first matching column is used.
            m_FastFoodSeries = m_Series.FirstOrDefault(oneElem => oneElem.LoggerColId == ELoggerCol.isFastFood);
            m_MillisecondsSeries = m_Series.FirstOrDefault(oneElem => oneElem.LoggerColId == ELoggerCol.Milliseconds);
        }

        private IDataSeries m_FastFoodSeries;
        private IDataSeries m_MillisecondsSeries;

        private void AddPointInternal(DataPoint newPoint)
        {
            if (m_FastFoodSeries != null)
            {
                int fastFoodSeriesIdx = m_FastFoodSeries.Id;
                // A point counts as fast food only when that column holds exactly 1 with state
                // Valid; the flag is set here but never cleared.
                if (newPoint.Values[fastFoodSeriesIdx] == 1 && newPoint.States[fastFoodSeriesIdx] == ELogValueState.Valid)
                {
                    newPoint.SetFastFood(m_FastFoodSeries.Channel);
                    m_Infos.HasFastFoodPoints = true;
                }
            }
            if (!m_Points.Any())
            {
                m_Points.Add(newPoint);
                return;
            }
            DateTime lastPointDT = m_Points.Last().DateTime;
            // Strictly later times take the fast append path; equal or earlier ones go through the
            // slower search below.
            if (newPoint.DateTime > lastPointDT)
            {
                m_Points.Add(newPoint);
            }
            else
            {
                // the following algorithm is on purpose not optimal; a point should almost never be added
                // here. when it is, it should work somehow but does not have to work fast. on the other hand
                // adding a new point at the end should be super fast.
                if (newPoint.DateTime.Year == 1899)
                {
                    // Points whose timestamp lies in the year 1899 are treated as invalid and
                    // dropped.
                    s_Log.LogWarning(string.Format("AddPointInternal - Point with invalid timestamp ({0}) will be ignored!", (object) newPoint.DateTime));
                    return;
                }
                // First cannot fail here, because newPoint is not later than the last point, so at
                // least that point matches.
                IDataPoint firstPointLaterThannewPoint = m_Points.First(p => p.DateTime >= newPoint.DateTime);
                if (firstPointLaterThannewPoint.DateTime == newPoint.DateTime)
                {
                    s_Log.LogWarning(string.Format("AddPointInternal - Point with already existing timestamp ({0}) will be ignored!", (object) newPoint.DateTime));
                    return;
                }
                s_Log.LogWarning(string.Format("AddPointInternal - Point with earlier timestamp ({0}) will be inserted!", (object) newPoint.DateTime));
                // Inserting before the first equal-or-later point keeps the order; with times 1,
                // 3, 5 and a new 2, the match is 3 at index 1, giving 1, 2, 3, 5.
                int index = m_Points.IndexOf(firstPointLaterThannewPoint);
                m_Points.Insert(index, newPoint);
            }
        }

        #endregion
        #region Internal

        internal static MeasuringSet CreateEmptyMeasuringSet()
        {
            // Builds a MeasuringSet through ModelBase's field initialization, for callers that
            // need a new empty set.
            return (MeasuringSet) CreateInstanceAndInitFields(typeof (MeasuringSet));
        }

        private void OnPointsAdded(IEnumerable<IDataPoint> obj)
        {
            PointsAdded?.Invoke(this, new DataPointsEventArgs(obj));
        }

        public DataSet Clone()
        {
            // With an ArmFluxus set, the current points are first pushed into the MeasuringSet and
            // the ArmFluxus set, and the clone's MeasuringSet is read from the copied ArmFluxus
            // set.
            if (ArmFluxusDataSet != null)
            {
                UpdateMeasuringSet();
                UpdateArmFluxusDataSet();
                ArmFluxusDataSet armFluxusDataSetClone = ArmFluxusDataSet.Copy();
                var measuringSet = armFluxusDataSetClone.GetData(false);
                // The clone shares this instance's change handler, so its changes reach the same
                // listener.
                return new DataSet(measuringSet, armFluxusDataSetClone, m_DataChangedHandler);
            }
            // Without an ArmFluxus set the MeasuringSet is cloned by an XML round trip as it
            // stands, without first calling UpdateMeasuringSet.
            using (var memoryStream = new MemoryStream())
            {
                DeviceDataXMLSerializer.DataSetSerializer.Serialize(memoryStream, MeasuringSet);
                // The stream must be rewound before the serializer reads back what it just wrote.
                memoryStream.Position = 0L;
                MeasuringSet measuringSet = (MeasuringSet) DeviceDataXMLSerializer.DataSetSerializer.Deserialize(memoryStream);
                return new DataSet(measuringSet, null, m_DataChangedHandler);
            }
        }

        #endregion

        public IEnumerable<FluxusDataFormat> AvailableDataFormats
        {
            get
            {
                // The XML format needs only the MeasuringSet, so it is always offered.
                yield return FluxusDataFormat.FlxXMLFormat;
                // FluxusFormat is offered only when an ArmFluxus set exists, because writing it goes
                // through that object.
                if (ArmFluxusDataSet != null)
                    yield return FluxusDataFormat.FluxusFormat;
            }
        }

        /// <summary>
        /// Write <see cref="IDataSet"/> in the <paramref name="format"/> to <paramref name="stream"/>.
        /// </summary>
        public void ToStream(FluxusDataFormat format, Stream stream)
        {
            // Both updates run first so that either format writes the current points.
            UpdateMeasuringSet();
            UpdateArmFluxusDataSet();
            if (format == FluxusDataFormat.FluxusFormat)
            {
                // FluxusFormat requires ArmFluxusDataSet to be non-null. Check AvailableDataFormats
                // before asking for it.
                var size = ArmFluxusDataSet.GetSize();
                // The buffer is sized from GetSize, filled from offset 0 and written to the stream
                // in full.
                var buffer = new byte[size];
                ArmFluxusDataSet.ToBuffer(buffer, 0);
                stream.Write(buffer, 0, size);
                return;
            }
            // Any format other than these two writes nothing.
            if (format == FluxusDataFormat.FlxXMLFormat)
            {
                m_FileWriter.SaveXmlDataset(stream, this);
            }
        }
    }
}
