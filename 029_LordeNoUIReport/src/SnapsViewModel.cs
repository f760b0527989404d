/*
 * Keeps the list of snap slots that decide which signal snapshots appear in the report, and
 * renders the chosen snapshots into two lists supplied by the caller. One list holds every
 * included snap at the diagnostics size; the other optionally holds the first snap at the
 * summary-page size. In auto mode, SelectAutoSnaps picks one snap per active physical channel and
 * rewrites the slots. Editing any slot turns auto mode off and forces a rebuild. After a change
 * made by the user, SnapsChanged is raised with EReportUpdateCharts.None.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using static LordeNo.Definitions.Channels;
using LordeNo.Localization;
using LordeNo.UI.Common;
using SciChart.Data.Model;

namespace LordeNo.UI.Report
{
    public class SnapsViewModel : SelectionViewModelBase
    {
        private ObservableCollection<SnapData> m_SnapCollection;
        private bool m_AutoSelectSnaps;

        /// <summary>
        /// These lists are shared with the caller and are cleared and refilled in place, never
        /// replaced.
        /// </summary>
        private readonly IList<ReportDiagram> m_SignalSnaps;
        private readonly IList<ReportDiagram> m_SummarySignalSnaps;

        public event EventHandler<RequireUpdateEventArgs> SnapsChanged;

        public SnapsViewModel(IList<ReportDiagram> signalSnaps, IList<ReportDiagram> summarySignalSnaps) : base("")
        {
            m_SignalSnaps = signalSnaps;
            m_SummarySignalSnaps = summarySignalSnaps;
            SnapCollection = new ObservableCollection<SnapData>();
        }

        public ObservableCollection<SnapData> SnapCollection
        {
            get { return m_SnapCollection; }
            // Moves the CollectionChanged subscription from the old collection to the new one.
            // Setting null leaves nothing subscribed and raises no PropertyChanged.
            set
            {
                if (value == m_SnapCollection)
                {
                    return;
                }
                if (m_SnapCollection != null)
                {
                    m_SnapCollection.CollectionChanged -= SnapCollection_CollectionChanged;
                }
                m_SnapCollection = value;
                if (m_SnapCollection == null)
                {
                    return;
                }
                // Only items added after this point get a slot handler. Every collection this
                // class assigns starts out empty.
                m_SnapCollection.CollectionChanged += SnapCollection_CollectionChanged;
                OnPropertyChanged(() => SnapCollection);
            }
        }

        /// <summary>
        /// Turning auto mode on reselects the snaps, rebuilds if the slots changed, and raises
        /// SnapsChanged. Turning it off only notifies.
        /// </summary>
        public bool AutoSelectSnaps
        {
            get { return m_AutoSelectSnaps; }
            set
            {
                if (m_AutoSelectSnaps == value)
                {
                    return;
                }
                m_AutoSelectSnaps = value;
                OnPropertyChanged(() => AutoSelectSnaps);
                if (m_AutoSelectSnaps)
                {
                    Update(false);
                    Changed();
                }
            }
        }

        /// <summary>
        /// Stored in the shared config. Every set rebuilds and raises SnapsChanged, even when the
        /// value is unchanged.
        /// </summary>
        public bool ShowFirstSnapOnSummaryPage
        {
            get { return CurrentConfig.ReportView.ShowFirstSnapOnSummaryPage; }
            set
            {
                CurrentConfig.ReportView.ShowFirstSnapOnSummaryPage = value;
                OnPropertyChanged(() => ShowFirstSnapOnSummaryPage);
                Update();
                Changed();
            }
        }

        /// <summary>
        /// Also empties the caller's diagram lists, so no chart from an old slot list survives.
        /// </summary>
        public void Reset()
        {
            SnapCollection = new ObservableCollection<SnapData>();
            m_SignalSnaps.Clear();
            m_SummarySignalSnaps.Clear();
        }

        public void Initialize()
        {
            Reset();
            ResetAutoSelect();
        }

        /// <summary>
        /// The ShowFirstSnapOnSummaryPage setter rebuilds and raises SnapsChanged before Initialize
        /// empties everything. Update(false) then runs an auto selection, because Initialize turned
        /// auto mode on.
        /// </summary>
        public void Clear()
        {
            ShowFirstSnapOnSummaryPage = true;
            Initialize();
            Update(false);
        }

        /// <summary>
        /// Writes the field directly, bypassing the setter, so no selection, rebuild or event
        /// happens.
        /// </summary>
        public void ResetAutoSelect()
        {
            m_AutoSelectSnaps = true;
            OnPropertyChanged(() => AutoSelectSnaps);
        }

        /// <summary>
        /// In manual mode this rebuilds only when forced. In auto mode it rebuilds only when the
        /// selection actually changed a slot, and then ignores forceUpdate.
        /// </summary>
        public void Update(bool forceUpdate)
        {
            if (!AutoSelectSnaps)
            {
                if (forceUpdate)
                {
                    Update();
                }
                return;
            }
            var isSnapCollectionChanged = SelectAutoSnaps();
            if (!isSnapCollectionChanged)
            {
                return;
            }
            if (isSnapCollectionChanged)
            {
                Update();
            }
        }

        /// <summary>
        /// Keeps exactly the items currently in the collection subscribed, so an edit to any of
        /// them reaches SnapData_PropertyChanged.
        /// </summary>
        private void SnapCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (SnapData data in e.NewItems)
                {
                    data.PropertyChanged += SnapData_PropertyChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (SnapData data in e.OldItems)
                {
                    data.PropertyChanged -= SnapData_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Any slot edit counts as a manual choice. The automatic selection replaces slots with
        /// Insert and RemoveAt instead of setting their properties, so it never lands here.
        /// </summary>
        private void SnapData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AutoSelectSnaps = false;

            Update(true);
            Changed();
        }

        /// <summary>
        /// Returns true when any slot was added or replaced. Without an active data set it changes
        /// nothing and returns false.
        /// </summary>
        private bool SelectAutoSnaps()
        {
            if (!HasActiveDataSet)
            {
                return false;
            }
            var dataSet = ActiveDataSet.DataSet;

            int nextIndex = 0;
            var returnValue = false;
            // Each active physical channel that has a snap in the selected range fills the next
            // free slot, so included slots are packed at the front.
            foreach (string channelId in dataSet.LogicSetup.AllActivePhysicalChannelNames)
            {
                var snaps = ActiveDeviceData.SignalSnaps.Where(oneElem => oneElem.SignalSnapModel.Channel == channelId);
                // Starts at the largest span, so the first snap inside the range is always
                // accepted.
                var smallestTimeSpan = TimeSpan.MaxValue.Duration();
                SignalSnapViewModel selectedSnapModel = null;
                var startTime = ActiveDataSet.DataSet.SelectedRangeStartTime;
                var endTime = ActiveDataSet.DataSet.SelectedRangeEndTime;
                foreach (var oneSnap in snaps)
                {
                    // A snap counts only if its time lies within the selected range, ends
                    // included. Its score is the distance to the range end.
                    var timeSpan = (endTime - oneSnap.SignalSnapModel.Time).Duration();
                    var isBiggerThanStart = oneSnap.SignalSnapModel.Time >= startTime &&
                                            oneSnap.SignalSnapModel.Time <= endTime;
                    // Example: with a range of 10s to 20s and snaps at 12s, 19s and 25s, 25s is
                    // out of range, and 19s (1s from the end) beats 12s (8s from the end). On a
                    // tie, the strict comparison keeps the earlier snap.
                    if (isBiggerThanStart && timeSpan < smallestTimeSpan)
                    {
                        smallestTimeSpan = timeSpan;
                        selectedSnapModel = oneSnap;
                    }
                }

                if (selectedSnapModel != null)
                {
                    // The slot stores the snap's position in the device's full snap list, not in
                    // the per-channel subset.
                    var index = ActiveDeviceData.SignalSnaps.IndexOf(selectedSnapModel);
                    
                    // create or update AutoSnapData
                    if (SnapCollection.Count <= nextIndex)
                    {
						SnapCollection.Add(new SnapData(nextIndex + 1, true, index));
                        returnValue = true;
                    }
                    else if (!SnapCollection[nextIndex].Include || SnapCollection[nextIndex].Index != index)
                    {
                        // The slot is swapped for a new item rather than edited, so no
                        // PropertyChanged fires and auto mode stays on.
                        SnapCollection.Insert(nextIndex, new SnapData(nextIndex + 1, true, index));
                        SnapCollection.RemoveAt(nextIndex + 1);
                        returnValue = true;
                    }

                    nextIndex++;
                }
            }

            // The slots left over, up to the physical channel count, are reset to excluded with
            // Index 0. Example: with 4 physical channels and 2 chosen snaps, the slots with Id 3
            // and 4 become excluded. Slots beyond that count are left untouched.
            for (int i = nextIndex; i < PhysicalChannels.Count; i++)
            {
                // remove/reset AutoSnapData
                if (SnapCollection.Count <= i)
                {
                    returnValue = true;
                    SnapCollection.Add(new SnapData(i + 1, false, 0));
                }
                else if (SnapCollection[i].Include || SnapCollection[i].Index != 0)
                {
                    returnValue = true;
                    SnapCollection.Insert(i, new SnapData(i + 1, false, 0));
                    SnapCollection.RemoveAt(i + 1);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Rebuilds both diagram lists from the current slots. Without an active data set the lists
        /// are left as they were.
        /// </summary>
        private void Update()
        {
            if (!HasActiveDataSet)
            {
                return;
            }
            var dataSet = ActiveDataSet.DataSet;

            m_SignalSnaps.Clear();
            m_SummarySignalSnaps.Clear();
            foreach (var oneElem in SnapCollection)
            {
                // Excluded slots and slots with Index -1 produce no chart.
                if (oneElem.Include && oneElem.Index != -1)
                {
                    // An index past the end of the snap list ends the rebuild, so this slot and
                    // every later slot are left out.
                    if (oneElem.Index >= ActiveDeviceData.SignalSnaps.Count)
                    {
                        return;
                    }

                    var logicSetup = dataSet.LogicSetup;
                    // The width depends on the counts of active channels and path-difference
                    // channels, and the height is fixed.
                    var width = Excel.GetPixelWidthForDiagnosticsTabSignalChart(logicSetup.AllActiveChannelsNames.Count(),
                        dataSet.PathDifferenceChannels.Count());
					var height = Excel.PixelHeightForDiagnosticsTabSignalChart;
					var report = GetSnapChart(oneElem.Index, width, height);
                    m_SignalSnaps.Add(report);

                    // Only the first included snap goes to the summary page, and only while
                    // ShowFirstSnapOnSummaryPage is set.
                    if (m_SummarySignalSnaps.Count <= 0 && ShowFirstSnapOnSummaryPage)
                    {
                        // Counts the diagnostics columns that have a measurement series in the
                        // active data set. That count sets the height of the summary snap.
                        var availableColumns = Excel.DiagnosticsValues.Count(loggerCol => ActiveDataSet.MeasurementSeries.Any(oneElem2 => oneElem2.Property.MeasurementProperty==loggerCol));

                        var count = logicSetup.AllActiveChannelsNames.Count();
                        var snapchartWidth = Excel.GetPixelWidthForSummaryTabSnapChart(
                            count, logicSetup.AllActivePhysicalChannelNames.Count());
						var snapchartheight = Excel.GetPixelHeightForSummaryTabSnapChart(availableColumns);
						var summaryReport = GetSnapChart(oneElem.Index, snapchartWidth, snapchartheight);
                        m_SummarySignalSnaps.Add(summaryReport);
                    }
                }
            }
        }

        /// <summary>
        /// Renders the snap over the full x range of its UpSeries and titles it with the localized
        /// label followed by the snapshot info.
        /// </summary>
        private ReportDiagram GetSnapChart(int snapIndex, int width, int height)
        {
            var snapChart = ActiveDeviceData.SignalSnaps[snapIndex];

            var extRange = new DoubleRange((double)snapChart.UpSeries.XMin, (double)snapChart.UpSeries.XMax);
            var exportChart = new ExportSignalSnapViewModel(snapChart, extRange);
            // The bitmap is rendered at twice the requested width and height in pixels.
            var bytes = exportChart.GetBitmapBytes(width * 2, height * 2);

            var name = Localizator.GetText(ECategory.ReportDatagrid, "ReportViewSettingsSnapshotsSingleSnap");
            var snapInfo = ActiveDeviceData.SignalSnaps[snapIndex].SnapshotInfos;
            var title = string.Format("{0} {1}", name, snapInfo);
            return new ReportDiagram(title, bytes, ELoggerCol.NoCol);
        }

        /// <summary>
        /// None marks no chart group stale; listeners only learn that the snaps changed.
        /// </summary>
        private void Changed()
        {
            if (SnapsChanged == null)
            {
                return;
            }
            SnapsChanged(this, new RequireUpdateEventArgs(EReportUpdateCharts.None, false));
        }
    }
}
