/*
 * Holds the full and selected time ranges shared by a device's data selection, plus the live
 * window length and the list of window lengths offered for it. For live data the offered lengths
 * are a fixed list; otherwise they are derived from the logger storage rate and the data set's
 * duration. AdjustLiveRange moves the selected range so that it ends at the newest point.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LordeNo.Logic
{
    public class DeviceDataTimeRange : LordeNo.Contracts.Logic.ILogicDeviceDataTimeRange
    {
        private static readonly TimeSpan s_Seconds10 = new TimeSpan(0, 0, 0, 10);
        private static readonly TimeSpan s_Minutes1 = new TimeSpan(0, 0, 1, 0);
        private static readonly TimeSpan s_Minutes5 = new TimeSpan(0, 0, 5, 0);
        private static readonly TimeSpan s_Minutes10 = new TimeSpan(0, 0, 10, 0);
        private static readonly TimeSpan s_Minutes30 = new TimeSpan(0, 0, 30, 0);
        private static readonly TimeSpan s_Hours1 = new TimeSpan(0, 1, 0, 0);
        private static readonly TimeSpan s_Hours2 = new TimeSpan(0, 2, 0, 0);
        private static readonly TimeSpan s_Hours4 = new TimeSpan(0, 4, 0, 0);
        private static readonly TimeSpan s_Hours10 = new TimeSpan(0, 12, 0, 0);
        private static readonly TimeSpan s_Days1 = new TimeSpan(1, 0, 0, 0);
        private static readonly TimeSpan s_Days2 = new TimeSpan(2, 0, 0, 0);
        private static readonly TimeSpan s_Days7 = new TimeSpan(7, 0, 0, 0);
        private static readonly TimeSpan s_Days30 = new TimeSpan(30, 0, 0, 0);
        private static readonly TimeSpan s_Days90 = new TimeSpan(90, 0, 0, 0);
        /// <summary>
        /// Fixed list offered for live data, smallest to largest.
        /// </summary>
        private static readonly TimeSpan[] s_AllMonitoringRanges = new[]
        {
            s_Seconds10, s_Minutes1, s_Minutes5, s_Minutes10, s_Minutes30, s_Hours1, s_Hours2, s_Hours4, s_Hours10,
            s_Days1,
            s_Days2, s_Days7, s_Days30, s_Days90
        };

        public DeviceDataTimeRange()
        {
            FullRange = new Range();
            SelectedRange = new Range();
            LiveRanges = new List<TimeSpan>();
        }

        public event EventHandler LiveRangeChanged;
        public event EventHandler LiveRangesChanged;

        /// <summary>
        /// Recomputes LiveRanges for dataSet, then always raises LiveRangesChanged and
        /// LiveRangeChanged in that order, even if neither value changed.
        /// </summary>
        public void SetLiveRanges(LordeNo.Contracts.Logic.ILogicDataSet dataSet)
        {
            if (dataSet.Selection.LiveState != LordeNo.Contracts.Logic.EDataSetLiveState.None)
                CalculateLiveRanges();
            else
            {
                var loggingIntervalInSeconds =
                    dataSet.LogicSetup.GlobalSettings.LoggerSettings.Logger.RateAndActivation.StorageRate
                        .ValueInDefaultUnit;
                // The storage rate is clamped so that TimeSpan.FromSeconds cannot overflow, and
                // zero or negative rates become one second.
                if (loggingIntervalInSeconds > TimeSpan.MaxValue.TotalSeconds)
                    loggingIntervalInSeconds = TimeSpan.MaxValue.TotalSeconds - 1;
                if (loggingIntervalInSeconds < double.Epsilon)
                    loggingIntervalInSeconds = 1;
                var dataSetInfos = dataSet.Infos;
                CalculateSimulationRanges(TimeSpan.FromSeconds(loggingIntervalInSeconds), dataSetInfos.StartTime,
                    dataSetInfos.EndTime);
            }

            if (LiveRangesChanged != null)
                LiveRangesChanged(this, EventArgs.Empty);
            if (LiveRangeChanged != null)
                LiveRangeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Example: points from 10:00 to 10:20 with a 10-minute LiveRange give a selected range of
        /// 10:10–10:20, while points spanning only 10:00–10:05 give 10:00–10:05.
        /// </summary>
        public void AdjustLiveRange(DateTime start, DateTime end)
        {
            // Check, if newly added points are beyond the set live range. Then adjust live range to match all points again.
            var liveStart = end - LiveRange;
            if (liveStart < start)
                liveStart = start;

            FullRange.Set(start, end);
            SelectedRange.Set(liveStart, end);
        }

        public LordeNo.Contracts.Logic.ILogicRange FullRange { get; private set; }
        public LordeNo.Contracts.Logic.ILogicRange SelectedRange { get; private set; }

        public TimeSpan LiveRange { get; set; }

        public IEnumerable<TimeSpan> LiveRanges { get; private set; }

        private void CalculateLiveRanges()
        {
            LiveRanges = s_AllMonitoringRanges;
            // A LiveRange that is not in the fixed list falls back to 10 minutes.
            if (!LiveRanges.Contains(LiveRange))
                LiveRange = s_Minutes10;
        }

        /// <summary>
        /// Starts at ten point distances rounded to a coarse step, then doubles until the data's
        /// duration is covered.
        /// </summary>
        private void CalculateSimulationRanges(TimeSpan pointDistance, DateTime startDate, DateTime endDate)
        {
            var ranges = new List<TimeSpan>();
            var smallestLiveRange = new TimeSpan(pointDistance.Ticks * 10);
            // At least one hour truncates to whole hours; above 30, 15 or 1 minute it becomes 30
            // min, 15 min or 1 min; above 30 s it becomes 30 s; anything else becomes 15 s.
            // Example: a 2 s rate gives 20 s, rounded to 15 s; a 900 s rate gives 2.5 h, truncated
            // to 2 h.
            if (smallestLiveRange.TotalHours >= 1)
                smallestLiveRange = new TimeSpan((int) smallestLiveRange.TotalHours, 0, 0);
            else if (smallestLiveRange.TotalMinutes > 30)
                smallestLiveRange = new TimeSpan(0, 30, 0);
            else if (smallestLiveRange.TotalMinutes > 15)
                smallestLiveRange = new TimeSpan(0, 15, 0);
            else if (smallestLiveRange.TotalMinutes > 1)
                smallestLiveRange = new TimeSpan(0, 1, 0);
            else if (smallestLiveRange.TotalSeconds > 30)
                smallestLiveRange = new TimeSpan(0, 0, 30);
            else
                smallestLiveRange = new TimeSpan(0, 0, 15);
            ranges.Add(smallestLiveRange);
            var diff = endDate - startDate;
            // Calculating the next range
            var nextRange = new TimeSpan(smallestLiveRange.Ticks * 2);
            var lastRange = smallestLiveRange;
            while (nextRange < diff)
            {
                // Crossing into hours drops the minutes and crossing into days drops the hours.
                // Example: from 1 minute over a 3-hour span the list is 1, 2, 4, 8, 16 and 32
                // minutes, then 1 h (64 minutes rounded) and 2 h, with 4 h appended after the
                // loop.
                if (lastRange.Hours == 0 && nextRange.Hours != 0)
                    nextRange = new TimeSpan(nextRange.Days, nextRange.Hours, 0, 0);
                if (lastRange.Days == 0 && nextRange.Days != 0)
                    nextRange = new TimeSpan(nextRange.Days, 0, 0, 0);
                ranges.Add(nextRange);
                lastRange = nextRange;
                nextRange = new TimeSpan(nextRange.Ticks * 2);
            }
            // The loop stops at the first doubled value not shorter than the span, so this last
            // entry covers all the data; for a span of at most twice the smallest range, the list
            // holds just those two values.
            ranges.Add(nextRange);
            LiveRanges = ranges;

            // Keeps the previous LiveRange if it is offered; otherwise the smallest range is used.
            if (!LiveRanges.Contains(LiveRange))
                LiveRange = ranges.First();
        }
    }
}
