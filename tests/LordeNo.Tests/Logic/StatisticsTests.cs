/*
 * Tests of the statistics and totals of a loaded data set. Measurements builds a .fluxus file
 * whose series start at Measurements.Start with samples one second apart, and loads it as an
 * ILogicDataSet. SeriesOf picks a series by channel and logger column. dataSet.Statistics then
 * gives per-series statistics, totals from counter columns over the selected range, and CSV output
 * shaped by the data view configuration.
 */
using System;
using System.IO;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using Xunit;
using Statistics = LordeNo.Contracts.Logic.Statistics;

namespace LordeNo.Tests.Logic
{
    /// <summary>Statistics and totals of a data set (StatisticsCalculator through DataSetStatistics).</summary>
    public class StatisticsTests
    {
        private static ILogicDataSeries SeriesOf(ILogicDataSet dataSet, string channel, ELoggerCol column)
        {
            // Single throws when no series, or more than one, matches the channel and column.
            return dataSet.Series.Single(s => s.Channel.ChannelID == channel && s.LoggerColId == column);
        }

        [Fact]
        public void StatisticsOfAKnownSeries()
        {
            var dataSet = Measurements.LoadDataSet(Measurements.File(".fluxus", 1, 0, 1.0, 4.0, 2.0, 3.0));
            var series = SeriesOf(dataSet, "A", ELoggerCol.VolumeFlow);

            // Values 1, 4, 2 and 3 at one-second steps give a minimum of 1 at the start, a maximum
            // of 4 one second later, a range of 3 and a mean of 10 / 4 = 2.5.
            Statistics statistics = dataSet.Statistics.Get(new[] { series }).Single();

            Assert.Equal(4, statistics.Points);
            Assert.Equal(4, statistics.ValidPoints);
            Assert.Equal(1.0, statistics.MinValue);
            Assert.Equal(Measurements.Start, statistics.MinValueTime);
            Assert.Equal(4.0, statistics.MaxValue);
            Assert.Equal(Measurements.Start.AddSeconds(1), statistics.MaxValueTime);
            Assert.Equal(3.0, statistics.MinMaxDiffValue);
            Assert.Equal(2.5, statistics.Mean);
            // Population deviation: sqrt(5 / 4).
            Assert.Equal(Math.Sqrt(1.25), statistics.StdDeviation, 10);
        }

        [Fact]
        public void PathDifferenceRatioIsTheAbsoluteMeanOverThePathMean()
        {
            var file = Measurements.File(".fluxus", 2, 0,
                new Measurements.Series(0, ELoggerCol.FlowVelocity, 3, 3, 5, 5),
                new Measurements.Series(1, ELoggerCol.FlowVelocity, 1, 1, 3, 3));
            var dataSet = Measurements.LoadDataSet(file);
            // The path difference series sit on channel S and come from the flow velocities of
            // channels A and B.
            var pdr = SeriesOf(dataSet, "S", ELoggerCol.PDRVelocity);
            var pm = SeriesOf(dataSet, "S", ELoggerCol.PMVelocity);
            var pda = SeriesOf(dataSet, "S", ELoggerCol.PDAVelocity);

            var pdrOnly = dataSet.Statistics.Get(new[] { pdr }).Single();
            // The differences are 2 at every sample, and the path means are 2, 2, 4 and 4, with a
            // mean of 3. The expected 2 / 3 * 100 with zero deviation means one ratio over the
            // whole range, since per-sample ratios of 100, 100, 50 and 50 would vary.
            Assert.Equal(2.0 / 3.0 * 100, pdrOnly.Mean, 10);
            Assert.Equal(0, pdrOnly.StdDeviation, 10);

            var all = dataSet.Statistics.Get(new[] { pm, pda }).ToArray();
            // The PM mean is (2 + 2 + 4 + 4) / 4 = 3, and the PDA mean is |3 - 1| = |5 - 3| = 2.
            Assert.Equal(3.0, all.Single(s => s.Series.LoggerColId == ELoggerCol.PMVelocity).Mean);
            Assert.Equal(2.0, all.Single(s => s.Series.LoggerColId == ELoggerCol.PDAVelocity).Mean);
        }

        [Fact]
        public void TotalsAreTheCounterDifferencesOverTheRange()
        {
            var file = Measurements.File(".fluxus", 1, 0,
                new Measurements.Series(0, ELoggerCol.VolumeFlow, 1, 1, 1),
                new Measurements.Series(0, ELoggerCol.VolumePos, 100, 130, 160),
                new Measurements.Series(0, ELoggerCol.VolumeNeg, 5, 5, 7));
            var dataSet = Measurements.LoadDataSet(file);

            var total = dataSet.Statistics.Totals.Single(t => t.Channel == "A");

            // Totals are counter differences from the first to the last sample: positive 160 - 100
            // = 60, negative 7 - 5 = 2, and overall 60 - 2 = 58.
            Assert.Equal(60, total.TotalPositive);
            Assert.Equal(2, total.TotalNegative);
            Assert.Equal(58, total.TotalOverall);
        }

        [Fact]
        public void ARangeBetweenTwoSamplesHasNoTotals()
        {
            var file = Measurements.File(".fluxus", 1, 0,
                new Measurements.Series(0, ELoggerCol.VolumeFlow, 1, 1, 1),
                new Measurements.Series(0, ELoggerCol.VolumePos, 100, 130, 160));
            var dataSet = Measurements.LoadDataSet(file);

            // As the device data selection hands its selected range to the data set.
            ((LordeNo.Logic.DataSet)dataSet).SelectedRange.Set(Measurements.Start.AddSeconds(0.2), Measurements.Start.AddSeconds(0.8));

            Assert.Empty(dataSet.Statistics.Totals);
        }

        [Fact]
        public void StatisticsAndDataAreWrittenAsCsvWithTheConfiguredDelimiterAndSeparator()
        {
            var dataSet = Measurements.LoadDataSet(Measurements.File(".fluxus", 1, 0, 1.5, 2.5));
            var series = SeriesOf(dataSet, "A", ELoggerCol.VolumeFlow);
            var statisticsFile = Path.GetTempFileName();
            var dataFile = Path.GetTempFileName();
            // The data view configuration of the Logic's configuration manager: ';' and a decimal comma.
            var config = TestFactory.LastFactory.Config.CurrentConfiguration.DataView;
            // Both files below are written with these settings.
            config.ColumnDelimiter = ";";
            config.DecimalSeparator = ",";

            Assert.True(dataSet.Statistics.WriteToFile(statisticsFile, new[] { series }));
            Assert.True(dataSet.Statistics.WriteCSVData(dataFile));

            var statisticsLine = File.ReadAllLines(statisticsFile)[1].Split(';');
            Assert.Equal("A", statisticsLine[0]);
            Assert.Equal("2", statisticsLine[12]);
            var dataLines = File.ReadAllLines(dataFile);
            // The data file holds a header line and one line per sample, so two samples give three
            // lines.
            Assert.Equal(3, dataLines.Length);
            // The second sample, one second after Measurements.Start, is written with the decimal
            // comma as 2,5.
            Assert.Equal(new[] { "", "2024-03-01 12:00:01", "2,5" }, dataLines[2].Split(';'));
        }
    }
}
