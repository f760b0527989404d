using System;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// What the user may do with a chart (SurfaceBaseWrapper.AddChartModifiers): nothing, only
    /// inspect, inspect and zoom without the X axis tools, or everything.
    /// </summary>
    public enum ChartInteractionMode
    {
        None,
        Static,
        NoXAxisZoom,
        Full,
    }

    /// <summary>
    /// A gap inside one recording, or between recordings shown side by side.
    /// </summary>
    public enum GapType
    {
        InnerGap,
        OuterGap,
    }

    /// <summary>
    /// Why a recording has no points for a while: nothing was logged, or monitoring restarted.
    /// </summary>
    public enum DataSetGapType
    {
        NoData,
        RestartWithoutReset,
    }

    public class DateTimeSpan
    {
        public DateTimeSpan(DateTime startDate, DateTime endDate)
        {
            StartDate = startDate;
            EndDate = endDate;
        }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }

    /// <summary>
    /// A time span of a data set without points, with the reason for it.
    /// </summary>
    public class DataSetGapSpan : DateTimeSpan
    {
        public DataSetGapSpan(DateTime startDate, DateTime endDate, DataSetGapType type)
            : base(startDate, endDate)
        {
            GapType = type;
        }

        public DataSetGapType GapType { get; private set; }
    }

    /// <summary>
    /// A point in time of a data set, such as a totalizer reset, with the ids of the channels
    /// involved.
    /// </summary>
    public class DateTimeOfInterest
    {
        public DateTimeOfInterest(DateTime date, string involvedChannelIds)
        {
            Date = date;
            InvolvedChannelIds = involvedChannelIds;
        }

        public DateTime Date { get; private set; }

        public string InvolvedChannelIds { get; private set; }
    }
}
