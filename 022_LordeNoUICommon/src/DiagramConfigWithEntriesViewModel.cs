/*
 * Base for diagrams that hold entries and that mirror the active data set's data gaps and
 * totalizer resets as overlay view models. The constructor copies the active set's current gaps
 * and resets and subscribes to its collections, so later additions and removals are followed;
 * compare sets are copied once without subscriptions. Outer gaps mark the time between
 * non-overlapping ranges of the active set and the compare sets. Unsubscribe detaches these
 * handlers and the entries' own subscriptions. Subclasses can look up the axes whose series share
 * GPP, unit and difference flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

using LordeNo.Contracts.Common;
using LordeNo.Localization;
using LordeNo.Localization.UI;
using LordeNo.UI.Common.ViewModels.Diagrams;

using SciChart.Charting;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Data.Model;

namespace LordeNo.UI.Common
{
    public abstract class DiagramConfigWithEntriesViewModel : DiagramConfigMovableViewModel
    {
        #region Fields

        private string m_SelectedCompareSet;

        #endregion

        #region Public Properties

        /// <summary>
        /// Raises a change notification only when the value differs.
        /// </summary>
        public string SelectedCompareSet
        {
            get
            {
                return m_SelectedCompareSet;
            }
            set
            {
                if (value == m_SelectedCompareSet) return;
                m_SelectedCompareSet = value;
                OnPropertyChanged(() => SelectedCompareSet);
            }
        }

        public bool HasEntries
        {
            get { return Entries.Any(); }
        }

        #endregion

        #region Public Collection Properties

        public ObservableCollection<DiagramEntryViewModel> Entries { get; private set; }

        public ObservableCollection<GapOverlayViewModel> Gaps { get; private set; }

        public ObservableCollection<DateTimeOfInterestViewModel> TotalizerResets { get; private set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Without an active data set, the collections stay empty and no handlers are attached.
        /// </summary>
        protected DiagramConfigWithEntriesViewModel(ChartInteractionMode interactionMode)
          : base(interactionMode)
        {
            Entries = new ObservableCollection<DiagramEntryViewModel>();
            Gaps = new ObservableCollection<GapOverlayViewModel>();
            TotalizerResets = new ObservableCollection<DateTimeOfInterestViewModel>();

            if (ActiveDataSet == null)
                return;

            foreach (var totalizerResetEvent in ActiveDataSet.DataSetDateTimesOfTotalizerReset)
            {
                // class is not wrapped due to only add of values to view models
                AddTotalizerResetEvent(totalizerResetEvent);
            }
            ActiveDataSet.DataSetDateTimesOfTotalizerReset.CollectionChanged += DataSetDateTimesOfTotalizerResetOnCollectionChanged;

            foreach (var gap in ActiveDataSet.DataSetTimeSpansWithoutData)
            {
                // class is not wrapped due to only add of values to view models
                AddInnerGap(gap);
            }

            ActiveDataSet.DataSetTimeSpansWithoutData.CollectionChanged += ActiveDataSetTimeSpansWithoutDataChanged;

            // Compare-set gaps and resets are copied here only, so later changes to those sets are
            // not followed.
            if (HasCompareSets)
            {
                foreach (var compareSet in NonSetupCompareSets)
                {
                    foreach (var gap in compareSet.DataSetTimeSpansWithoutData)
                    {
                        AddInnerGap(gap);
                    }

                    foreach(var totalEvent in compareSet.DataSetDateTimesOfTotalizerReset)
                        AddTotalizerResetEvent(totalEvent);
                }

                AddOuterGaps();
            }
        } 

        #endregion

        /// <summary>
        /// Adds a reset marker at the event's date, with a tooltip built from the involved channel
        /// ids.
        /// </summary>
        private void AddTotalizerResetEvent(DateTimeOfInterest dataSetPoi)
        {
            TotalizerResets.Add(new DateTimeOfInterestViewModel(dataSetPoi.Date, LordeNo.Localization.UI.UI.CommonWasReset, string.Format(LordeNo.Localization.UI.UI.TotalizerViewTotalizersResetTooltip, dataSetPoi.InvolvedChannelIds)));
        }

        /// <summary>
        /// Keeps TotalizerResets in step with the active data set. Add wraps the new events, Remove
        /// drops the first marker with the same date, and Replace and Move are ignored. Reset
        /// rebuilds from the active data set only, so markers copied from compare sets are dropped.
        /// </summary>
        private void DataSetDateTimesOfTotalizerResetOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            switch (notifyCollectionChangedEventArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var totalizerResetEvent in notifyCollectionChangedEventArgs.NewItems)
                    {
                        AddTotalizerResetEvent((DateTimeOfInterest)totalizerResetEvent);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var totalizerResetEvent in notifyCollectionChangedEventArgs.OldItems)
                    {
                        var dateTimeOfInterestViewModel = TotalizerResets.FirstOrDefault(t => t.DateTime == ((DateTimeOfInterest)totalizerResetEvent).Date);
                        if (dateTimeOfInterestViewModel != null)
                            TotalizerResets.Remove(dateTimeOfInterestViewModel);
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    TotalizerResets.Clear();
                    if (ActiveDataSet != null)
                    {
                        foreach (var totalizerResetEvent in ActiveDataSet.DataSetDateTimesOfTotalizerReset)
                        {
                            // class is not wrapped due to only add of values to view models
                            AddTotalizerResetEvent(totalizerResetEvent);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Detaches the two handlers attached in the constructor, when an active data set exists,
        /// and asks each entry to unsubscribe.
        /// </summary>
        public void Unsubscribe()
        {
            if (HasActiveDataSet)
            {
                // The gap handler and the totalizer reset handler are removed here.
                ActiveDataSet.DataSetTimeSpansWithoutData.CollectionChanged -= ActiveDataSetTimeSpansWithoutDataChanged;
                ActiveDataSet.DataSetDateTimesOfTotalizerReset.CollectionChanged -= DataSetDateTimesOfTotalizerResetOnCollectionChanged;
            }

            foreach (var entry in Entries)
            {
                entry.Unsubscribe();
            }
        }

        #region Protected Methods

        /// <summary>
        /// Returns each axis at most once, because the inner loop stops at the first linked entry
        /// whose series can share an axis with the given one.
        /// </summary>
        protected IEnumerable<AxisConfigurationViewModel> FindAxesForSeries(SeriesOfMeasurementViewModel series)
        {
            var result = new List<AxisConfigurationViewModel>();
            if (AxisConfigs.Count == 0) return result;

            foreach (var axis in AxisConfigs)
            {
                foreach (var entry in axis.LinkedEntries)
                {
                    if (CanSeriesShareTheSameAxis(entry.Series, series))
                    {
                        result.Add(axis);
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Two series share an axis only when GPP, unit id and the difference-series flag all
        /// match.
        /// </summary>
        protected static bool CanSeriesShareTheSameAxis(SeriesOfMeasurementViewModel series1,
          SeriesOfMeasurementViewModel series2)
        {
            if (series1.SeriesModel.GPP == series2.SeriesModel.GPP &&
                series1.Unit.Id == series2.Unit.Id && 
                series1.SeriesModel.IsDifferenceSeries == series2.SeriesModel.IsDifferenceSeries)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only Add and Remove are mirrored; other actions leave Gaps unchanged.
        /// </summary>
        private void ActiveDataSetTimeSpansWithoutDataChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var s in e.NewItems)
                    {
                        AddInnerGap((DataSetGapSpan)s);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var s in e.OldItems)
                    {
                        RemoveInnerGap((DataSetGapSpan)s);
                    }
                    break;
            }
        }

        /// <summary>
        /// Merges the full X ranges of the active set and the compare sets into spans, then sorts
        /// them by start and adds an outer gap between each pair of neighbours. For example, an
        /// active set at 0–10 and compare sets at 5–15 and 20–30 give spans 0–15 and 20–30 and one
        /// gap from 15 to 20.
        /// </summary>
        private void AddOuterGaps()
        {
            var allTimeRanges = new List<DateTimeSpan>();
            allTimeRanges.Add(new DateTimeSpan(ActiveDataSet.FullXRange.Min, ActiveDataSet.FullXRange.Max));

            foreach (var dataSet in NonSetupCompareSets)
            {
                var range = dataSet.FullXRange;
                // A range is merged into the first span it overlaps, and that span is widened in
                // place.
                var timeRangeWithOverlap = allTimeRanges.FirstOrDefault(t => HaveOverlap(range, t));
                if (timeRangeWithOverlap == null)
                {
                    allTimeRanges.Add(new DateTimeSpan(range.Min, range.Max));
                }
                else
                {
                    timeRangeWithOverlap.StartDate = new DateTime(Math.Min(range.Min.Ticks, timeRangeWithOverlap.StartDate.Ticks));
                    timeRangeWithOverlap.EndDate = new DateTime(Math.Max(range.Max.Ticks, timeRangeWithOverlap.EndDate.Ticks));
                }
            }

            // A single span means there are no outer gaps.
            if (allTimeRanges.Count > 1)
            {
                allTimeRanges.Sort((t1, t2) => t1.StartDate.CompareTo(t2.StartDate));

                for (var i = 0; i < allTimeRanges.Count - 1; i++)
                {
                    var timeEndFirst = allTimeRanges[i].EndDate;
                    var timeStartSecond = allTimeRanges[i + 1].StartDate;

                    var gap = new GapOverlayViewModel(GapType.OuterGap, timeEndFirst, timeStartSecond);
                    Gaps.Add(gap);
                }
            }
        }

        /// <summary>
        /// Two ranges overlap when their combined extent is shorter than the sum of their lengths.
        /// For 0–10 and 5–15 this gives 15 &lt; 20, which is true; for 0–10 and 10–20 it gives 20
        /// &lt; 20, which is false, so ranges that only touch count as separate.
        /// </summary>
        private static bool HaveOverlap(DateRange x, DateTimeSpan y)
        {
            long minStart = Math.Min(x.Min.Ticks, y.StartDate.Ticks);
            long maxEnd = Math.Max(x.Max.Ticks, y.EndDate.Ticks);
            long maxDuration = (x.Max.Ticks - x.Min.Ticks) + (y.EndDate.Ticks - y.StartDate.Ticks);
            return (maxEnd - minStart) < maxDuration;
        }

        private void AddInnerGap(DataSetGapSpan timeSpan)
        {
            var gap = new GapOverlayViewModel(GapType.InnerGap, timeSpan.StartDate, timeSpan.EndDate);
            Gaps.Add(gap);
        }

        /// <summary>
        /// Finds the inner gap by its start date only and removes the first match; nothing happens
        /// if there is none.
        /// </summary>
        private void RemoveInnerGap(DataSetGapSpan timeSpan)
        {
            var gap = Gaps.FirstOrDefault(t => t.Type == GapType.InnerGap && t.StartDate == timeSpan.StartDate);

            if (gap == null) return;
            Gaps.Remove(gap);
        }

        #endregion
    }
}
