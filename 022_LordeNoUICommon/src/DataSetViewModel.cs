/*
 * Wraps one logic data set for the UI: it builds channel and measurement-series view models from
 * the data set's setup, and derives from its points the gaps without data, the fast-food spans and
 * the totalizer-reset times. The constructor runs Initialize, creates Infos, scans the points
 * already present, and only then subscribes to the data set's events. Each event handler passes
 * its work to the base class Invoke with a dispatcher priority. New points flow through
 * AddNewDataPoints into every series and the three derived collections. A structural change reruns
 * Initialize, and Dispose unsubscribes and drops the data set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.UI;
using SciChart.Data.Model;
using LordeNo.Definitions;

namespace LordeNo.UI.Common
{
    public class DataSetViewModel : ViewModelBase, IDisposable
    {
        #region Private Data Members

        private readonly DeviceDataViewModel m_DeviceDataViewModel;
        private readonly DeviceControlViewModel m_DeviceControlViewModel;
        private readonly ObservableCollection<SeriesOfMeasurementViewModel> m_MeasurementSeries = new ObservableCollection<SeriesOfMeasurementViewModel>();
        private readonly ObservableCollection<ChannelViewModel> m_Channels = new ObservableCollection<ChannelViewModel>();
        private bool m_IsChanged;
        private bool m_IsRestored;
        /// <summary>
        /// Default collection views over the private collections, created once in the constructor;
        /// Initialize clears and refills the same collections, so these views stay valid.
        /// </summary>
        public readonly ICollectionView MeasurementSeriesView;
        public readonly ICollectionView ChannelsView;
        private ReadOnlyCollection<ELoggerCol> m_MeasurementPropertiesInDataSet;

        #endregion


        #region Construction

        public DataSetViewModel(DeviceDataViewModel deviceDataViewModel, DeviceControlViewModel deviceControl, ILogicDataSet dataSet, int index)
            : base("")
        {
            m_DeviceDataViewModel = deviceDataViewModel;
            m_DeviceControlViewModel = deviceControl;
            DataSet = dataSet;
            // An index of 0 or below marks the setup data set; for example, index 0 gives true and
            // index 2 gives false.
            IsSetup = index < 1;
            MeasurementSeriesView = CollectionViewSource.GetDefaultView(m_MeasurementSeries);
            ChannelsView = CollectionViewSource.GetDefaultView(m_Channels);
            DataSetTimeSpansWithoutData = new ObservableCollection<DataSetGapSpan>();
            // This list must exist before Initialize, because every SeriesOfMeasurementViewModel
            // receives a reference to it and later sees the spans that AddTimeSpansWithFastFood
            // adds.
            DataSetTimeSpansWithFastFood = new List<DataSetTimeSpanWithFastFood>();
            DataSetDateTimesOfTotalizerReset = new ObservableCollection<DateTimeOfInterest>();
            Initialize();

            // Infos is created after Initialize, so the channel and series collections are already
            // filled when it receives this view model.
            Infos = new DataSetInfosViewModel(this, index);

            // The points already in the data set are scanned before the events are subscribed;
            // only points reported later through PointsAdded go through AddNewDataPoints.
            AddTimeSpansWithoutData(DataSet.Points);
            AddTimeSpansWithFastFood(DataSet.Points);
            AddTimesWithTotalizerReset(DataSet.Points);
            DataSet.PointsAdded += OnPointsAdded;
            DataSet.AllDataInvalid += OnAllDataInvalid;
            DataSet.SignalSnapsChanged += OnSignalSnapsChanged;
            DataSet.ChannelsOrSeriesChanged += OnChannelsOrSeriesChanged;
            DataSet.Selection.IsLiveChanged += OnLiveChanged;

        }

        #endregion


        #region Public Properties

        public DataSetInfosViewModel Infos { get; private set; }
        public ILogicDataSet DataSet { get; private set; }

        public ObservableCollection<DataSetGapSpan> DataSetTimeSpansWithoutData { get; private set; }
        List<DataSetTimeSpanWithFastFood> DataSetTimeSpansWithFastFood { get; set; }
        public ObservableCollection<DateTimeOfInterest> DataSetDateTimesOfTotalizerReset { get; private set; }
        /// <summary>
        /// The storage rate is turned into a TimeSpan by GetPointDistanceTimeSpan; for example, a
        /// rate of 600 in the default unit gives 10 minutes.
        /// </summary>
        public TimeSpan PointDistance { get { return GetPointDistanceTimeSpan(DataSet.LogicSetup.GlobalSettings.LoggerSettings.Logger.RateAndActivation.StorageRate); } }

        public TimeSpan PointDistanceWithFastFood
        {
            get
            {
                // This falls back to the normal point distance when the data set, its infos or
                // fast-food points are missing, so the fast-food rate is used only when such
                // points exist.
                if (DataSet == null || DataSet.Infos == null || !DataSet.Infos.HasFastFoodPoints) { return PointDistance; }
                return GetPointDistanceTimeSpan(DataSet.LogicSetup.GlobalSettings.LoggerSettings.Logger.RateAndActivation.FastFoodStorageRate);
            }
        }

        public bool IsChanged
        {
            get { return m_IsChanged; }
            // A real change first clears IsRestored and refreshes the channel info properties, and
            // only then stores and announces the new flag.
            set
            {
                if (value == m_IsChanged) { return; }
                IsRestored = false;
                UpdateChannelInfoProperties();
                m_IsChanged = value;
                OnPropertyChanged(() => IsChanged);
            }
        }

        public bool IsRestored
        {
            get { return m_IsRestored; }
            set
            {
                if (value == m_IsRestored) { return; }
                m_IsRestored = value;
                OnPropertyChanged(() => IsRestored);
            }
        }

        public DateRange FullXRange { get { return new DateRange(Infos.StartDate, Infos.EndDate); } }


        #region Collection of SeriesOfMeasurement

        public ObservableCollection<SeriesOfMeasurementViewModel> MeasurementSeries
        {
            get { return m_MeasurementSeries; }
        }

        #endregion


        #region Collection of Channels

        public ObservableCollection<ChannelViewModel> Channels
        {
            get { return m_Channels; }
        }

        #endregion


        #region Collection of MeasurementPropertiesInDataSet

        public ReadOnlyCollection<ELoggerCol> MeasurementPropertiesInDataSet
        {
            get { return m_MeasurementPropertiesInDataSet; }
            private set
            {
                if (value == m_MeasurementPropertiesInDataSet) { return; }
                m_MeasurementPropertiesInDataSet = value;
                OnPropertyChanged(() => MeasurementPropertiesInDataSet);
            }
        }

        public IEnumerable<ELoggerCol> PropertiesForDiagnosticCompare
        {
            // Narrows the logged properties to those that ColConversions.ValidForDiagnostics
            // accepts. It is evaluated lazily on each enumeration.
            get { return MeasurementPropertiesInDataSet.Where(ColConversions.ValidForDiagnostics); }
        }

        #endregion


        #region Collection of SignalSnaps

        public IEnumerable<SignalSnapViewModel> SignalSnaps
        {
            // Filters the device-wide snap view models down to those whose model belongs to this
            // data set, keeping the device-wide order.
            get { return m_DeviceDataViewModel.SignalSnaps.Where(s => DataSet.SignalSnaps.Contains(s.SignalSnapModel)); }
        }

        #endregion
        
        /// <summary>
        /// Any nonzero live state counts as live.
        /// </summary>
        public bool IsLive { get { return DataSet.Selection.LiveState != 0; } }


        public bool IsSetup { get; private set; }

        #endregion


        #region Overrides

        /// <summary>
        /// Disposes and clears the channels, replaces the derived time collections with empty ones,
        /// and unsubscribes the five handlers the constructor attached before the data set
        /// reference is dropped.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var channelViewModel in Channels) { channelViewModel.Dispose(); }
                Channels.Clear();
                MeasurementSeries.Clear();
                DataSetTimeSpansWithoutData = new ObservableCollection<DataSetGapSpan>();
                DataSetTimeSpansWithFastFood = new List<DataSetTimeSpanWithFastFood>();
                DataSetDateTimesOfTotalizerReset = new ObservableCollection<DateTimeOfInterest>();
                if (DataSet != null)
                {
                    DataSet.PointsAdded -= OnPointsAdded;
                    DataSet.AllDataInvalid -= OnAllDataInvalid;
                    DataSet.SignalSnapsChanged -= OnSignalSnapsChanged;
                    DataSet.ChannelsOrSeriesChanged -= OnChannelsOrSeriesChanged;
                    DataSet.Selection.IsLiveChanged -= OnLiveChanged;
                }
                DataSet = null;
            }
        }

        #endregion


        #region Implementation of IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Units are reapplied to every series before the channel info properties are rebuilt, so
        /// the channels read the new units.
        /// </summary>
        public void ConfigurationOrLanguageChanged()
        {
            foreach (var series in MeasurementSeries) { series.SetUnitFromConfiguration(); }

            UpdateChannelInfoProperties();
        }


        #region Initialization

        public void Initialize()
        {
            var setup = DataSet.LogicSetup;
            // The channel ids are the union of the active channels and the channels used by shown
            // series, without duplicates; for example, active {A, B} plus series channels {B, C}
            // gives A, B, C.
            var activeChannelIds = setup.AllActiveChannelsNames.ToList();
            var channelIdsOnSeries = DataSet.SeriesToShow.Select(s => s.Channel.ChannelID).Distinct().ToList();
            var allChannelIds = activeChannelIds.Concat(channelIdsOnSeries).Distinct().ToList();


            //1. Create Channels for this data set
            Channels.Clear();
            MeasurementSeries.Clear();
            foreach (var channelId in allChannelIds)
            {
                // Path-difference channel ids are skipped here and added in the next loop with
                // their own constructor, so each of them appears once.
                if (DataSet.PathDifferenceChannels.Any(c => c.ChannelID == channelId)) { continue; }//channelId of a path difference channel
                var isPhysical = setup.PhysicalChannelsNames.Contains(channelId);
                var type = isPhysical ? EChannelType.Physical : EChannelType.Calculation;
                // A channel is physical when the setup lists it among the physical channel names;
                // otherwise it is treated as a calculation channel.
                var channelViewModel = new ChannelViewModel(this, channelId, type);
                Channels.Add(channelViewModel);
            }

            foreach (var channel in DataSet.PathDifferenceChannels)
            {
                // Path-difference channels get the PathDiff type and are created without a
                // reference to this view model.
                var channelViewModel = new ChannelViewModel(channel.ChannelID, EChannelType.PathDiff);
                Channels.Add(channelViewModel);
            }

            //2. Create SeriesOfMeasurement for ELoggerCols
            var colList = new List<ELoggerCol>();
            foreach (var series in DataSet.SeriesToShow)
            {
                // Series whose channel has no view model are skipped, so they get neither a
                // property entry nor a series view model.
                var channel = m_Channels.FirstOrDefault(oneElem => oneElem.ChannelId == series.Channel.ChannelID);
                if (channel == null) { continue; }

                // The property list keeps each logger column once, in the order of its first shown
                // series.
                if (!colList.Contains(series.LoggerColId)) { colList.Add(series.LoggerColId); }
                var property = new MeasurementPropertyViewModel(series.LoggerColId);
                channel.AddMeasurementProperty(property);
                var seriesModel = new SeriesOfMeasurementViewModel(this, series, series.Id, channel, DataSetTimeSpansWithFastFood);
                MeasurementSeries.Add(seriesModel);
            }
            // The new collection instance always differs from the old one, so this assignment
            // raises a property change on every Initialize.
            MeasurementPropertiesInDataSet = new ReadOnlyCollection<ELoggerCol>(colList);

            //3. determine, whether the channel is being logged
            //   but we first need to know which properties are logged
            foreach (var channelViewModel in m_Channels)
            {
                // This runs after all series exist, because choosing the primary series and the
                // logged state depends on the complete series list.
                channelViewModel.SetPrimarySeries(MeasurementSeries);
                channelViewModel.UpdateIsLoggedProperty();
            }
        }

        #endregion


        #region Helper Methods

        public List<SeriesOfMeasurementViewModel> FindSeries(ELoggerCol property)
        {
            // For each channel in channel order, the first series of that channel with the given
            // property is taken, and channels without one are dropped, so the result has at most
            // one series per channel.
            return (from item in m_Channels select MeasurementSeries.FirstOrDefault(oneElem => oneElem.Channel == item && oneElem.Property.MeasurementProperty == property) into seriesModel where seriesModel != null select seriesModel).ToList();
        }

        #endregion


        #region Export

        public void WriteStatistics(string fileName, IEnumerable<ILogicDataSeries> usedSeries)
        {
            // The message box is shown only when writing fails; a successful export returns
            // silently.
            var success = DataSet.Statistics.WriteToFile(fileName, usedSeries);
            if (success) { return; }
            var message = LordeNo.Localization.UI.UI.CommonCSVExportFailed;
            MessageBoxHelper.ShowMessageBox(message, LordeNo.Localization.UI.UI.CommonLordeNo, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxStyle.OKYesNoCancelMessageBoxStyle, MessageBoxResult.None);
        }

        public void CopyStatisticsToClipboard(IEnumerable<ILogicDataSeries> usedSeries)
        {
            var success = DataSet.Statistics.CopyToClipboard(usedSeries);
            if (success) { return; }
            var message = LordeNo.Localization.UI.UI.CommonClipboardExportFailed;
            MessageBoxHelper.ShowMessageBox(message, LordeNo.Localization.UI.UI.CommonLordeNo, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxStyle.OKYesNoCancelMessageBoxStyle, MessageBoxResult.None);
        }

        #endregion

        public void UndoCompareUnitChanges()
        {
            foreach (var series in MeasurementSeries)
            {
                // Passing null to SetUnitForCompare resets each series' compare unit.
                series.SetUnitForCompare(null);
            }
        }

        #endregion


        #region EventHandlers

        private void OnChannelsOrSeriesChanged(object sender, EventArgs args)
        {
            // A structural change rebuilds all channels and series, then tells the device view
            // model; it uses the Send priority, the highest in the WPF dispatcher.
            Invoke(() =>
            {
                Initialize();
                m_DeviceDataViewModel.DataSetChannelsChanged();
            }, DispatcherPriority.Send, null);
        }

        private void OnAllDataInvalid(object sender, EventArgs args)
        {
            Invoke(InvalidateAllDataPoints, DispatcherPriority.Send, null);
        }

        private void OnPointsAdded(object sender, DataPointsEventArgs args)
        {
            // New points are handled at Normal priority, below the Send priority used for
            // invalidation and structure changes.
            Invoke(() =>
            {
                AddNewDataPoints(args.DataPoints);
            }, DispatcherPriority.Normal, null);
        }

        private void OnLiveChanged(object sender, LogicDataSetLiveStateEventArgs args)
        {
            Invoke(() => OnPropertyChanged(() => IsLive), DispatcherPriority.Send, null);
        }

        private void OnSignalSnapsChanged(object sender, EventArgs args)
        {
            Invoke(() => m_DeviceDataViewModel.UpdateSnapsActivity(), DispatcherPriority.Normal, null);
        }

        
        #endregion


        #region Points

        /// <summary>
        /// Empties every series and the three derived collections, then reprocesses all points of
        /// the data set as if they were new.
        /// </summary>
        private void InvalidateAllDataPoints()
        {
            foreach (var series in m_MeasurementSeries)
            {
                series.ClearAllPoints();
            }
            // The gap collection is emptied one item at a time from the front.
            while (DataSetTimeSpansWithoutData.Any())
            {
                DataSetTimeSpansWithoutData.RemoveAt(0);
            }
            DataSetTimeSpansWithFastFood.Clear();
            DataSetDateTimesOfTotalizerReset.Clear();
            // Because the whole point list is passed, the point counts are equal in the helpers,
            // so no earlier point is taken as a predecessor.
            AddNewDataPoints(DataSet.Points);
        }


        private void AddNewDataPoints(IEnumerable<IDataPoint> points)
        {
            foreach (var series in m_MeasurementSeries) { series.AddDataPoints(points); }
            AddTimeSpansWithoutData(points);
            AddTimeSpansWithFastFood(points);
            AddTimesWithTotalizerReset(points);
            // Infos and the full x range are refreshed only while no simulation is running or
            // paused.
            if (!m_DeviceControlViewModel.IsSimulationRunningOrPaused)
            {
                Infos.Update();
                OnPropertyChanged(() => FullXRange);
            }

            //If we do not find any data for any channel: Set UI switch for log results instead of channel
            foreach (var channel in m_Channels)
            {
                // Only channels not yet logged or set up are checked again, so a channel whose
                // first data arrives in this batch switches its logged state here.
                if (channel.ChannelData.IsLoggedOrSetup) { continue; }
                channel.UpdateIsLoggedProperty();
                Infos.UpdateChannel(channel);
            }
        }

        private void AddTimesWithTotalizerReset(IEnumerable<IDataPoint> newPoints)
        {
            using (new PerformanceLogger("AddTimesWithTotalizerReset"))
            {
                // The points are copied into a list so the decrease check can prepend the
                // predecessor without changing the caller's sequence.
                var newPoints2 = newPoints.ToList();
                if (!newPoints2.Any()) { return; }
                // This assumes the new points are the tail of DataSet.Points. For example, with 10
                // points in the data set and 3 new ones, the point at index 6 is prepended, so a
                // drop between the old last value and the first new value is found.
                if (DataSet.Points.Count() > newPoints2.Count) { newPoints2.Insert(0, DataSet.Points.ElementAt(DataSet.Points.Count() - newPoints2.Count - 1)); } //Add the last element of the dataset because this may still be affected by a decrease of the total value
                // The channel ids of all total series that decrease at the same time are collected
                // under one time key.
                var times = new Dictionary<DateTime, string>();
                foreach (var series in DataSet.Series.Where(isTotalSeries))
                {
                    var timesFromSeries = GetTimesOfValueDecrease(newPoints2, series);
                    foreach (var timeFromSeries in timesFromSeries)
                    {
                        if (times.ContainsKey(timeFromSeries))
                        {
                            times[timeFromSeries] += series.Channel.ChannelID;
                        }
                        else
                        {
                            times.Add(timeFromSeries, series.Channel.ChannelID);
                        }
                    }
                }

                foreach (var time in times)
                {
                    // Repeated characters are removed from the joined ids; for example, ids "A"
                    // and "B" give "AB", and "A" twice gives "A".
                    DataSetDateTimesOfTotalizerReset.Add(new DateTimeOfInterest(time.Key, new string(time.Value.Distinct().ToArray())));
                }
            }
        }

        /// <summary>
        /// Only points whose state for the series is Valid are compared, each against the previous
        /// valid value. The first is compared with 0, so for the values 5, 8, 3, 4 only the time of
        /// 3 is returned.
        /// </summary>
        static IEnumerable<DateTime> GetTimesOfValueDecrease(IEnumerable<IDataPoint> newPoints, ILogicDataSeries series)
        {
            var times = new List<DateTime>();
            newPoints.Where(p => p.States[series.Id] == ELogValueState.Valid)
                     .Aggregate(0d, (seed, point) =>
                     {
                         var value = point.Values[series.Id];
                         if (value < seed)
                         {
                             times.Add(point.DateTime);
                         }
                         return value;
                     });
            return times;
        }

        private bool isTotalSeries(ILogicDataSeries series)
        {
            // A series counts as a total series when its unit is a GPPTotalUnit.
            return series.Unit is GPPTotalUnit;
        }

        private void AddTimeSpansWithoutData(IEnumerable<IDataPoint> newPoints)
        {
            if (!newPoints.Any()) { return; }

            IDataPoint previousPoint = null;
            // For example, with 10 points in the data set and 3 new ones, the point at index 6
            // becomes the predecessor of the first new point.
            if (DataSet.Points.Count() > newPoints.Count()) //We need to know, if the first new point immediately follows the previous point, only that way we find out how long the time gap is
                previousPoint = DataSet.Points.ElementAt(DataSet.Points.Count() - newPoints.Count() - 1);

            using (new PerformanceLogger("AddTimeSpansWithoutData"))
            {
                foreach (var newPoint in newPoints)
                {
                    // A non-trigger point, or a trigger with no known predecessor, only becomes
                    // the new predecessor and opens no gap.
                    if (!newPoint.IsTrigger || previousPoint == null) //Not a trigger -> Valid value
                    {
                        previousPoint = newPoint;
                        continue;
                    }
                    // The gap spans from the predecessor to the trigger point. It is typed as a
                    // restart without reset when the data set has been monitored, and as no data
                    // otherwise.
                    var typeOfGapSpan = DataSet.Infos.HasBeenMonitored ? DataSetGapType.RestartWithoutReset : DataSetGapType.NoData;
                    DataSetTimeSpansWithoutData.Add(new DataSetGapSpan(previousPoint.DateTime, newPoint.DateTime, typeOfGapSpan));
                    previousPoint = newPoint;
                }
            }
        }

        void AddTimeSpansWithFastFood(IEnumerable<IDataPoint> newPoints)
        {
            if (DataSet.Infos == null) { return; }
            if (!DataSet.Infos.HasFastFoodPoints) { return; }
            if (!newPoints.Any()) { return; }
            DataSetTimeSpanWithFastFood currentTimeSpan = null;
            // A span still open from the previous batch is continued, so a fast-food run that
            // crosses batches stays one span.
            if (DataSetTimeSpansWithFastFood.Count > 0 && DataSetTimeSpansWithFastFood.Last().IsOpen) { currentTimeSpan = DataSetTimeSpansWithFastFood.Last(); }
            using (new PerformanceLogger("AddTimeSpansWithFastFood"))
            {
                foreach (var newPoint in newPoints)
                {
                    // A span starts at the first fast-food point and is tied to that point's
                    // fast-food channel; further fast-food points only extend it.
                    if (newPoint.FastFoodChannel != null)
                    {
                        if (currentTimeSpan == null)
                        {
                            currentTimeSpan = new DataSetTimeSpanWithFastFood(newPoint.DateTime, newPoint.FastFoodChannel.ChannelID);
                            DataSetTimeSpansWithFastFood.Add(currentTimeSpan);
                        }
                    }
                    else
                    {
                        if (currentTimeSpan != null)
                        {
                            // The first point without a fast-food channel closes the span at its
                            // own time.
                            currentTimeSpan.Close(newPoint.DateTime);
                            currentTimeSpan = null;
                        }
                    }
                }
            }
            if (currentTimeSpan != null) { currentTimeSpan.SetEnd(newPoints.Last().DateTime); } //We end this span because new data is available and if the next value is not flagged as FF we would not know, when this span ended
        }

        #endregion

        #region Misc

        /// <summary>
        /// The storage rate's value in its default unit is read as seconds. Zero becomes 1 second,
        /// and any magnitude above the TimeSpan range is set to the largest value in range minus
        /// one second, which is positive.
        /// </summary>
        private static TimeSpan GetPointDistanceTimeSpan(ITransmitterValue storageRate)
        {
            var period = storageRate.ValueInDefaultUnit;
            if (Math.Abs(period) < Double.Epsilon) { period = 1; }
            var absValue = Math.Abs(period);
            // ReSharper disable once PossibleLossOfFraction
            if (absValue > TimeSpan.MaxValue.TotalSeconds) { period = TimeSpan.MaxValue.TotalSeconds - 1; }
            return TimeSpan.FromSeconds(period);
        }

        private void UpdateChannelInfoProperties()
        {
            foreach (var channel in m_Channels)
            {
                channel.SetChannelInfoProperties();
                // Each channel's info properties are refreshed before Infos updates its entry for
                // that channel.
                Infos.UpdateChannel(channel);
            }
        }

        #endregion
    }
}
