/*
 * Computes statistics and totals over the selected time range of the data set given to Initialize,
 * which must be called first because both public calculations read m_LogicDataSet directly.
 * CalculateStatistics takes min, max, mean and population standard deviation per shown series. It
 * then overwrites relative path-difference statistics with ratios built from their absolute and
 * mean counterparts. CalculateTotals brackets the range with point indexes and subtracts the first
 * valid counter value from the last valid one. The constructor fixes the full path-difference
 * mapping, and CalculateStatistics narrows it once per Initialize into m_PDRs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Logic.Calculation
{
    public class StatisticsCalculator : IStatisticsCalculator
    {
        private static readonly Source s_Log = new Source("Logic.Calculation.StatisticsCalculator");
        private ILogicDataSet m_LogicDataSet;
        /// <summary>
        /// Every relative path difference paired with its mean and absolute definitions, built once
        /// in the constructor and independent of any data set.
        /// </summary>
        private List<PDRMapping> m_AllPDRs;
        /// <summary>
        /// Subset of m_AllPDRs whose relative column is among the shown series. Null means it has
        /// not been computed for the current data set yet; CalculateStatistics fills it lazily and
        /// Initialize clears it.
        /// </summary>
        private List<PDRMapping> m_PDRs = null;

        public StatisticsCalculator()
        {
            m_LogicDataSet = null;

            m_AllPDRs = new List<PDRMapping>();
            // Pairs each relative definition with the first Mean and the first Absolute definition
            // that share its SourceLoggerCol. The cast to a nullable struct makes FirstOrDefault
            // yield null when nothing matches, rather than a default-filled definition.
            foreach(SPathDifferenceDefinition pdr in PathDifferences.AvailablePathDifferences.Where(oneElem => oneElem.Type == EPathDifferenceType.Relative))
            {
                m_AllPDRs.Add(new PDRMapping()
                {
                    PDR = pdr,
                    PM = PathDifferences.AvailablePathDifferences.Where(oneElem => ( oneElem.Type == EPathDifferenceType.Mean && oneElem.SourceLoggerCol == pdr.SourceLoggerCol )).Cast<SPathDifferenceDefinition?>().FirstOrDefault(),
                    PDA = PathDifferences.AvailablePathDifferences.Where(oneElem => ( oneElem.Type == EPathDifferenceType.Absolute && oneElem.SourceLoggerCol == pdr.SourceLoggerCol )).Cast<SPathDifferenceDefinition?>().FirstOrDefault()
                });
            }
        }

        public void Initialize(ILogicDataSet logicDataSet)
        {
            m_LogicDataSet = logicDataSet;
            // Cleared so the next CalculateStatistics rebuilds the filter against the new data
            // set's SeriesToShow.
            m_PDRs = null;
        }

        public IEnumerable<Statistics> CalculateStatistics(IEnumerable<ILogicDataSeries> dataSeriesForStatistics)
        {
            if(!m_LogicDataSet.Points.Any())
            {
                return Enumerable.Empty<Statistics>();
            }
            // Materialised once, because SeriesToShow is enumerated again for every mapping and
            // every series below.
            ILogicDataSeries[] seriesToShow = m_LogicDataSet.SeriesToShow as ILogicDataSeries[] ?? m_LogicDataSet.SeriesToShow.ToArray();
            if(m_PDRs == null)
            {
                // Computed only on the first call after Initialize, so later changes to
                // SeriesToShow are not reflected until Initialize runs again.
                m_PDRs = new List<PDRMapping>(m_AllPDRs.Where(mapping => (seriesToShow.Any(oneElem => oneElem.LoggerColId == mapping.PDR.PathDiffLoggerCol))));
            }
            var calcMeanVariance = new List<ILogicDataSeries>();
            var statistics = new List<Statistics>();
            DateTime startTime = m_LogicDataSet.SelectedRangeStartTime;
            DateTime endTime = m_LogicDataSet.SelectedRangeEndTime;
            // Both range ends are inclusive.
            IDataPoint[] pointsWithinTime = m_LogicDataSet.Points.Where(point => point.DateTime >= startTime && point.DateTime <= endTime).ToArray();
            foreach(ILogicDataSeries series in seriesToShow)
            {
                // A series is kept directly when the request holds an entry with the same logger
                // column and channel ID. Otherwise only calculation channels are considered, and
                // only as helpers for the derived ratios below.
                if(!dataSeriesForStatistics.Any(oneElem => (oneElem.LoggerColId == series.LoggerColId) && (oneElem.Channel.ChannelID == series.Channel.ChannelID)))
                {
                    //if series is not part of dataSeriesForStatistics (previously calculated statistics) maybe we can calculate
                    if(series.Channel.ChannelType != EChannelType.Calculation)
                    {
                        continue;
                    }
                    //calculate derived values: Mean / SDV only
                    if(!m_PDRs.Any(oneElem =>
                    {
                        // The relative series must be requested, matched on logger column only.
                        // The candidate then qualifies if it is that mapping's mean or absolute
                        // series.
                        if(dataSeriesForStatistics.Any(o => o.LoggerColId == oneElem.PDR.PathDiffLoggerCol))
                        {
                            if((oneElem.PM != null) && (oneElem.PM.Value.PathDiffLoggerCol == series.LoggerColId))
                                return true;
                            return (oneElem.PDA != null) && (oneElem.PDA.Value.PathDiffLoggerCol == series.LoggerColId);
                        }
                        return false;
                    }))
                    {
                        continue;
                    }
                    // Helper series get full statistics so the ratios can use them, and are
                    // removed again before returning.
                    calcMeanVariance.Add(series);
                }
                statistics.Add(new Statistics(series, startTime, endTime));
            }

            // Each iteration writes only its own Statistics object and reads the shared
            // pointsWithinTime array.
            Parallel.ForEach(statistics, (statistic, state) =>
                                         {
                                             // Extreme start values so the first valid value
                                             // replaces both. double.MinValue is the most negative
                                             // finite double, not the smallest positive one.
                                             statistic.MinValue = double.MaxValue;
                                             statistic.MaxValue = double.MinValue;
                                             // Points counts every point in the range whatever its
                                             // state; ValidPoints counts only the Valid ones.
                                             statistic.Points = pointsWithinTime.Length;
                                             int id = statistic.Series.Id;
                                             double total = 0;
                                             foreach(IDataPoint point in pointsWithinTime)
                                             {
                                                 // Series.Id is the index into each point's States
                                                 // and Values arrays.
                                                 if(point.States[id] == ELogValueState.Valid)
                                                 {
                                                     double value = point.Values[id];
                                                     ++statistic.ValidPoints;
                                                     total += value;
                                                     if(value < statistic.MinValue)
                                                     {
                                                         statistic.MinValue = value;
                                                         statistic.MinValueTime = point.DateTime;
                                                     }
                                                     if(value > statistic.MaxValue)
                                                     {
                                                         statistic.MaxValue = value;
                                                         statistic.MaxValueTime = point.DateTime;
                                                     }
                                                 }
                                             }
                                             if(statistic.ValidPoints != 0)
                                             {
                                                 statistic.Mean = total / statistic.ValidPoints;
                                                 statistic.MinMaxDiffValue = statistic.MaxValue - statistic.MinValue;

                                                 // A second pass gives the population variance,
                                                 // dividing by N rather than N-1. For values 2, 4 and
                                                 // 6 the mean is 4 and the squared differences 4, 0
                                                 // and 4 sum to 8. 8/3 ≈ 2.667, so the deviation is ≈
                                                 // 1.633.
                                                 double totalVar = 0;
                                                 foreach(IDataPoint point in pointsWithinTime)
                                                 {
                                                     if(point.States[id] == ELogValueState.Valid)
                                                     {
                                                         double diffTemp = point.Values[id] - statistic.Mean;
                                                         totalVar += diffTemp * diffTemp;
                                                     }
                                                 }
                                                 statistic.StdDeviation = Math.Sqrt(totalVar / statistic.ValidPoints);
                                             }
                                             else
                                             {
                                                 // With no valid point every figure is NaN;
                                                 // MinValueTime and MaxValueTime are left as they
                                                 // were.
                                                 statistic.Mean = double.NaN;
                                                 statistic.MinMaxDiffValue = double.NaN;
                                                 statistic.MinValue = double.NaN;
                                                 statistic.MaxValue = double.NaN;
                                                 statistic.StdDeviation = double.NaN;
                                             }
                                         });

            //calculate derived statistics
            foreach(PDRMapping pdrMapping in m_PDRs)
            {
                //valid pda
                if(pdrMapping.PDA != null)
                {
                    //valid pm
                    if(pdrMapping.PM != null)
                    {
                        // Matching is on logger column only, so with several channels the first
                        // matching statistic is used. Mean and deviation are set to NaN first and
                        // stay NaN unless both helper statistics are found.
                        Statistics statisticPdrDiff = statistics.FirstOrDefault(oneElem => (oneElem.Series.LoggerColId == pdrMapping.PDR.PathDiffLoggerCol));
                        if(statisticPdrDiff != null)
                        {
                            statisticPdrDiff.Mean = double.NaN;
                            statisticPdrDiff.StdDeviation = double.NaN;

                            Statistics statisticPdaDiff = statistics.FirstOrDefault(oneElem => (oneElem.Series.LoggerColId == pdrMapping.PDA.Value.PathDiffLoggerCol));
                            Statistics statisticPmDiff = statistics.FirstOrDefault(oneElem => (oneElem.Series.LoggerColId == pdrMapping.PM.Value.PathDiffLoggerCol));
                            if(statisticPdaDiff != null && statisticPmDiff != null)
                            {
                                // Both figures are scaled by the mean series' mean as a
                                // percentage. Absolute mean 2 and deviation 0.5 over a mean of 50
                                // give 4 and 1.
                                statisticPdrDiff.Mean = statisticPdaDiff.Mean / statisticPmDiff.Mean * 100;
                                statisticPdrDiff.StdDeviation = statisticPdaDiff.StdDeviation / statisticPmDiff.Mean * 100;
                            }
                        }
                    }
                }
            }

            //delete derivative signals
            foreach(ILogicDataSeries series in calcMeanVariance)
            {
                // Helpers are located by logger column alone, removing the first statistic with
                // that column.
                Statistics statistic = statistics.FirstOrDefault(oneElem => (oneElem.Series.LoggerColId == series.LoggerColId));
                statistics.Remove(statistic);
            }

            return statistics;
        }

        public IEnumerable<Total> CalculateTotals()
        {
            var totals = new List<Total>();
            // An empty point set yields an empty list, before any index lookup on First or Last.
            if(!m_LogicDataSet.Points.Any())
            {
                return totals;
            }
            //these are indexes in DataAvail!
            int startIndex = CalculateStartIndexFromTime(m_LogicDataSet.SelectedRangeStartTime);
            // Start is the first point at or after the range start, and end is the last point at
            // or before the range end. With points at 0, 10 and 20 and a range of 12 to 18, start
            // is 2 and end is 1, so no totals are produced.
            int endIndex = CalculateEndIndexFromTime(m_LogicDataSet.SelectedRangeEndTime);
            // -1 means no pair of neighbouring points brackets the time, which can only happen
            // when Points is not in ascending time order. A start after the end means no point
            // lies within the range.
            if(startIndex == -1 || endIndex == -1 || startIndex > endIndex)
            {
                return totals;
            }

            foreach(TotalDefinition totalDef in Totals.AvailableTotals)
            {
                // A total is produced per definition and device channel only when that channel has
                // the flow series and at least one of the positive or negative series.
                foreach(string channel in Channels.DeviceChannels)
                {
                    //do we have a CSV file associated for the total?
                    if(!m_LogicDataSet.Series.Any(oneElem => ((oneElem.LoggerColId == totalDef.FlowLoggerCol) && (oneElem.Channel.ChannelID == channel))))
                    {
                        continue;
                    }
                    ILogicDataSeries positiveSeries = m_LogicDataSet.Series.FirstOrDefault(oneElem => ( oneElem.LoggerColId == totalDef.PositivLoggerCol && oneElem.Channel.ChannelID == channel ));
                    ILogicDataSeries negativeSeries = m_LogicDataSet.Series.FirstOrDefault(oneElem => ( oneElem.LoggerColId == totalDef.NegativeLoggerCol && oneElem.Channel.ChannelID == channel ));
                    if(positiveSeries == null && negativeSeries == null)
                    {
                        continue;
                    }
                    // The total's times are those of the bracketing points, not the requested
                    // range ends.
                    var total = new Total(totalDef, channel, m_LogicDataSet.Points.ElementAt(startIndex).DateTime, m_LogicDataSet.Points.ElementAt(endIndex).DateTime);
                    totals.Add(total);

                    if(positiveSeries != null)
                    {
                        total.TotalPositive = CalculateTotalValue(positiveSeries.Id, startIndex, endIndex);
                    }
                    if(negativeSeries != null)
                    {
                        total.TotalNegative = CalculateTotalValue(negativeSeries.Id, startIndex, endIndex);
                    }


                    // The overall figure is positive minus negative, set only when neither side is
                    // NaN.
                    if(!(Double.IsNaN(total.TotalPositive) || Double.IsNaN(total.TotalNegative)))
                    {
                        total.TotalOverall = total.TotalPositive - total.TotalNegative;
                    }

                }
            }

            return totals;
        }

        /// <summary>
        /// Walks inward from both ends to the first and the last Valid point for the series and
        /// returns the later value minus the earlier one. Valid values of 100 at the first point
        /// and 130 at the last give 30. With no valid point in the range, firstIndex reaches
        /// endIndex on an invalid point and NaN results.
        /// </summary>
        private double CalculateTotalValue(int id, int startIndex, int endIndex)
        {
            IEnumerable<IDataPoint> dataPoints = m_LogicDataSet.Points;
            int firstIndex = startIndex;
            int lastIndex = endIndex;
            while(firstIndex < endIndex && dataPoints.ElementAt(firstIndex).States[id] != ELogValueState.Valid)
            {
                ++firstIndex;
            }
            while(dataPoints.ElementAt(lastIndex).States[id] != ELogValueState.Valid && lastIndex > firstIndex)
            {
                --lastIndex;
            }
            if(dataPoints.ElementAt(firstIndex).States[id] != ELogValueState.Valid || dataPoints.ElementAt(lastIndex).States[id] != ELogValueState.Valid)
            {
                //single point or no valid point
                return Double.NaN;
            }
            return dataPoints.ElementAt(lastIndex).Values[id] - dataPoints.ElementAt(firstIndex).Values[id];
        }

        /// <summary>
        /// Returns i where time lies in [t(i), t(i+1)). With points at 0, 10 and 20, a time of 15
        /// or 10 gives 1, and any time at or past 20 gives the last index.
        /// </summary>
        private int CalculateEndIndexFromTime(DateTime time)
        {
            if(m_LogicDataSet == null)
            {
                return 0;
            }
            IEnumerable<IDataPoint> dataPoints = m_LogicDataSet.Points;
            // Times at or before the first point map to index 0, so a range ending before the data
            // still brackets the first point.
            if(time <= dataPoints.First().DateTime)
            {
                return 0;
            }
            if(time >= dataPoints.Last().DateTime)
            {
                return dataPoints.Count() - 1;
            }
            //end point!  
            for(int i = 0; i < (dataPoints.Count() - 1); ++i)
            {
                if(time >= dataPoints.ElementAt(i).DateTime && time < dataPoints.ElementAt(i + 1).DateTime)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns i+1 where time lies in (t(i), t(i+1)], which is the first point not earlier than
        /// time. With points at 0, 10 and 20, a time of 15 gives 2 and a time of 10 gives 1.
        /// </summary>
        private int CalculateStartIndexFromTime(DateTime time)
        {
            if(m_LogicDataSet == null)
            {
                return 0;
            }
            IEnumerable<IDataPoint> dataPoints = m_LogicDataSet.Points;
            if(time <= dataPoints.First().DateTime)
            {
                return 0;
            }
            if(time >= dataPoints.Last().DateTime)
            {
                return dataPoints.Count() - 1;
            }
            for(int i = 0; i < (dataPoints.Count() - 1); ++i)
            {
                if(time > dataPoints.ElementAt(i).DateTime && time <= dataPoints.ElementAt(i + 1).DateTime)
                {
                    return i + 1;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// A relative path difference with its optional mean (PM) and absolute (PDA) counterparts. Each
    /// of these is null when no definition shares the relative one's source logger column.
    /// </summary>
    public class PDRMapping
    {
        public SPathDifferenceDefinition PDR { get; set; }

        public SPathDifferenceDefinition? PM { get; set; }

        public SPathDifferenceDefinition? PDA { get; set; }
    }
}
