using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

using SciChart.Charting.Model.DataSeries;

using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Diagram entry showing the statistics of a series per data set as box plot
    /// </summary>
    public class DiagramEntryDiagnosticViewModel : DiagramEntryBaseViewModel
    {
        #region Members

        private List<BoxPoint> m_Points;
        private double m_IndexOffset;

        #endregion // Members

        #region ctor

        /// <summary>
        /// Initializes an instance of the DiagramEntryDiagnosticViewModel class
        /// </summary>
        /// <param name="series">The source for the binding data</param>
        /// <param name="quality">flag to define if dataseries respects the data quality</param>
        /// <param name="indexOffset">diagnostic data for the padded data sets never has double values but the chart would map them to 2, 4, 6, etc which would cause a shift
        /// therefore we add an offset which emulates that we would get double values</param>
        public DiagramEntryDiagnosticViewModel(SeriesOfMeasurementViewModel series, bool quality, double indexOffset)
            : base(series, true, quality)
        {
            // Provisional empty series so DataSeries is not null while the points are built;
            // SetSeries replaces it.
            this.DataSeries = new DiagnosticsSeriesViewModel<double, double>(series);
            this.GapsSeries = new XyDataSeries<double, double>(0);
            m_IndexOffset = indexOffset;
            this.DataSeries.Clear();
            this.GapsSeries.Clear();
            m_Points = new List<BoxPoint>();

            // The position in the sorted sets becomes the box index, so the same sort order gives
            // the same X slots.
            int index = 0;
            foreach (DataSetViewModel dataSet in this.ActiveAndNonCompareSetsSorted)
            {
                BoxPoint point = this.GetStatistics(series, index, dataSet);
                m_Points.Add(point);
                index++;
            }

            this.SetSeries(series);
            this.SetColor();
        }

        #endregion // ctor

        #region Properties

        /// <summary>
        /// Holds the data series
        /// </summary>
        public BoxPlotDataSeries<double, double> DataSeries { get; private set; }

        /// <summary>
        /// Holds the gaps data series
        /// </summary>
        public IXyDataSeries<double, double> GapsSeries { get; private set; }

        /// <summary>
        /// Gets the color of the series
        /// </summary>
        public System.Windows.Media.Color LineColor { get; private set; }

        public override double YMin
        {
            get
            {
                // With no boxes at all the axis range falls back to zero.
                if (!this.DataSeries.HasValues) return 0;
                var values = this.DataSeries.MinimumValues.Where(v => !double.IsNaN(v));
                // Every box is a gap, so there is no real minimum; NaN lets the caller tell this
                // apart from zero.
                if (!values.Any()) return double.NaN;
                return values.Min();
            }
        }

        public override double YMax
        {
            get
            {
                // With no boxes at all the axis range falls back to zero.
                if (!this.DataSeries.HasValues) return 0;
                var values = this.DataSeries.MaximumValues.Where(v => !double.IsNaN(v));
                // Every box is a gap, so there is no real maximum; NaN lets the caller tell this
                // apart from zero.
                if (!values.Any()) return double.NaN;
                return values.Max();
            }
        }

        #endregion // Properties

        #region Public Methods

        /// <summary>
        /// Updates the invalid Y values for all BoxPoints with a value of <c>placeHolderYValue</c>
        /// </summary>
        /// <param name="placeHolderYValue">The value of the placeholders</param>
        public void UpdateInvalidYValues(double placeHolderYValue)
        {
            // Nothing to redraw when every box holds data.
            if (m_Points.All(p => p.State == BoxPoint.BoxPointState.Valid))
            {
                return;
            }

            foreach (var point in m_Points)
            {
                if (point.State != BoxPoint.BoxPointState.Valid)
                {
                    // Gaps have no statistics of their own, so they share one caller-chosen
                    // height, for example the middle of the visible axis range.
                    point.SetInvalidYValue(placeHolderYValue);
                }
            }

            // Rebuilt so the gap markers move to the new placeholder height.
            this.SetGapSeries();
        }

        #endregion // Public Methods

        #region Private Methods

        private BoxPoint GetStatistics(SeriesOfMeasurementViewModel seriesVm, int index, DataSetViewModel dataSet)
        {
            // Shifts the X position by the offset; for example index 2 with offset 0.5 is placed
            // at 2.5.
            double dataIndex = index + m_IndexOffset;

            string channel = seriesVm.Channel.ChannelId;
            ELoggerCol property = seriesVm.Property.MeasurementProperty;

            // The reference series comes from the active data set, and its unit and difference
            // flag are used to convert the compared set's values.
            SeriesOfMeasurementViewModel oldSeries =
                this.ActiveDataSet.MeasurementSeries.FirstOrDefault(
                    s => s.Channel.ChannelId == channel && s.Property.MeasurementProperty == property);
            SeriesOfMeasurementViewModel newSeries =
                dataSet.MeasurementSeries.FirstOrDefault(
                    s => s.Channel.ChannelId == channel && s.Property.MeasurementProperty == property);

            // A data set without this channel and property becomes an empty box, which is shown as
            // a gap.
            if (oldSeries == null || newSeries == null)
            {
                return new BoxPoint(index, dataIndex);
            }

            var models = new List<ILogicDataSeries> { newSeries.SeriesModel };
            var statistics = dataSet.DataSet.Statistics.Get(models);
            // Exactly one model is passed in, so the first entry holds its statistics.
            var stats = statistics.First();
            var unit = oldSeries.SeriesModel.Unit;
            double minimum = unit.FromDefaultValue(stats.MinValue, oldSeries.SeriesModel.IsDifferenceSeries);
            double maximum = unit.FromDefaultValue(stats.MaxValue, oldSeries.SeriesModel.IsDifferenceSeries);
            double mean = unit.FromDefaultValue(stats.Mean, oldSeries.SeriesModel.IsDifferenceSeries);
            // A spread is a difference of values, so it is always converted as a difference
            // series, which applies no offset.
            double stddev = unit.FromDefaultValue(stats.StdDeviation, true);

            return new BoxPoint(index, dataIndex, minimum, mean, stddev, maximum)
            {
                StartTime = stats.CalculationBegin,
                EndTime = stats.CalculationEnd,
                Points = stats.Points,
                ValidPoints = stats.ValidPoints
            };
        }

        /// <summary>
        /// Sets the current series to the dataseries
        /// </summary>
        /// <param name="seriesVm">The series to select</param>
        private void SetSeries(SeriesOfMeasurementViewModel seriesVm)
        {
            this.SetDataSeries(seriesVm);
            this.SetGapSeries();
        }

        /// <summary>
        /// Resets the data series to a new <paramref name="seriesVm"/> series
        /// </summary>
        /// <param name="seriesVm">The series to select</param>
        private void SetDataSeries(SeriesOfMeasurementViewModel seriesVm)
        {
            var interval = new DiagnosticsSeriesViewModel<double, double>(seriesVm);
            interval.Points = m_Points;
            if (m_Points.Any())
            {
                // Each column is taken from m_Points in the same order, so the values of one box
                // stay aligned.
                interval.Append(
                    m_Points.Select(x => x.Index),
                    m_Points.Select(x => x.Median),
                    m_Points.Select(x => x.Minimum),
                    m_Points.Select(x => x.LowerQuartile),
                    m_Points.Select(x => x.UpperQuartile),
                    m_Points.Select(x => x.Maximum));
            }

            this.DataSeries = interval;
            this.OnPropertyChanged(() => this.DataSeries);
        }

        /// <summary>
        /// Resets the gaps series to the invalid points
        /// </summary>
        private void SetGapSeries()
        {
            var interval = new XyDataSeries<double, double>(0);

            // Only points marked Invalid are drawn as gaps; any other state that is not Valid is
            // left out here.
            var invalidPoints = m_Points.Where(p => p.State == BoxPoint.BoxPointState.Invalid);
            if (invalidPoints.Any())
            {
                interval.Append(
                    invalidPoints.Select(x => x.Index),
                    invalidPoints.Select(x => x.InvalidYValue));
            }

            this.GapsSeries = interval;
            this.OnPropertyChanged(() => this.GapsSeries);
        }

        /// <summary>
        /// Loads the color and converts it into <see cref="System.Windows.Media.Color"/> class
        /// </summary>
        private void SetColor()
        {
            string channel = this.Series.Channel.ChannelId;
            ELoggerCol property = this.Series.Property.MeasurementProperty;
            IColorSchemeConfig colorConfig = CurrentConfig.GlobalConfig.GlobalColorScheme;

            // Lookup order is an exact channel and property match, then the channel's Value
            // colour, then any colour for the channel, then dark red.
            IColorConfig selectedColor = colorConfig.Colors
                .FirstOrDefault(c => c.Channel == channel && c.PropertyLoggerColId == (uint)property);

            if (selectedColor == null)
            {
                selectedColor = colorConfig.Colors.FirstOrDefault(c => c.Channel == channel && c.PropertyLoggerColId == (uint)ELoggerCol.PMRMom);
            }

            if (selectedColor == null)
            {
                selectedColor = colorConfig.Colors.FirstOrDefault(c => c.Channel == channel);
            }

            this.LineColor = selectedColor != null ? selectedColor.LineColor : Colors.DarkRed;
        }

        #endregion // Private Methods
    }
}
