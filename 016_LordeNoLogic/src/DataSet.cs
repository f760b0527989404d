/*
 * Presents a source data set, or only a setup, as one logic-level data set: each source point is
 * wrapped in a joint point that also carries values computed by derived gain,
 * temperature-difference and path-difference series. When a source is given, the constructor
 * builds the series list first and then wraps the existing points, because every joint point is
 * sized by the number of derived series. It then subscribes to the source's events, so new points
 * are wrapped and forwarded, invalidation clears the points and a channel change rebuilds the
 * series. A selected time range drives display filtering, trimming by binary search, and the
 * filtering of signal snaps to the span the points cover. The joint point list is shared state and
 * is locked while points are appended or trimmed.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models;

#endregion

namespace LordeNo.Logic
{
    public class DataSet : ILogicDataSet
    {
        /// <summary>
        /// Supplies the global qualities configuration read by GetQuality and is handed on to the
        /// statistics object.
        /// </summary>
        private readonly IConfigurationManager m_ConfigManager;

        /// <summary>
        ///     The list contains the joint data points from previewed data 
        ///     and reader driven data
        /// </summary>
        private readonly List<IDataPoint> m_JointPoints = new List<IDataPoint>();
        /// <summary>
        /// Holds a wrapper for every source series first, followed by the derived series; a derived
        /// series takes the list's count at creation as its id, so ids match list positions.
        /// </summary>
        private readonly List<ILogicDataSeries> m_JointSeries = new List<ILogicDataSeries>();
        /// <summary>
        /// Only the derived series, in creation order; each one computes its value into every new
        /// joint point in AddNewDataInternal.
        /// </summary>
        private readonly List<DerivedDataSeriesBase> m_AdditionalSeries = new List<DerivedDataSeriesBase>();
        /// <summary>
        /// Synthetic channels made for path differences; they exist only here, not in the source
        /// setup.
        /// </summary>
        private readonly List<IChannel> m_PathDifferenceChannels = new List<IChannel>();
        private readonly IDataSet m_DataSet;
        private readonly ISetup m_Setup;
        /// <summary>
        /// Subset of the snaps last passed to ExtractSnaps whose time falls within the span the
        /// joint points cover.
        /// </summary>
        private readonly List<ILogicSignalSnap> m_SignalSnaps = new List<ILogicSignalSnap>();
        private readonly UnitSelector m_UnitSelector;

        /// <summary>
        /// When true, Points yields only points inside the selected range; changing it raises
        /// AllDataInvalid.
        /// </summary>
        private bool m_HidePointsOutsideSelectedRange;

        /// <summary>
        /// Static, so one working mode is shared by every instance; EligibleForDisplay reads its
        /// ExpertMode.
        /// </summary>
        private static ApplicationWorkingMode ApplicationWorkingMode { get; set; }

        /// <summary>
        /// Sets up the parts both public constructors share; the selection and statistics objects
        /// get this instance as their data source.
        /// </summary>
        private DataSet(ILordeNoFactory factory, IConfigurationManager configManager, DeviceData deviceData,
            UnitSelector unitSelector)
        {
            DeviceData = deviceData;
            m_ConfigManager = configManager;
            m_UnitSelector = unitSelector;
            SelectedRange = new Range();
            Selection = new DataSetSelection(this, this);
            Statistics = new DataSetStatistics(this, factory, configManager);
        }
        /// <summary>
        /// LogicSetup must exist before AddAllSeries, since the gain and path-difference steps read
        /// it, and the series must exist before points are wrapped. The source events are
        /// subscribed only after the initial load and range reset.
        /// </summary>
        public DataSet(ILordeNoFactory factory, IConfigurationManager configManager, DeviceData deviceData,
            UnitSelector unitSelector, IDataSet dataSet)
            : this(factory, configManager, deviceData, unitSelector)
        {
            m_DataSet = dataSet;
            m_Setup = dataSet.Setup;
            Infos = dataSet.Infos;
            LogicSetup = new LogicSetup(dataSet.Setup, deviceData, ApplicationWorkingMode.LordeNoReaderMode);
            AddAllSeries();
            AddNewDataInternal(dataSet.Points);
            ResetTimeRange();
            dataSet.PointsAdded += DataSetPointsAdded;
            dataSet.AllDataInvalid += DataSetAllDataInvalid;
            dataSet.ChannelsOrSeriesChanged += DataSetChannelsOrSeriesChanged;
            SignalAllDataInvalid();
        }

        /// <summary>
        /// Setup-only form: no source data set is kept, so there are no points or series,
        /// AvailableDataFormats is empty and ToStream writes the setup itself.
        /// </summary>
        public DataSet(ILordeNoFactory factory, IConfigurationManager configManager, DeviceData deviceData,
            UnitSelector unitSelector, ISetup setup)
            : this(factory, configManager, deviceData, unitSelector)
        {
            m_Setup = setup;
            Infos = new EmptyDataSetInfos();
            LogicSetup = new LogicSetup(setup, deviceData, ApplicationWorkingMode.LordeNoReaderMode);
            SignalAllDataInvalid();
        }

        /// <summary>
        /// Default mode built from two callbacks that both return false, used until
        /// SetApplicationWorkingMode replaces it.
        /// </summary>
        static DataSet()
        {
            ApplicationWorkingMode = new ApplicationWorkingMode(() => false, () => false);
        }

        /// <summary>
        /// Affects all instances; a LogicSetup reads LordeNoReaderMode when it is built, so an
        /// instance created before the call keeps the earlier setting.
        /// </summary>
        public static void SetApplicationWorkingMode(ApplicationWorkingMode workingMode)
        {
            ApplicationWorkingMode = workingMode;
        }

        public ISetup SourceSetup
        {
            get { return m_Setup; }
        }

        public DeviceData DeviceData { get; private set; }        

        public ILogicRange SelectedRange { get; private set; }

        /// <summary>
        /// The upper bound is stretched by one sample spacing so a snap taken just after the last
        /// point still counts. Example: points at 10:00:00 and 10:00:05 accept snaps from 10:00:00
        /// through 10:00:10. With one point the window is that single instant; with no points the
        /// snap list stays empty.
        /// </summary>
        public void ExtractSnaps(IEnumerable<ILogicSignalSnap> snaps)
        {
            m_SignalSnaps.Clear();
            if (!m_JointPoints.Any())
                return;
            var firstDateTime = m_JointPoints.First().DateTime;
            var lastDateTime = m_JointPoints.Last().DateTime;
            if (m_JointPoints.Count > 1)
            {
                var pointBeforeLast = m_JointPoints[m_JointPoints.Count - 2];
                var deltaSpan = lastDateTime - pointBeforeLast.DateTime;
                lastDateTime += deltaSpan;
            }
            foreach (var snap in snaps)
            {
                if (snap.Time >= firstDateTime && snap.Time <= lastDateTime)
                {
                    m_SignalSnaps.Add(snap);
                }
            }
        }

        /// <summary>
        /// Kept separate from ExtractSnaps so the caller decides when listeners hear about a
        /// changed snap list.
        /// </summary>
        public void FireSnapsChanged()
        {
            if (SignalSnapsChanged != null)
                SignalSnapsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Takes the first and last points as the range bounds, which assumes the points are in
        /// time order; with no points the range is left as it was.
        /// </summary>
        public void ResetTimeRange()
        {
            if (m_JointPoints.Count > 0)
                SelectedRange.Set(m_JointPoints.First().DateTime, m_JointPoints.Last().DateTime);
        }

        /// <summary>
        /// Setting the same value again does nothing; a real change raises AllDataInvalid because
        /// the content of Points changes.
        /// </summary>
        public void SetHidePointsOutsideSelectedRange(bool hideOutSide)
        {
            if (m_HidePointsOutsideSelectedRange == hideOutSide)
                return;
            m_HidePointsOutsideSelectedRange = hideOutSide;
            SignalAllDataInvalid();
        }

        public event EventHandler<DataPointsEventArgs> PointsAddedInternal;

        /// <summary>
        /// Every overload hands the request to the shared unit selector together with this data
        /// set's own LogicSetup.UnitSelector.
        /// </summary>
        public IUnit GetLordeNoUnit(IUnit unit)
        {
            return m_UnitSelector.GetLordeNoUnit(LogicSetup.UnitSelector, unit);
        }

        public IUnit GetLordeNoUnit(GPP gpp)
        {
            return m_UnitSelector.GetLordeNoUnit(LogicSetup.UnitSelector, gpp);
        }

        public IUnit GetLordeNoUnit(EUnitSelectionMode mode)
        {
            return m_UnitSelector.GetLordeNoUnit(LogicSetup.UnitSelector, mode);
        }

        public IUnit GetLordeNoUnit(IUnit unit, string channel)
        {
            return m_UnitSelector.GetLordeNoUnit(LogicSetup.UnitSelector, unit, channel);
        }

        public IUnit GetLordeNoUnit(GPP gpp, string channel)
        {
            return m_UnitSelector.GetLordeNoUnit(LogicSetup.UnitSelector, gpp, channel);
        }

        /// <summary>
        /// For columns other than GainDb the quality is the first entry that matches channel and
        /// column. GainDb follows the channel to its first physical source channel, to the
        /// ultrasonic measurement point using it and to that channel's transducer; sound path
        /// number 1 selects quality id 1, any other value, including none, id 0. Any step that
        /// finds nothing returns null.
        /// </summary>
        public IQuality GetQuality(ILogicDataSeries series)
        {
            var loggerCol = series.LoggerColId;
            var channel = series.Channel.ChannelID;
            var qualitiesConfig = m_ConfigManager.CurrentConfiguration.GlobalConfig.QualitiesConfig;
            if (loggerCol != ELoggerCol.GainDb)
            {
                return qualitiesConfig.Qualities.FirstOrDefault(
                    oneElem => oneElem.Channel == channel && oneElem.PropertyLoggerColId == (uint)loggerCol);
            }
            List<string> pathDiffChannelSourceChannels;
            var isKnownChannel = Channels.PathDiffSourceChannels.TryGetValue(channel, out pathDiffChannelSourceChannels);
            if (!isKnownChannel)
            {
                return null;
            }
            if (pathDiffChannelSourceChannels.Count == 0)
            {
                return null;
            }
            // Takes the first physical channel of the setup that appears in the channel's source
            // list, so the setup's channel order decides which one is used.
            string physicalChannelId = LogicSetup.PhysicalChannelsNames
                .FirstOrDefault(c => pathDiffChannelSourceChannels.Contains(c));
            if (string.IsNullOrEmpty(physicalChannelId))
            {
                return null;
            }
            ILogicUltraSonicMeasurementPoint usMeasurement = null;
            // No break here: when several measurement points use the channel, the last one found
            // in the loop is the one kept.
            foreach (var olMeasurement in LogicSetup.MeasurementTasks.MeasurementTasks)
            {
                foreach (var usMeas in olMeasurement.UltraSonicMeasurementPoints)
                {
                    if (usMeas.UsedPhysicalChannels.Contains(physicalChannelId))
                    {
                        usMeasurement = usMeas;
                    }
                }
            }
            if (usMeasurement == null)
            {
                return null;
            }
            var transducer =
                usMeasurement.PipeAndTransducers.Transducers.FirstOrDefault(t => t.Name == physicalChannelId);
            if (transducer == null)
            {
                return null;
            }
            uint? soundPathNumberNullable = transducer.SoundPathNumber.Value;
            uint soundPathNumber = soundPathNumberNullable.GetValueOrDefault();
            var qualityId = 0;
            if (soundPathNumber == 1)
            {
                qualityId = 1;
            }
            var quality = qualitiesConfig.Qualities.FirstOrDefault(
                    oneElem => oneElem.Channel == channel && 
                               oneElem.PropertyLoggerColId == (uint)loggerCol && 
                               oneElem.Id == qualityId);
            return quality;
        }

        /// <summary>
        /// Calculation channels are checked before physical ones; the first channel found in the
        /// source setup with a primary series decides, otherwise NoCol.
        /// </summary>
        public ELoggerCol PrimaryMeasure
        {
            get
            {
                IEnumerable<string> allChannelsNames = LogicSetup.AllActiveCalculationChannelsNames
                .Concat(LogicSetup.AllActivePhysicalChannelNames);
                foreach (string channelId in allChannelsNames)
                {
                    IChannel curChannel = m_Setup.Channels
                        .FirstOrDefault(ch => ch.ChannelID == channelId);
                    if (curChannel == null)
                        continue;
                    IDataSeries primarySeries = curChannel.PrimarySeries;
                    if (primarySeries == null)
                        continue;
                    return primarySeries.LoggerColId;
                }
                return ELoggerCol.NoCol;
            }
        }

        /// <summary>
        /// Keeps only points inside the selected range, both in the joint list and in the source,
        /// so their indices stay in step. The tail is cut before the head so the start index still
        /// points at the same element. Example: 10 points, indices 3 to 6 selected, removes 7–9 and
        /// then 0–2, leaving 4. Snaps are then filtered again against the shorter span.
        /// </summary>
        public void RemoveUnselectedPoints()
        {
            if (!m_JointPoints.Any())
                return;
            lock (m_JointPoints)
            {
                Tuple<int, int> selIndices = BinarySearchSelectedRangeIndices();
                var startIndex = selIndices.Item1;
                var endIndex = selIndices.Item2;
                var oldCount = m_JointPoints.Count;
                if (endIndex < oldCount-1)
                {
                    var count = oldCount - (endIndex + 1);
                    m_JointPoints.RemoveRange(endIndex + 1, count);
                    m_DataSet.RemovePointRange(endIndex + 1, count);
                }
                if (startIndex > 0)
                {
                    var count = startIndex;
                    m_JointPoints.RemoveRange(0, count);
                    m_DataSet.RemovePointRange(0, count);
                }
            }
            // Raised outside the lock, after both lists have been trimmed.
            SignalAllDataInvalid();
            var oldSnapCount = m_SignalSnaps.Count;
            var oldSignalSnaps = new List<ILogicSignalSnap>(m_SignalSnaps);
            // A copy is passed because ExtractSnaps clears m_SignalSnaps before reading the snaps
            // it is given.
            ExtractSnaps(oldSignalSnaps);
            if (m_SignalSnaps.Count != oldSnapCount)
                FireSnapsChanged();
        }

        public ILogicSetup LogicSetup { get; private set; }
        public IDataSetInfos Infos { get; private set; }
        public ILogicDataSetSelection Selection { get; private set; }
        public ILogicDataSetStatistics Statistics { get; private set; }

        public DateTime SelectedRangeStartTime
        {
            get { return SelectedRange.StartTime; }
        }

        public DateTime SelectedRangeEndTime
        {
            get { return SelectedRange.EndTime; }
        }

        public IEnumerable<ILogicDataSeries> Series
        {
            get { return m_JointSeries; }    
        }

        /// <summary>
        /// Lazy filter over all series, evaluated again on every enumeration.
        /// </summary>
        public IEnumerable<ILogicDataSeries> SeriesToShow
        {
            get { return Series.Where(EligibleForDisplay);
            }
        }

        /// <summary>
        /// Time, air temperature and column-less series are never shown; checksum, parity and
        /// lost-byte flags only in expert mode; every other series unless its channel id is "P",
        /// compared without regard to case.
        /// </summary>
        private bool EligibleForDisplay(ILogicDataSeries series)
        {
            switch (series.LoggerColId)
            {
                case ELoggerCol.NoCol:
                case ELoggerCol.TIMEUTC:
                case ELoggerCol.AIRTEMPERATURE: 
                    return false;
                case ELoggerCol.GPP_CHECKSUMERROR:
                case ELoggerCol.GPP_PARITYERRORFLAG:
                case ELoggerCol.GPP_LOSTBYTESFLAG:
                    return ApplicationWorkingMode.ExpertMode;
                default:
                    return series.Channel.ChannelID.ToUpper() != "P";
            }
        }

        /// <summary>
        /// The filtered form is lazy, so it reflects the range as it is while being enumerated, not
        /// when the property was read.
        /// </summary>
        public IEnumerable<IDataPoint> Points
        {
            get
            {
                return !m_HidePointsOutsideSelectedRange
                    ? m_JointPoints
                    : m_JointPoints.Where(p => SelectedRangeStartTime <= p.DateTime && p.DateTime <= SelectedRangeEndTime);
            }
        }

        public IEnumerable<IChannel> PathDifferenceChannels
        {
            get { return m_PathDifferenceChannels; }
        }

        public IEnumerable<ILogicSignalSnap> SignalSnaps
        {
            get { return m_SignalSnaps; }
        }

        public event EventHandler AllDataInvalid;
        public event EventHandler ChannelsOrSeriesChanged;
        public event EventHandler<DataPointsEventArgs> PointsAdded;
        public event EventHandler SignalSnapsChanged;

        /// <summary>
        /// Without a source data set there is only the setup, so no data format is offered.
        /// </summary>
        public IEnumerable<FluxusDataFormat> AvailableDataFormats
        {
            get { return m_DataSet == null ? new FluxusDataFormat[0] : m_DataSet.AvailableDataFormats; }
        }

        /// <summary>
        /// With no source data set the setup is saved to a file named after a temporary file, with
        /// the extension depending on the device kind, and its bytes are copied to the stream;
        /// dataFormat is not used in that case.
        /// </summary>
        public void ToStream(FluxusDataFormat dataFormat, Stream stream)
        {
            if (m_DataSet == null)
            {
                var tempFile = Path.GetTempFileName().Replace(".tmp",
                    DeviceData.IsArmDeviceData ? ".fluxus" :".FlxXml");
                DeviceData.CurrentSetup.LogicSetup.Save(tempFile);
                var fileContent = File.ReadAllBytes(tempFile);
                stream.Write(fileContent, 0, fileContent.Length);
                return;
            }
            m_DataSet.ToStream(dataFormat, stream);
        }

        /// <summary>
        /// Rebuilds every series from scratch. Path differences come last because they scan
        /// m_JointSeries, which by then holds the base and derived series.
        /// </summary>
        private void AddAllSeries()
        {
            m_JointSeries.Clear();
            m_AdditionalSeries.Clear();
            m_PathDifferenceChannels.Clear();
            foreach (IDataSeries series in m_DataSet.Series)
            {
                var jes = new LogicDataSeries(this, series);
                m_JointSeries.Add(jes);
            }

            AddGainSeries(m_DataSet.Series);
            AddTemperatureDiffSeries(m_DataSet.Series);
            AddPathDifferencesChannelsAndSeries();
        }

        /// <summary>
        /// An overall maximum gain of exactly 0 means no gain series are made. A gain series is
        /// derived only for an amplitude series whose channel has no gain series of its own.
        /// Example: with 5 series, a channel with amplitude but no gain gets a gain series with id
        /// 5.
        /// </summary>
        private void AddGainSeries(IEnumerable<IDataSeries> series)
        {
            double overAllMaxGainDb = LogicSetup.GlobalSettings.DeviceDescription.OverAllMaxGainDb.Value;
            if (overAllMaxGainDb.CompareTo(0) == 0)
                return;
            // Reuses the sequence if it is already an array so the repeated searches below do not
            // enumerate it again.
            var dataSeries = series as IDataSeries[] ?? series.ToArray();
            foreach (var amplitudeSeries in dataSeries.Where(oneElem => oneElem.LoggerColId == ELoggerCol.Amplitude))
            {
                var gainSeries = dataSeries.FirstOrDefault(
                    oneElem =>
                        oneElem.LoggerColId == ELoggerCol.Gain &&
                        oneElem.Channel == amplitudeSeries.Channel) ;
                if (gainSeries == null)
                {
                    var nextId = m_JointSeries.Count;
                    var seriesId = amplitudeSeries.Id;
                    var gainDataSeries = new GainDataSeries(this, nextId,
                            amplitudeSeries.Channel, seriesId, overAllMaxGainDb);
                    m_JointSeries.Add(gainDataSeries);
                    m_AdditionalSeries.Add(gainDataSeries);
                }
            }
        }

        /// <summary>
        /// Needs a fluid and an aux temperature on the same channel and no existing difference
        /// series. Which one is up and which is down follows their supply or return name extension;
        /// a series is added only when one is supply and the other return.
        /// </summary>
        private void AddTemperatureDiffSeries(IEnumerable<IDataSeries> series)
        {
            var dataSeries = series as IDataSeries[] ?? series.ToArray();
            foreach (var temperatureFluid in dataSeries.Where(oneElem => oneElem.LoggerColId == ELoggerCol.TemperatureFluid))
            {
                var temperatureReference = dataSeries.FirstOrDefault(
                    oneElem =>
                        oneElem.LoggerColId == ELoggerCol.TemperatureAux &&
                        oneElem.Channel == temperatureFluid.Channel) ;
                if (temperatureReference == null)
                    continue;
                var temperatureDiff = dataSeries.FirstOrDefault(
                    oneElem => oneElem.LoggerColId == ELoggerCol.TemperatureDiff && 
                               oneElem.Channel == temperatureFluid.Channel);
                if (temperatureDiff != null)
                    continue;
                IDataSeries upSeries = null; // 1 = Up
                IDataSeries downSeries = null; // 2 = Down
                if (temperatureFluid.NameExtension == ESeriesNameExtension.TempPressureSupply)
                    upSeries = temperatureFluid;
                else if(temperatureFluid.NameExtension == ESeriesNameExtension.TempPressureReturn)
                    downSeries = temperatureFluid;
                // Checked after the fluid series, so if both carry the same extension the
                // reference wins that role and the pair is skipped.
                if (temperatureReference.NameExtension == ESeriesNameExtension.TempPressureSupply)
                    upSeries = temperatureReference;
                else if (temperatureReference.NameExtension == ESeriesNameExtension.TempPressureReturn)
                    downSeries = temperatureReference; 
                if (upSeries != null && downSeries != null)
                {
                    var nextId = m_JointSeries.Count;
                    var upSeriesId = upSeries.Id;
                    var downSeriesId = downSeries.Id;
                    var temperatureDiffSeries = new TemperatureDiffDataSeries(this, nextId,
                        temperatureFluid.Channel, upSeriesId, downSeriesId);
                    m_JointSeries.Add(temperatureDiffSeries);
                    m_AdditionalSeries.Add(temperatureDiffSeries);
                }
            }
        }

        /// <summary>
        /// Only for the concrete LogicSetup type, with at least two active physical channels that
        /// are all compatible with the first one.
        /// </summary>
        private void AddPathDifferencesChannelsAndSeries()
        {
            var setup = LogicSetup as LogicSetup;
            if (setup == null)
                return;
            PhysicalChannelProxy[] activePhysicalChannels = setup.PhysicalChannels.Where(pc => pc.IsActive.Value).ToArray();
            if (activePhysicalChannels.Length <= 1)
                return;
            PhysicalChannelProxy physicalChannel1 = activePhysicalChannels.First();
            if (activePhysicalChannels.Select(
                    physicalChannel => Helpers.IsCompatibleMeasurementPoint(physicalChannel1, physicalChannel))
                    .Any(usingSamePipe => !usingSamePipe))
                return;

            foreach (string curChannelName in Channels.PathDiffChannels)
            {
                PathDiffChannel curChannelInfo = null;
                List<string> srcChannelNames;
                // For each known path-difference channel and each definition, one series per
                // source channel with the definition's column is gathered; at least two are needed
                // before a difference series is made.
                if (!Channels.PathDiffSourceChannels.ContainsKey(curChannelName)) continue;
                {
                    srcChannelNames = Channels.PathDiffSourceChannels[curChannelName];
                    foreach (SPathDifferenceDefinition curSeriesDef in PathDifferences.AvailablePathDifferences)
                    {
                        var sourceSeriesBag = new List<ILogicDataSeries>();
                        foreach (ILogicDataSeries series in m_JointSeries)
                        {
                            if (series.LoggerColId != curSeriesDef.SourceLoggerCol) continue;
                            if (!srcChannelNames.Contains(series.Channel.ChannelID)) continue;
                            if (!sourceSeriesBag.Any(s => s.Channel.ChannelID == series.Channel.ChannelID))
                                sourceSeriesBag.Add(series);
                        }
                        if (sourceSeriesBag.Count < 2)
                            continue;
                        // The channel is created lazily on the first definition that qualifies, so
                        // a channel without any series is never listed. Its id follows the active
                        // channels: with 3 active channels and none yet made it gets 3, the next
                        // gets 4.
                        if (curChannelInfo == null)
                        {
                            curChannelInfo = new PathDiffChannel(LogicSetup.AllActiveChannelsNames.Count() +
                                                                 m_PathDifferenceChannels.Count,
                                curChannelName);
                            m_PathDifferenceChannels.Add(curChannelInfo);
                        }
                        var id = m_JointSeries.Count;
                        var sourceSeriesIds = new List<int>();
                        foreach (ILogicDataSeries sourceSeries in sourceSeriesBag)
                            sourceSeriesIds.Add(sourceSeries.Id);
                        var pathDiffSeries = new PathDiffDataSeries(this, id, curChannelInfo,
                            curSeriesDef, sourceSeriesIds);
                        m_JointSeries.Add(pathDiffSeries);
                        m_AdditionalSeries.Add(pathDiffSeries);
                    }
                }
            }
        }

        /// <summary>
        /// ToArray runs the derived calculations before the lock is taken, so only the append is
        /// done under it. Each joint point gets one slot per derived series.
        /// </summary>
        private IEnumerable<IDataPoint> AddNewDataInternal(IEnumerable<IDataPoint> points)
        {
            JointDataPoint[] jdps =
                points.Select(p =>
                {
                    var jdp = new JointDataPoint(p, m_AdditionalSeries.Count);
                    foreach (DerivedDataSeriesBase calculator in m_AdditionalSeries)
                        calculator.Calculate(jdp);
                    return jdp;
                }).ToArray();
            
            lock (m_JointPoints)
            {
                m_JointPoints.AddRange(jdps);
            }
            return jdps;
        }

        /// <summary>
        /// Listeners on the internal event are notified before public ones, and both receive the
        /// same wrapped points.
        /// </summary>
        private void DataSetPointsAdded(object sender, DataPointsEventArgs args)
        {
            var jdps = AddNewDataInternal(args.DataPoints).ToArray();
            if (PointsAddedInternal != null)
                PointsAddedInternal(
                    this,
                    new DataPointsEventArgs(jdps));
            if (PointsAdded != null)
                PointsAdded(
                    this,
                    new DataPointsEventArgs(jdps));
        }

        /// <summary>
        /// Drops all joint points and passes the invalidation on to this data set's listeners.
        /// </summary>
        private void DataSetAllDataInvalid(object sender, EventArgs args)
        {
            m_JointPoints.Clear();
            SignalAllDataInvalid();
        }

        /// <summary>
        /// The setup is reread from the source and the series rebuilt; points are cleared and not
        /// reloaded here. The cast needs LogicSetup to be the concrete type.
        /// </summary>
        private void DataSetChannelsOrSeriesChanged(object sender, EventArgs args)
        {
            m_JointPoints.Clear();
            var ld = (LogicSetup) LogicSetup;
            ld.ReadFromDataSource();
            AddAllSeries();
            if (ChannelsOrSeriesChanged != null)
                ChannelsOrSeriesChanged(this, EventArgs.Empty);
        }

        private void SignalAllDataInvalid()
        {
            if (AllDataInvalid != null)
                AllDataInvalid(this, EventArgs.Empty);
        }

        /// <summary>
        /// The difference is truncated to whole milliseconds, so times less than 1 ms apart count
        /// as neither greater nor less.
        /// </summary>
        private static bool GreaterThan(DateTime dateTime1, DateTime dateTime2)
        {
            return (long) (dateTime1 - dateTime2).TotalMilliseconds > 0;
        }

        private static bool LessThan(DateTime dateTime1, DateTime dateTime2)
        {
            return (long)(dateTime1-dateTime2).TotalMilliseconds < 0;
        }

        /// <summary>
        /// Returns the first and last indices of points inside the selected range, or -1 where a
        /// bound is not found. Example: times 0, 10, 20, 30 ms with range 15–25: start search
        /// middle 2 has 10 before and 20 after 15, giving 2; end search middle 1 moves i to 2, then
        /// middle 2 has 20 before and 30 after 25, giving 2.
        /// </summary>
        private Tuple<int, int> BinarySearchSelectedRangeIndices()
        {
            // see http://en.wikipedia.org/wiki/Binary_search_algorithm

            // Invariants in while loop: 
            //    t = target value 
            //    A = array 
            //    i = smallest possible match 
            //    k = largest possible match 

            List<IDataPoint> list = m_JointPoints;
            int count = list.Count;
            DateTime dtStart = SelectedRange.StartTime;
            DateTime dtEnd = SelectedRange.EndTime;
            int startIndex = -1;
            int endIndex = -1;

            int i = 0; // lowest
            int k = count - 1; // higher

            // When the first point already lies after the start time, the range starts at index 0
            // and no search is needed.
            if (GreaterThan(list[i].DateTime, dtStart))
            {
                startIndex = i;
            }
            else
            {
                // While there are elements to consider (i <= k) 
                while (i <= k)
                {
                    // Next element to consider is in the middle of 
                    // the lower and high limits; 0.5 is added to 
                    // round up 
                    var middle = (int)((i + k) / 2.0 + 0.5);
                    // Middle is rounded up (i 0, k 3 gives 2), so middle is 0 only when the whole
                    // search has narrowed to the first point.
                    if (middle == 0 ||
                        (LessThan(list[middle - 1].DateTime, dtStart) &&
                         GreaterThan(list[middle].DateTime, dtStart)))
                    {
                        startIndex = middle;
                        break;
                    }
                    if (GreaterThan(dtStart, list[middle].DateTime))
                    {
                        i = middle + 1;
                    }
                    else if (LessThan(dtStart, list[middle].DateTime))
                    {
                        k = middle - 1;

                    }
                    else
                    {
                        // Otherwise the value must be in the middle 
                        // element. Return the index of the middle element. 
                        startIndex = middle;
                        break;
                    }
                }
            }

            i = 0; // lowest
            k = count - 1; // higher

            // If the last point lies before the end time, or there is only one point, the range
            // ends at the last index.
            if (LessThan(list[k].DateTime, dtEnd) || i == k)
            {
                endIndex = k;
            }
            else
            {
                while (i <= k)
                {
                    var middle = (i + k)/2; // don't add 0.5, because round-down is wished
                    // Rounded down so middle + 1 is the upper neighbour; a match is the point
                    // before the end time whose successor lies after it.
                    if (GreaterThan(dtEnd, list[middle].DateTime) &&
                        LessThan(dtEnd,list[middle + 1].DateTime) )
                    {
                        endIndex = middle;
                        break;
                    }
                    if (GreaterThan(dtEnd, list[middle].DateTime))
                    {
                        i = middle + 1;
                    }
                    else if (LessThan(dtEnd, list[middle].DateTime))
                    {
                        k = middle - 1;

                    }
                    else
                    {
                        // Otherwise the value must be in the middle 
                        // element. Return the index of the middle element. 
                        endIndex = middle;
                        break;
                    }
                }
            }
            return new Tuple<int, int>(startIndex, endIndex);
        }
    }
}
