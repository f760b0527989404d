using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.UI;

namespace LordeNo.Logic
{
    /// <summary>
    /// Writes the statistics or the points of a data set as text, one line per row, with the
    /// configured column delimiter ("TAB", "SPACE" or the character itself) and decimal separator
    /// (empty: a point). A null file name puts the text on the clipboard instead.
    /// </summary>
    internal class CSVExporter
    {
        private static readonly Source s_Log = new Source("Logic.CSVExporter");

        private readonly DataSet m_DataSet;

        public CSVExporter(DataSet dataSet)
        {
            m_DataSet = dataSet;
        }

        /// <summary>
        /// One line per statistics entry, after a header line with the field names.
        /// </summary>
        public bool ExportStatistics(string fileName, string columnDelimiter, string decimalSeparator, IEnumerable<Statistics> statistics)
        {
            string delimiter = GetDelimiter(columnDelimiter);
            var text = new StringBuilder();
            text.AppendLine(string.Join(delimiter, "Channel", "Series", "Unit", "CalculationBegin", "CalculationEnd", "Points", "ValidPoints",
                                        "MinValue", "MinValueTime", "MaxValue", "MaxValueTime", "MinMaxDiffValue", "Mean", "StdDeviation"));

            foreach (Statistics entry in statistics)
            {
                var unit = entry.Series.Unit;
                Func<double, string> value = v => FormatValue(unit == null ? v : unit.FromDefaultValue(v), decimalSeparator);
                text.AppendLine(string.Join(delimiter,
                                            entry.Series.Channel.ChannelID,
                                            entry.Series.Description,
                                            unit == null ? string.Empty : Localizator.GetGPPUnit(unit),
                                            FormatTime(entry.CalculationBegin),
                                            FormatTime(entry.CalculationEnd),
                                            entry.Points.ToString(CultureInfo.InvariantCulture),
                                            entry.ValidPoints.ToString(CultureInfo.InvariantCulture),
                                            value(entry.MinValue),
                                            FormatTime(entry.MinValueTime),
                                            value(entry.MaxValue),
                                            FormatTime(entry.MaxValueTime),
                                            FormatValue(unit == null ? entry.MinMaxDiffValue : unit.FromDefaultValue(entry.MinMaxDiffValue, true), decimalSeparator),
                                            value(entry.Mean),
                                            FormatValue(unit == null ? entry.StdDeviation : unit.FromDefaultValue(entry.StdDeviation, true), decimalSeparator)));
            }

            return Write(fileName, text.ToString());
        }

        /// <summary>
        /// The points of the selected range, as the raw data sheet of the report has them: trigger,
        /// date, then one column per shown series of the channels the data view shows. Invalid
        /// values give an empty cell.
        /// </summary>
        public bool ExportData(string fileName, string columnDelimiter, string decimalSeparator, IList<IDataViewChannelConfig> channelConfigs)
        {
            string delimiter = GetDelimiter(columnDelimiter);
            var series = m_DataSet.SeriesToShow.Where(s => IsChannelShown(channelConfigs, s.Channel.ChannelID)).ToArray();

            var text = new StringBuilder();
            var header = new List<string> { UI.DataViewTableHeaderTrigger, LordeNo.Localization.Report.Report.CommonDate };
            foreach (var oneSeries in series)
            {
                string unit = oneSeries.Unit == null ? string.Empty : Localizator.GetGPPUnit(oneSeries.Unit);
                header.Add(string.IsNullOrEmpty(unit)
                               ? string.Format("{0} {1}", oneSeries.Channel.ChannelID, oneSeries.Description)
                               : string.Format("{0} {1} [{2}]", oneSeries.Channel.ChannelID, oneSeries.Description, unit));
            }
            text.AppendLine(string.Join(delimiter, header));

            foreach (IDataPoint point in m_DataSet.Points)
            {
                // Both range ends are inclusive.
                if (point.DateTime < m_DataSet.SelectedRangeStartTime || point.DateTime > m_DataSet.SelectedRangeEndTime)
                {
                    continue;
                }

                var line = new List<string>
                {
                    point.IsTrigger ? (m_DataSet.Infos.HasBeenMonitored ? UI.DataViewTriggerTrigger : UI.DataViewTriggerRestart) : string.Empty,
                    FormatTime(point.DateTime)
                };
                foreach (var oneSeries in series)
                {
                    if (point.States[oneSeries.Id] != ELogValueState.Valid)
                    {
                        line.Add(string.Empty);
                        continue;
                    }

                    // Values are stored in default units and written in the series' unit.
                    double value = point.Values[oneSeries.Id];
                    line.Add(FormatValue(oneSeries.Unit == null ? value : oneSeries.Unit.FromDefaultValue(value), decimalSeparator));
                }
                text.AppendLine(string.Join(delimiter, line));
            }

            return Write(fileName, text.ToString());
        }

        /// <summary>
        /// A channel without an entry in the data view configuration is shown.
        /// </summary>
        private static bool IsChannelShown(IList<IDataViewChannelConfig> channelConfigs, string channelId)
        {
            var config = channelConfigs == null ? null : channelConfigs.FirstOrDefault(c => c.Channel == channelId);
            return config == null || config.ShowChannel;
        }

        private static string GetDelimiter(string columnDelimiter)
        {
            switch (columnDelimiter)
            {
                case "TAB":
                    return "\t";
                case "SPACE":
                    return " ";
                default:
                    return string.IsNullOrEmpty(columnDelimiter) ? ";" : columnDelimiter;
            }
        }

        private static string FormatValue(double value, string decimalSeparator)
        {
            string text = value.ToString("R", CultureInfo.InvariantCulture);
            return string.IsNullOrEmpty(decimalSeparator) ? text : text.Replace(".", decimalSeparator);
        }

        private static string FormatTime(DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static bool Write(string fileName, string text)
        {
            try
            {
                if (fileName == null)
                {
                    CopyToClipboard(text);
                }
                else
                {
                    File.WriteAllText(fileName, text, Encoding.UTF8);
                }
                return true;
            }
            catch (Exception ex)
            {
                s_Log.LogError(string.Format("Export to {0} failed: {1}", fileName ?? "clipboard", ex));
                return false;
            }
        }

        /// <summary>
        /// Kept apart so that only the clipboard export needs the WPF assemblies (and an STA thread).
        /// </summary>
        private static void CopyToClipboard(string text)
        {
            System.Windows.Clipboard.SetText(text);
        }
    }
}
