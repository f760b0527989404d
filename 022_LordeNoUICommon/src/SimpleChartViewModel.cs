/*
 * Supplies a chart with axis labels, up to two exposed data series and a y range that is symmetric
 * around zero. Add stores the given series and appends a mirror copy with every y value negated.
 * It then raises a maximum y value held in a static field, so all instances share one y scale
 * until Initialize resets that maximum. DesignerSimpleChartViewModel fills one sample series for
 * the WPF designer.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Common;
using static LordeNo.Definitions.Units;
using LordeNo.Localization;
using SciChart.Charting.Model.DataSeries;
using SciChart.Data.Model;

namespace LordeNo.UI.Common
{
    public class SimpleChartViewModel : ViewModelBase
    {
        private readonly IUnit m_XUnit;
        private readonly IUnit m_YUnit;
        private readonly string m_CustomXUnitName;
        private readonly string m_CustomYUnitname;
        /// <summary>
        /// Shared by all instances. It only grows through Add until Initialize sets it back to
        /// double.MinValue.
        /// </summary>
        private static double s_MaxYValue = double.MinValue;
        private readonly ObservableCollection<IDataSeries<double, double>> m_Series = new ObservableCollection<IDataSeries<double, double>>();

        public SimpleChartViewModel(IUnit xUnit, IUnit yUnit, string customXUnitName = "", string customYUnitname = "")
            : base(string.Empty)
        {
            m_XUnit = xUnit;
            m_YUnit = yUnit;
            m_CustomXUnitName = customXUnitName;
            m_CustomYUnitname = customYUnitname;
        }

        public string XUnitLabel
        {
            // With no custom name, the localized quantity name of the unit is used, giving a label
            // of the form name [unit]. A custom name replaces only the part before the brackets.
            get { return string.Format("{0} [{1}]", (string.IsNullOrEmpty(m_CustomXUnitName) ? Localizator.GetGPP(m_XUnit.GPP) : m_CustomXUnitName), XUnitTick); }
        }

        public string YUnitLabel
        {
            get { return string.Format("{0} [{1}]", (string.IsNullOrEmpty(m_CustomYUnitname) ? Localizator.GetGPP(m_YUnit.GPP) : m_CustomYUnitname), YUnitTick); }
        }

        public string XUnitTick
        {
            get { return Localizator.GetGPPUnit(m_XUnit); }
        }

        public string YUnitTick
        {
            get { return Localizator.GetGPPUnit(m_YUnit); }
        }

        public static void Initialize()
        {
            s_MaxYValue = double.MinValue;
        }

        public IRange YRange
        {
            // Example: a largest y of 0.45 gives a range of -0.585 to 0.585.
            get { return new DoubleRange(-s_MaxYValue * 1.3, s_MaxYValue * 1.3); }
        }

        public IDataSeries<double, double> Series1
        {
            // First throws on an empty collection, and Series1Visible tells whether a series is
            // present.
            get { return m_Series.First(); }
        }

        public bool Series1Visible
        {
            get { return m_Series.Count >= 1; }
        }

        public IDataSeries<double, double> Series2
        {
            // Reading this needs at least two series, which Series2Visible reports.
            get { return m_Series.Skip(1).First(); }
        }

        public bool Series2Visible
        {
            get { return m_Series.Count >= 2; }
        }

        /// <summary>
        /// Each call appends two series. After one call, Series1 is the given series and Series2 is
        /// its mirror. A second call adds a third and fourth series, which no property exposes.
        /// </summary>
        public void Add(IDataSeries<double, double> series)
        {
            m_Series.Add(series);

            var series2 = new XyDataSeries<double, double>();
            series2.Append(series.XValues, series.YValues.Select(v => -v));
            m_Series.Add(series2);

            // The mirror copies are included, so this is the largest absolute y value over all
            // series. For example, y values of -0.6 and 0.4 give 0.6.
            s_MaxYValue = Math.Max(s_MaxYValue, m_Series.SelectMany(s => s.YValues).Max());

            OnPropertyChanged(() => Series1);
            OnPropertyChanged(() => Series1Visible);
            OnPropertyChanged(() => Series2);
            OnPropertyChanged(() => Series2Visible);
            OnPropertyChanged(() => YRange);
        }
    }

    public class DesignerSimpleChartViewModel : SimpleChartViewModel
    {
        [Obsolete("For WPF Designer Use only")]
        public DesignerSimpleChartViewModel()
        : base(FlowVelocity.MetersPerSecond2Prec, Percent.Percent2Prec)
        {
            // The largest sample value, 0.45, raises the shared maximum to at least 0.45, giving a
            // y range of at least -0.585 to 0.585.
            var series = new XyDataSeries<double, double>(4);
            series.Append(new[] { 0.5, 2, 10, 20 }, new[] { 0.45, 0.32, 0.28, 0.26 });
            Add(series);
        }
    }
}
