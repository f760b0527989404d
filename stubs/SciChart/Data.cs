// Stand-in for SciChart (not served): ranges, data series and the small helpers around them.
// The data series really store what is appended, since view models read them back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Data.Model;

namespace SciChart.Data.Model
{
    public interface IRange
    {
        IComparable Min { get; set; }
        IComparable Max { get; set; }
        DoubleRange AsDoubleRange();
        IRange SetMinMax(double min, double max);
    }

    public interface IRange<T> : IRange where T : IComparable
    {
        new T Min { get; set; }
        new T Max { get; set; }
    }

    public abstract class Range<T> : IRange<T>, INotifyPropertyChanged where T : IComparable
    {
        private T m_Min;
        private T m_Max;

        protected Range()
        {
        }

        protected Range(T min, T max)
        {
            m_Min = min;
            m_Max = max;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public T Min
        {
            get { return m_Min; }
            set { m_Min = value; OnPropertyChanged("Min"); }
        }

        public T Max
        {
            get { return m_Max; }
            set { m_Max = value; OnPropertyChanged("Max"); }
        }

        IComparable IRange.Min
        {
            get { return m_Min; }
            set { Min = (T)value; }
        }

        IComparable IRange.Max
        {
            get { return m_Max; }
            set { Max = (T)value; }
        }

        public abstract DoubleRange AsDoubleRange();

        public abstract IRange SetMinMax(double min, double max);

        public override string ToString()
        {
            return string.Format("{0} -> {1}", Min, Max);
        }

        private void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }

    public class DoubleRange : Range<double>
    {
        public DoubleRange()
        {
        }

        public DoubleRange(double min, double max) : base(min, max)
        {
        }

        public double Diff
        {
            get { return Max - Min; }
        }

        public override DoubleRange AsDoubleRange()
        {
            return new DoubleRange(Min, Max);
        }

        public override IRange SetMinMax(double min, double max)
        {
            Min = min;
            Max = max;
            return this;
        }
    }

    public class DateRange : Range<DateTime>
    {
        public DateRange()
        {
        }

        public DateRange(DateTime min, DateTime max) : base(min, max)
        {
        }

        public override DoubleRange AsDoubleRange()
        {
            return new DoubleRange(Min.Ticks, Max.Ticks);
        }

        public override IRange SetMinMax(double min, double max)
        {
            Min = new DateTime((long)min);
            Max = new DateTime((long)max);
            return this;
        }
    }
}

namespace SciChart.Core.Extensions
{
    public static class EnumerableExtensions
    {
        public static bool IsEmpty<T>(this IEnumerable<T> items)
        {
            return !items.Any();
        }
    }

    public static class ComparableExtensions
    {
        public static bool IsNaN(this double value)
        {
            return double.IsNaN(value);
        }

        public static bool IsNaN(this float value)
        {
            return float.IsNaN(value);
        }
    }

    public static class StringExtensions
    {
        public static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }
    }
}

namespace SciChart.Core.Framework
{
    public interface IUpdateSuspender : IDisposable
    {
    }

}

namespace SciChart.Charting.Model.DataSeries
{
    public interface IDataSeries : INotifyPropertyChanged
    {
        string SeriesName { get; set; }
        int Count { get; }
        bool HasValues { get; }
        IList XValues { get; }
        IList YValues { get; }
        IComparable XMin { get; }
        IComparable XMax { get; }
        IComparable YMin { get; }
        IComparable YMax { get; }
        IRange XRange { get; }
        IRange YRange { get; }
        IComparable LatestYValue { get; }
        void Clear();
    }

    public interface IDataSeries<TX, TY> : IDataSeries where TX : IComparable where TY : IComparable
    {
        new IList<TX> XValues { get; }
        new IList<TY> YValues { get; }
    }

    public interface IXyDataSeries : IDataSeries
    {
    }

    public interface IXyDataSeries<TX, TY> : IDataSeries<TX, TY>, IXyDataSeries where TX : IComparable where TY : IComparable
    {
        void Append(TX x, TY y);
        void Append(IEnumerable<TX> x, IEnumerable<TY> y);
    }

    /// <summary>Keeps the X values and the first Y column in lists.</summary>
    public abstract class DataSeries<TX, TY> : IDataSeries<TX, TY> where TX : IComparable where TY : IComparable
    {
        /// <summary>
        /// Appending or clearing raises no PropertyChanged and redraws nothing here, whereas the
        /// library's data series signals each change to the surface it is drawn on.
        /// </summary>
        protected readonly List<TX> m_XValues;
        protected readonly List<TY> m_YValues;

        protected DataSeries(int capacity)
        {
            m_XValues = new List<TX>(capacity);
            m_YValues = new List<TY>(capacity);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string SeriesName { get; set; }
        public int Count { get { return m_XValues.Count; } }
        public bool HasValues { get { return m_XValues.Count > 0; } }
        public IList<TX> XValues { get { return m_XValues; } }
        public IList<TY> YValues { get { return m_YValues; } }
        IList IDataSeries.XValues { get { return m_XValues; } }
        IList IDataSeries.YValues { get { return m_YValues; } }
        public IComparable XMin { get { return HasValues ? (IComparable)m_XValues.Min() : default(TX); } }
        public IComparable XMax { get { return HasValues ? (IComparable)m_XValues.Max() : default(TX); } }
        public virtual IComparable YMin { get { return HasValues ? (IComparable)m_YValues.Min() : default(TY); } }
        public virtual IComparable YMax { get { return HasValues ? (IComparable)m_YValues.Max() : default(TY); } }
        public IComparable LatestYValue { get { return HasValues ? (IComparable)m_YValues[m_YValues.Count - 1] : default(TY); } }

        public IRange XRange { get { return MakeRange(XMin, XMax); } }
        public IRange YRange { get { return MakeRange(YMin, YMax); } }

        public virtual void Clear()
        {
            m_XValues.Clear();
            m_YValues.Clear();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private static IRange MakeRange(IComparable min, IComparable max)
        {
            if (min is DateTime) return new DateRange((DateTime)min, (DateTime)max);
            return new DoubleRange(Convert.ToDouble(min), Convert.ToDouble(max));
        }
    }

    public class XyDataSeries<TX, TY> : DataSeries<TX, TY>, IXyDataSeries<TX, TY> where TX : IComparable where TY : IComparable
    {
        public XyDataSeries() : base(0)
        {
        }

        public XyDataSeries(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Only the two lists grow; unlike the library, no change notification follows, so anything
        /// bound to this series sees new points only when it reads the lists again.
        /// </summary>
        public void Append(TX x, TY y)
        {
            m_XValues.Add(x);
            m_YValues.Add(y);
        }

        public void Append(IEnumerable<TX> x, IEnumerable<TY> y)
        {
            m_XValues.AddRange(x);
            m_YValues.AddRange(y);
        }
    }

    /// <summary>Y is the median; the other four columns are kept beside it.</summary>
    public class BoxPlotDataSeries<TX, TY> : DataSeries<TX, TY> where TX : IComparable where TY : IComparable
    {
        private readonly List<TY> m_Minimum = new List<TY>();
        private readonly List<TY> m_LowerQuartile = new List<TY>();
        private readonly List<TY> m_UpperQuartile = new List<TY>();
        private readonly List<TY> m_Maximum = new List<TY>();

        public BoxPlotDataSeries() : base(0)
        {
        }

        public IList<TY> MinimumValues { get { return m_Minimum; } }
        public IList<TY> MaximumValues { get { return m_Maximum; } }

        public override IComparable YMin { get { return HasValues ? (IComparable)m_Minimum.Min() : default(TY); } }
        public override IComparable YMax { get { return HasValues ? (IComparable)m_Maximum.Max() : default(TY); } }

        public void Append(TX x, TY median, TY minimum, TY lowerQuartile, TY upperQuartile, TY maximum)
        {
            m_XValues.Add(x);
            m_YValues.Add(median);
            m_Minimum.Add(minimum);
            m_LowerQuartile.Add(lowerQuartile);
            m_UpperQuartile.Add(upperQuartile);
            m_Maximum.Add(maximum);
        }

        public void Append(IEnumerable<TX> x, IEnumerable<TY> median, IEnumerable<TY> minimum, IEnumerable<TY> lowerQuartile,
            IEnumerable<TY> upperQuartile, IEnumerable<TY> maximum)
        {
            m_XValues.AddRange(x);
            m_YValues.AddRange(median);
            m_Minimum.AddRange(minimum);
            m_LowerQuartile.AddRange(lowerQuartile);
            m_UpperQuartile.AddRange(upperQuartile);
            m_Maximum.AddRange(maximum);
        }

        public override void Clear()
        {
            base.Clear();
            m_Minimum.Clear();
            m_LowerQuartile.Clear();
            m_UpperQuartile.Clear();
            m_Maximum.Clear();
        }
    }

    /// <summary>The points of one render pass.</summary>
    public interface IPointSeries
    {
        int Count { get; }
        IPoint2D this[int index] { get; }
    }

    public interface IPoint2D
    {
        double X { get; }
    }

    public class GenericPoint2D<T> : IPoint2D
    {
        public GenericPoint2D(double x, T yValues)
        {
            X = x;
            YValues = yValues;
        }

        public double X { get; private set; }
        public T YValues { get; private set; }
    }

    public class BoxSeriesPoint
    {
        public double Y { get; set; }
        public double Min { get; set; }
        public double LowerQuartile { get; set; }
        public double UpperQuartile { get; set; }
        public double Max { get; set; }
    }

    public class BoxPointSeries : IPointSeries
    {
        /// <summary>
        /// Nothing ever adds to this list, so the point series is always empty here, while the
        /// library fills it with the points of each render pass.
        /// </summary>
        private readonly List<GenericPoint2D<BoxSeriesPoint>> m_Points = new List<GenericPoint2D<BoxSeriesPoint>>();

        public int Count { get { return m_Points.Count; } }

        public IPoint2D this[int index] { get { return m_Points[index]; } }
    }
}

namespace SciChart.Charting.Model.ChartData
{
    /// <summary>The value of one series at the inspected point.</summary>
    public class SeriesInfo
    {
        public IRenderableSeries RenderableSeries { get; set; }
        public IComparable XValue { get; set; }
        public double Value { get; set; }
    }

    public class ChartDataObject
    {
        public ChartDataObject(ObservableCollection<SeriesInfo> seriesInfo)
        {
            SeriesInfo = seriesInfo;
        }

        public ObservableCollection<SeriesInfo> SeriesInfo { get; private set; }
    }
}

namespace SciChart.Charting.Common.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>Zero-based position of the first item equal to item, or -1.</summary>
        public static int IndexOf<T>(this IEnumerable<T> items, T item)
        {
            int index = 0;
            foreach (T current in items)
            {
                if (EqualityComparer<T>.Default.Equals(current, item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }
    }
}
