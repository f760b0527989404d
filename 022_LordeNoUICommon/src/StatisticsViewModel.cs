/*
 * Copies one Statistics record into bindable read-only values and links it to the matching
 * measurement series of ActiveDataSet.
 */
using System;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    public class StatisticsViewModel : SelectionViewModelBase
    {
        public SeriesOfMeasurementViewModel Series
        {
            get;
            private set;
        }

        public int Points
        {
            get;
            private set;
        }

        public int ValidPoints
        {
            get;
            private set;
        }

        public double Mean
        {
            get;
            private set;
        }

        public double StdDeviation
        {
            get;
            private set;
        }

        public double MinValue
        {
            get;
            private set;
        }

        public DateTime MinValueTime
        {
            get;
            private set;
        }

        public double MaxValue
        {
            get;
            private set;
        }

        public DateTime MaxValueTime
        {
            get;
            private set;
        }

        public double DiffMaxMin
        {
            get;
            private set;
        }

        public StatisticsViewModel(Statistics statistic) : base(string.Empty)
        {
            // A null statistic leaves every property at its default: Series null, numbers zero,
            // times DateTime.MinValue.
            if (statistic == null)
                return;

            // Rows are matched by comparing each series' IndexInDataSeries with the statistic's
            // Series.Id, and the first match wins.
            var series = ActiveDataSet.MeasurementSeries.FirstOrDefault(oneElem => oneElem.IndexInDataSeries == statistic.Series.Id);

            // Without a match the statistic's numbers are discarded too, so the row shows defaults
            // rather than values without a series.
            if (series == null)
                return;

            Series = series;
            Points = statistic.Points;
            ValidPoints = statistic.ValidPoints;
            Mean = statistic.Mean;
            StdDeviation = statistic.StdDeviation;
            MinValue = statistic.MinValue;
            MinValueTime = statistic.MinValueTime;
            MaxValue = statistic.MaxValue;
            MaxValueTime = statistic.MaxValueTime;
            // Copied as delivered in MinMaxDiffValue, not recomputed from MaxValue and MinValue.
            DiffMaxMin = statistic.MinMaxDiffValue;
        }
    }
}
