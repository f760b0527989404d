/*
 * Computes and caches per-series statistics and dataset totals for a DataSet, and exports them or
 * the raw data as CSV to a file or the clipboard. Statistics for a selection are calculated only
 * for series missing from the cache, then read back from the cache filtered to that selection;
 * totals are calculated once and reused. Both caches share one lock and are emptied whenever the
 * selected range raises RangeInternalChanged, so the next request recalculates for the new range.
 * Delimiter and decimal separator are read from the current configuration on every export.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;

using GPP = LordeNo.Contracts.Common.GPP;

namespace LordeNo.Logic
{
    /// <summary>
    /// Statistics is dependent on the Range settings of a <see cref="DataSet"/> - they are changed
    /// when the selected range is invalidated. For each invalidation the <see cref="DataSetSelectedRangeChanged"/>
    /// event triggers which clears the statistics and total caches.
    /// </summary>
    public class DataSetStatistics : ILogicDataSetStatistics
    {
        #region member

        private readonly DataSet m_DataSet;
        private readonly CSVExporter m_CSVExporter;
        private readonly IStatisticsCalculator m_StatisticsCalculator;
        private readonly IConfigurationManager m_ConfigManager;

        private readonly List<Statistics> m_StatisticsCache;
        private readonly List<Total> m_TotalsCache;

        private object statisticsLock = new object();

        private static readonly Source s_Log = new Source("Logic.DataSetStatistics");

        /// <summary>
        /// Series whose GPP appears in this array are dropped from every statistics request by
        /// ValidForStatistics.
        /// </summary>
        private static readonly GPP[] m_GppsInvalidForStatistics = new[]
        {
            GPP.PGA, GPP.Undef, GPP.Undef
        };

        #endregion member

        #region ctor

        public DataSetStatistics(DataSet dataSet, ILordeNoFactory factory, IConfigurationManager configManager)
        {
            m_DataSet = dataSet;

            // The cast requires the selected range to be the concrete Range type, otherwise
            // construction throws; this subscription is what ties both caches to range changes.
            var range = (Range)m_DataSet.SelectedRange;
            range.RangeInternalChanged += DataSetSelectedRangeChanged;

            m_ConfigManager = configManager;

            m_StatisticsCalculator = factory.CreateStatisticsCalculator();
            // The calculator is bound to this data set before any statistics or totals request
            // reaches it.
            m_StatisticsCalculator.Initialize(dataSet);

            m_CSVExporter = new CSVExporter(dataSet);

            m_StatisticsCache = new List<Statistics>();
            m_TotalsCache = new List<Total>();
        }

        #endregion ctor

        #region interface

        public IEnumerable<Statistics> Get(IEnumerable<ILogicDataSeries> seriesSelection)
        {
            return GetStatisticsInternal(seriesSelection);
        }

        #region Export

        public bool WriteToFile(string fileName, IEnumerable<ILogicDataSeries> seriesSelection)
        {
            var statistics = GetStatisticsInternal(seriesSelection);
            var config = m_ConfigManager.CurrentConfiguration.DataView;
            return m_CSVExporter.ExportStatistics(fileName, config.ColumnDelimiter, config.DecimalSeparator, statistics);
        }

        public bool CopyToClipboard(IEnumerable<ILogicDataSeries> seriesSelection)
        {
            var statistics = GetStatisticsInternal(seriesSelection);
            var config = m_ConfigManager.CurrentConfiguration.DataView;
            // Uses the same statistics export as WriteToFile, but with a null file name.
            return m_CSVExporter.ExportStatistics(null, config.ColumnDelimiter, config.DecimalSeparator, statistics);
        }

        #endregion Export

        #region Totals

        public IEnumerable<Total> Totals
        {
            get { return GetTotalsInternal(); }
        }

        #endregion Totals

        #region Exports

        public bool WriteCSVData(string fileName)
        {
            var config = m_ConfigManager.CurrentConfiguration.DataView;
            return m_CSVExporter.ExportData(fileName, config.ColumnDelimiter, config.DecimalSeparator, config.ChannelConfigs);
        }

        public bool CopyCSVDataToClipboard()
        {
            var config = m_ConfigManager.CurrentConfiguration.DataView;
            return m_CSVExporter.ExportData(null, config.ColumnDelimiter, config.DecimalSeparator, config.ChannelConfigs);
        }

        #endregion Exports

        #endregion interface

        #region cache helper

        private bool ValidForStatistics(ILogicDataSeries series)
        {
            return !m_GppsInvalidForStatistics.Contains(series.GPP);
        }

        private IEnumerable<Statistics> GetStatisticsInternal(IEnumerable<ILogicDataSeries> selection)
        {
            // A null selection falls back to the data set's SeriesToShow; the filtered result is
            // materialized once so the later queries do not re-run the filter.
            var selectionArray = (selection ?? m_DataSet.SeriesToShow).Where(ValidForStatistics).ToArray();
            // cachedSeries holds the selected series that have no cache entry yet; entries match
            // through SeriesEqual by channel ID and LoggerColId, not by reference.
            var cachedSeries = selectionArray.Where(s => m_StatisticsCache.All(c => !SeriesEqual(c.Series, s))).ToArray();

            // Calculate statistics for all series not yet cached
            if (cachedSeries.Any())
            {
                // The calculation, the add and the final read are locked, but the check is not, so
                // a concurrent range change can clear the cache between the check and the return.
                lock (statisticsLock)
                {
                    var calculated = m_StatisticsCalculator.CalculateStatistics(cachedSeries);
                    m_StatisticsCache.AddRange(calculated);
                }
            }

            lock (statisticsLock)
            {
                // Returns a copy ordered by channel ID, then by the series' position in the
                // selection; for example, a selection of series on channels 3 and 1 yields the
                // channel 1 entries first.
                return m_StatisticsCache.Where(c => selectionArray.Any(s => SeriesEqual(c.Series, s))).OrderBy(s => s.Series.Channel.ChannelID).
                        ThenBy(s => Array.IndexOf(selectionArray, s.Series)).ToList();
            }
        }

        private bool SeriesEqual(ILogicDataSeries series1, ILogicDataSeries series2)
        {
            // Two series count as the same cache key when both channel ID and LoggerColId agree.
            return series1.Channel.ChannelID == series2.Channel.ChannelID && series1.LoggerColId == series2.LoggerColId;
        }

        #endregion cache helper

        #region totals cache helper

        private IEnumerable<Total> GetTotalsInternal()
        {
            lock (statisticsLock)
            {
                // Totals are calculated only while the cache is empty; if the calculator returns
                // no totals, every read recalculates.
                if (!m_TotalsCache.Any())
                    m_TotalsCache.AddRange(m_StatisticsCalculator.CalculateTotals());
                // A copy is returned so a later range change that clears the cache does not alter
                // what a caller holds.
                return m_TotalsCache.ToList();
            }
        }

        #endregion totals cache helper

        #region event

        private void DataSetSelectedRangeChanged()
        {
            lock (statisticsLock)
            {
                // Clearing both lists under the shared lock makes the next Get, export or Totals
                // call recalculate for the new range.
                m_StatisticsCache.Clear();
                m_TotalsCache.Clear();
            }
        }

        #endregion event
    }
}
