/*
 * Tracks which data set of a device is active and which other data sets are compared against it,
 * and keeps a shared time range in step with that choice. Each data set registered through
 * DataSetAdded reports its active and marked changes here, and those changes are turned into a
 * rebuild by SetSelection. SetSelection rewires handlers on the active set, collects the marked
 * sets as compare sets, resets the full and selected ranges, refreshes live ranges and signal
 * snaps, and raises SelectionChanged. While the class flips active or marked flags itself,
 * m_IgnoreActiveOrMarkedChanges mutes its own handlers so that one change does not re-enter
 * SetSelection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LordeNo.Logic
{
    public class DeviceDataSelection : LordeNo.Contracts.Logic.ILogicDeviceDataSelection
    {
        private readonly LordeNo.Contracts.Logic.ILogicDeviceData m_DeviceData;
        /// <summary>
        /// Mode chosen through the CompareMode setter; while null, the getter falls back to
        /// GetCompareMode.
        /// </summary>
        private LordeNo.Contracts.Logic.ELogicConnectionCompareMode? m_ForcedCompareMode;
        /// <summary>
        /// Set while this class writes IsActive or IsMarked itself, so DataSet_IsActiveChanged and
        /// DataSet_IsMarkedChanged ignore the events those writes raise.
        /// </summary>
        private bool m_IgnoreActiveOrMarkedChanges;
        /// <summary>
        /// Created by StartMatching from the active and compare setups of the current selection,
        /// and disposed whenever that selection is rebuilt or cleared.
        /// </summary>
        private SetupMatcher m_SetupMatcher;
        private DeviceDataTimeRange m_TimeRange;

        public DeviceDataSelection(LordeNo.Contracts.Logic.ILogicDeviceData deviceData)
        {
            m_DeviceData = deviceData;
            m_ForcedCompareMode = null;
            m_IgnoreActiveOrMarkedChanges = false;
            m_SetupMatcher = null;
            CompareSets = new List<LordeNo.Contracts.Logic.ILogicDataSet>();
            SignalSnaps = new List<LordeNo.Contracts.Logic.ILogicSignalSnap>();
            // The selected range's internal change event is routed to SelectedRangeChanged, which
            // writes user selections back to the active data set.
            m_TimeRange = new DeviceDataTimeRange();
            ((Range) m_TimeRange.SelectedRange).RangeInternalChanged += SelectedRangeChanged;
            // Starts with no active set and empty compare sets.
            SetSelection(null);
        }

        public event EventHandler<LordeNo.Contracts.Logic.LogicDataSetEventArgs> ActiveDataSetToBeChangedOrDeleted;
        public event EventHandler<LordeNo.Contracts.Logic.LogicDataSetEventArgs> ActiveDataSetChanged;
        public event EventHandler SelectionChanged;

        public LordeNo.Contracts.Logic.ILogicDataSet DataSet { get; private set; }
        public LordeNo.Contracts.Logic.ILogicDeviceDataTimeRange TimeRange => m_TimeRange;
        public IEnumerable<LordeNo.Contracts.Logic.ILogicDataSet> CompareSets { get; private set; }
        public IEnumerable<LordeNo.Contracts.Logic.ILogicSignalSnap> SignalSnaps { get; private set; }

        public IEnumerable<LordeNo.Contracts.Logic.ILogicDataSet> AllSets
        {
            get
            {
                // The current setup comes first if it is active or compared, followed by those of
                // the device's data sets that are active or compared, in the device's own order.
                var sets = new List<LordeNo.Contracts.Logic.ILogicDataSet>();
                var currentSetup = m_DeviceData.CurrentSetup;
                if(currentSetup != null)
                    if (DataSet == currentSetup || CompareSets.Contains(currentSetup))
                        sets.Add(currentSetup);
                foreach(var set in m_DeviceData.DataSets)
                    if (DataSet == set || CompareSets.Contains(set))
                        sets.Add(set);
                return sets;
            }
        }

        public LordeNo.Contracts.Logic.ELogicConnectionCompareMode CompareMode
        {
            get
            {
                // None whenever there is nothing to compare, that is, no active set or no compare
                // sets; only then does a forced or default mode apply.
                var active = DataSet;
                if (active == null)
                    return LordeNo.Contracts.Logic.ELogicConnectionCompareMode.None;
                var sets = CompareSets;
                if (!sets.Any())
                    return LordeNo.Contracts.Logic.ELogicConnectionCompareMode.None;
                if (!m_ForcedCompareMode.HasValue)
                    return GetCompareMode();
                return m_ForcedCompareMode.Value;
            }
            set
            {
                // The setter only switches between non-None modes: it is ignored while there is
                // nothing to compare, when asked for None, or when the mode is unchanged;
                // otherwise it stores the mode and raises SelectionChanged.
                if (CompareMode == LordeNo.Contracts.Logic.ELogicConnectionCompareMode.None)
                    return;
                if (value == LordeNo.Contracts.Logic.ELogicConnectionCompareMode.None)
                    return;
                if (CompareMode == value)
                    return;
                m_ForcedCompareMode = value;
                SignalSelectionChanged();
            }
        }

        /// <summary>
        /// Must be called for each data set whose active and marked changes should drive the
        /// selection; null is ignored.
        /// </summary>
        public void DataSetAdded(LordeNo.Contracts.Logic.ILogicDataSet dataSet)
        {
            if (dataSet == null)
                return;
            var selection = dataSet.Selection;
            selection.IsActiveChanged += DataSet_IsActiveChanged;
            selection.IsMarkedChanged += DataSet_IsMarkedChanged;
        }

        public void DataSetRemoved(LordeNo.Contracts.Logic.ILogicDataSet dataSet)
        {
            if (dataSet == null)
                return;
            var selection = dataSet.Selection;
            selection.IsActiveChanged -= DataSet_IsActiveChanged;
            selection.IsMarkedChanged -= DataSet_IsMarkedChanged;
            // A set that was neither active nor marked plays no part in the selection, so nothing
            // needs rebuilding.
            if (!selection.IsActive && !selection.IsMarked)
                return;
            // Handlers were detached above, so clearing the mark does not re-enter
            // DataSet_IsMarkedChanged.
            selection.IsMarked = false;
            var dataSet2 = DataSet;
            // Removing the active set warns listeners first and then rebuilds with no active set;
            // removing only a compare set rebuilds around the same active set.
            if (selection.IsActive)
            {
                SignalActiveDataSetToBeChangedOrDeleted();
                dataSet2 = null;
            }
            SetSelection(dataSet2);
        }

        /// <summary>
        /// Builds the matcher at most once per selection, and only when there is an active set and
        /// at least one compare set; every setup is cast to LogicSetup, so any other implementation
        /// throws InvalidCastException.
        /// </summary>
        public void StartMatching()
        {
            if (m_SetupMatcher != null)
                return;
            if (DataSet == null)
                return;
            if (!CompareSets.Any())
                return;
            using (new LordeNo.Contracts.Common.PerformanceLogger("StartMatching"))
                m_SetupMatcher = new SetupMatcher((LogicSetup) DataSet.LogicSetup, CompareSets.Select(set => (LogicSetup) set.LogicSetup));
        }

        public void ClearSelection(bool keepActive = false)
        {
            ReleaseSetupMatcher();
            // Without this, the flag writes below would raise active and marked events that call
            // SetSelection in the middle of clearing.
            m_IgnoreActiveOrMarkedChanges = true;
            // With keepActive the active set stays selected and keeps its handlers; only the marks
            // and compare sets are cleared.
            if (!keepActive && DataSet != null)
            {
                var activeSet = GetDataSetInternal(DataSet);
                activeSet.PointsAddedInternal -= ActiveDataSetPointsAdded;
                activeSet.AllDataInvalid -= ActiveDatasetAllDataInvalid;
                DataSet.Selection.IsLiveChanged -= ActiveDataSetIsLiveChanged;
                DataSet.Selection.IsActive = false;
                SetActiveDataSet(null);
            }
            // The current setup, the factory setup and every data set are unmarked, so none of
            // them can remain a compare set.
            if (m_DeviceData.CurrentSetup != null)
                m_DeviceData.CurrentSetup.Selection.IsMarked = false;
            if (m_DeviceData.FactorySetup != null)
                m_DeviceData.FactorySetup.Selection.IsMarked = false;
            foreach (var dataSet in m_DeviceData.DataSets)
                dataSet.Selection.IsMarked = false;
            m_IgnoreActiveOrMarkedChanges = false;
            CompareSets = new List<LordeNo.Contracts.Logic.ILogicDataSet>();
            SignalSelectionChanged();
        }

        /// <summary>
        /// SignalSnaps becomes the active set's snaps followed by each compare set's snaps in
        /// compare-set order.
        /// </summary>
        public void UpdateSignalSnaps()
        {
            var signalSnaps = new List<LordeNo.Contracts.Logic.ILogicSignalSnap>();
            if (DataSet != null)
                foreach (var signalSnap in DataSet.SignalSnaps)
                    signalSnaps.Add(signalSnap);
            foreach (var dataSet in CompareSets)
                foreach (var signalSnap in dataSet.SignalSnaps)
                    signalSnaps.Add(signalSnap);
            SignalSnaps = signalSnaps;
        }

        public void ReleaseSetupMatcher()
        {
            if (m_SetupMatcher == null)
                return;
            m_SetupMatcher.Dispose();
            m_SetupMatcher = null;
        }

        public void UpdateDataSetsPointsModus()
        {
            if (DataSet == null)
                return;
            // Comparing hides points outside each set's selected range, for the active set and
            // every compare set alike; without comparison the hiding is switched off.
            var hide = CompareMode != LordeNo.Contracts.Logic.ELogicConnectionCompareMode.None;
            GetDataSetInternal(DataSet).SetHidePointsOutsideSelectedRange(hide);
            foreach (var set in CompareSets)
                GetDataSetInternal(set).SetHidePointsOutsideSelectedRange(hide);
        }

        /// <summary>
        /// Replaces the active set with activeDataSet (null for none) and rebuilds everything
        /// derived from it.
        /// </summary>
        private void SetSelection(LordeNo.Contracts.Logic.ILogicDataSet activeDataSet)
        {
            if (DataSet != null)
            {
                // Handlers are attached to the real DataSet behind a VirtualDataSet, so they are
                // detached from the same object.
                var dataSet = DataSet is DataSet ? DataSet : ((VirtualDataSet) DataSet).RealDataSet;
                ((DataSet) dataSet).PointsAddedInternal -= ActiveDataSetPointsAdded;
                dataSet.AllDataInvalid -= ActiveDatasetAllDataInvalid;
                DataSet.Selection.IsLiveChanged -= ActiveDataSetIsLiveChanged;
            }
            // The matcher was built from the previous sets and is dropped; StartMatching creates a
            // new one.
            ReleaseSetupMatcher();
            SetActiveDataSet(activeDataSet);
            if (DataSet == null)
            {
                CompareSets = new List<LordeNo.Contracts.Logic.ILogicDataSet>();
                UpdateSignalSnaps();
                SignalSelectionChanged();
                return;
            }
            var lastCompareSets = new List<LordeNo.Contracts.Logic.ILogicDataSet>();
            // Compare sets are all marked sets other than the active one, ordered as current
            // setup, factory setup, then the device's data sets.
            if (IsDataSetMarkedAndNotActive(m_DeviceData.CurrentSetup))
                lastCompareSets.Add(m_DeviceData.CurrentSetup);
            if (IsDataSetMarkedAndNotActive(m_DeviceData.FactorySetup))
                lastCompareSets.Add(m_DeviceData.FactorySetup);
            lastCompareSets.AddRange(m_DeviceData.DataSets.Where(IsDataSetMarkedAndNotActive));
            var dataSet2 = GetDataSetInternal(DataSet);
            dataSet2.PointsAddedInternal += ActiveDataSetPointsAdded;
            dataSet2.AllDataInvalid += ActiveDatasetAllDataInvalid;
            DataSet.Selection.IsLiveChanged += ActiveDataSetIsLiveChanged;
            CompareSets = lastCompareSets;
            UpdateSignalSnaps();
            // The range is reset with silent set before live ranges are recalculated and the
            // points mode is applied.
            ResetRange(true);
            m_TimeRange.SetLiveRanges(DataSet);
            UpdateDataSetsPointsModus();
            SignalSelectionChanged();
        }

        private void ResetRange(bool silent = false)
        {
            if (DataSet == null)
                return;
            DateTime start;
            DateTime end;
            if (!CompareSets.Any())
            {
                // With nothing to compare, the full range spans the active set's first to last
                // point, or its recorded start and end times when it has no points; the selected
                // range reuses the set's stored selection only when both its start and end differ
                // from DateTime.MinValue, and otherwise equals the full range.
                start = DataSet.Points.Any() ? DataSet.Points.First().DateTime : DataSet.Infos.StartTime;
                end = DataSet.Points.Any() ? DataSet.Points.Last().DateTime : DataSet.Infos.EndTime;
                ((Range) TimeRange.FullRange).SetInternal(start, end, silent);
                ((Range) TimeRange.SelectedRange).SetInternal(
                    DataSet.SelectedRangeStartTime != DateTime.MinValue &&
                    DataSet.SelectedRangeEndTime != DateTime.MinValue
                        ? DataSet.SelectedRangeStartTime
                        : start,
                    DataSet.SelectedRangeStartTime != DateTime.MinValue &&
                    DataSet.SelectedRangeEndTime != DateTime.MinValue
                        ? DataSet.SelectedRangeEndTime
                        : end, silent);
            }
            else
            {
                // When comparing, both ranges become the union of the active set's selected range
                // and the selected ranges of compare sets that have points. Example: active
                // 10:00–11:00 and compare 09:30–10:30 give 09:30–11:00 for both; compare sets
                // without points are skipped.
                var min = DataSet.SelectedRangeStartTime.Ticks;
                var max = DataSet.SelectedRangeEndTime.Ticks;
                var datasets =
                    CompareSets.Where(c => c.Points.Any());
                if (datasets.Any())
                {
                    min = Math.Min(min, datasets.Min(c => c.SelectedRangeStartTime.Ticks));
                    max = Math.Max(max, datasets.Max(c => c.SelectedRangeEndTime.Ticks));
                }
                ((Range) TimeRange.FullRange).SetInternal(new DateTime(min), new DateTime(max), silent);
                ((Range) TimeRange.SelectedRange).SetInternal(new DateTime(min), new DateTime(max), silent);
            }
        }

        private bool IsDataSetMarkedAndNotActive(LordeNo.Contracts.Logic.ILogicDataSet set)
        {
            return set != null && set.Selection.IsMarked && !set.Selection.IsActive;
        }

        private static LordeNo.Contracts.Logic.ELogicConnectionCompareMode GetCompareMode()
        {
            // Always SingleMP; it is only reached when comparison is possible and no mode was
            // forced.
            return LordeNo.Contracts.Logic.ELogicConnectionCompareMode.SingleMP;
        }

        private void DataSet_IsActiveChanged(object sender,
            LordeNo.Contracts.Logic.LogicDataSetActiveChangedEventArgs args)
        {
            if (m_IgnoreActiveOrMarkedChanges)
                return;
            // Deactivating the current active set clears the selection; deactivating any other set
            // changes nothing.
            if (!args.IsActive)
            {
                if (DataSet == args.DataSet)
                    SetSelection(null);
                return;
            }
            // Before another set takes over, listeners are warned and the old set is deactivated
            // with handlers muted, so that deactivation does not trigger SetSelection(null).
            if (DataSet != null)
            {
                SignalActiveDataSetToBeChangedOrDeleted();
                m_IgnoreActiveOrMarkedChanges = true;
                DataSet.Selection.IsActive = false;
                m_IgnoreActiveOrMarkedChanges = false;
            }
            SetSelection(args.DataSet);
        }

        private void DataSet_IsMarkedChanged(object sender,
            LordeNo.Contracts.Logic.LogicDataSetMarkedChangedEventArgs args)
        {
            if (m_IgnoreActiveOrMarkedChanges)
                return;
            // A mark change on the active set leaves the compare sets untouched, since they never
            // include it; any other mark change rebuilds them around the same active set.
            if (DataSet == args.DataSet)
                return;
            SetSelection(DataSet);
        }

        private void ActiveDataSetPointsAdded(object sender, LordeNo.Contracts.DataSource.DataPointsEventArgs args)
        {
            if (DataSet == null || !DataSet.Points.Any())
                return;
            var start = DataSet.Points.First().DateTime;
            var end = DataSet.Points.Last().DateTime;
            // The live window follows the newest point of the active set as points arrive.
            m_TimeRange.AdjustLiveRange(start, end);
        }

        private void ActiveDatasetAllDataInvalid(object sender, EventArgs eventArgs)
        {
            ResetRange();
        }

        private void ActiveDataSetIsLiveChanged(object sender, LordeNo.Contracts.Logic.LogicDataSetLiveStateEventArgs args)
        {
            ResetRange();
            // Live ranges are recomputed only while the set is live; leaving live state keeps the
            // previous list.
            if (args.LiveState != LordeNo.Contracts.Logic.EDataSetLiveState.None)
                m_TimeRange.SetLiveRanges(DataSet);
        }

        private void SelectedRangeChanged()
        {
            // While comparing, the shared range spans several sets and is not written back;
            // otherwise the selection is stored on the active set's real DataSet.
            if (CompareMode != LordeNo.Contracts.Logic.ELogicConnectionCompareMode.None)
                return;
            if (DataSet == null)
                return;
            var range = m_TimeRange.SelectedRange;
            var dataSet = GetDataSetInternal(DataSet);
            dataSet.SelectedRange.Set(range.StartTime, range.EndTime);
        }

        /// <summary>
        /// Returns the DataSet itself or the RealDataSet of a VirtualDataSet; a RealDataSet that is
        /// not a DataSet yields null, and any other type throws InvalidCastException.
        /// </summary>
        private static DataSet GetDataSetInternal(LordeNo.Contracts.Logic.ILogicDataSet dataSet)
        {
            var realDataSet = dataSet is DataSet
                ? dataSet as DataSet
                : ((VirtualDataSet) dataSet).RealDataSet as DataSet;
            return realDataSet;
        }

        private void SetActiveDataSet(LordeNo.Contracts.Logic.ILogicDataSet dataSet)
        {
            // ActiveDataSetChanged is raised only when the reference actually changes.
            if (DataSet == dataSet)
                return;
            DataSet = dataSet;
            if (ActiveDataSetChanged == null)
                return;
            ActiveDataSetChanged(this, new LordeNo.Contracts.Logic.LogicDataSetEventArgs(DataSet));
        }

        private void SignalSelectionChanged()
        {
            if (SelectionChanged == null)
                return;
            SelectionChanged(this, EventArgs.Empty);
        }

        private void SignalActiveDataSetToBeChangedOrDeleted()
        {
            // Raised while DataSet still holds the outgoing set, so listeners see it before it is
            // replaced; nothing is raised when there is no active set.
            if (DataSet == null)
                return;
            if (ActiveDataSetToBeChangedOrDeleted == null)
                return;
            ActiveDataSetToBeChangedOrDeleted(this, new LordeNo.Contracts.Logic.LogicDataSetEventArgs(DataSet));
        }
    }
}
