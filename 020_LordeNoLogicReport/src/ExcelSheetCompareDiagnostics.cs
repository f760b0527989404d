/*
 * Builds the diagnostics comparison sheet. After the shared header and the overview table of
 * compared data sets, it writes a chart and per-channel statistics tables for each configured
 * diagnostic diagram whose quantity the active data set holds on one of the configured channels.
 * One row counter is passed by reference through the writers, so the sections stack downward in
 * the order GenerateSheet calls them. Each statistics table puts its labels in a four-column block
 * at the left and adds one three-column block per compared data set to the right, with the active
 * data set highlighted. The same filtered list of active diagrams drives both the charts and the
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;

namespace LordeNo.Logic.Report
{
    /// <summary>
    /// Provides a method to generate the diagnostics Excel compare sheet.
    /// </summary>
    internal class ExcelSheetCompareDiagnostics : ExcelSheetCompare
    {
        /// <summary>
        /// Rows count of the statistics table.
        /// </summary>
        private const int DiagnosticTableStatisticsRowsCount = 5;

        /// <summary>
        /// Width of the head column over the statistics table.
        /// </summary>
        private const int DiagnosticTableStatisticsHeadWidth = 4;

        /// <summary>
        /// Width of the series column in the statistics table.
        /// </summary>
        private const int DiagnosticTableSeriesWidth = 3;

        /// <summary>
        /// Initializes a new instance of the ExcelSheetCompareDiagnostics class.
        /// </summary>
        /// <param name="sheet">Sheet to generate.</param>
        /// <param name="npoi">Excel file that holds sheet.</param>
        public ExcelSheetCompareDiagnostics(string sheet, NPOIWorkbook npoi)
            : base(sheet, npoi)
        {
        }

        /// <summary>
        /// Generates the sheet.
        /// </summary>
        protected override void GenerateSheet()
        {
            this.AddAsDefaultSheet();
            var ds = DataSet;
            var setup = ds.LogicSetup;
            // Passing false keeps only data sets that have points, so the count matches the data
            // set columns that WriteChannelTable later adds.
            var datasets = this.GetActiveAndCompareSetsSorted(false);
            var count = datasets.Count();
            // The sheet must fit the label block plus three columns per data set, or the standard
            // header width if that is wider. For example, 3 data sets need 4 + 3 * 3 = 13 columns.
            var width = Math.Max(Definitions.Excel.HeaderWidth, DiagnosticTableStatisticsHeadWidth + 3 * count);
            // Turns the column count into the last column, which is included in the range.
            var endCol = (Col)(width - 1);

            // Header, overview and diagnostics all advance this row in turn, so this call order is
            // their top-to-bottom order on the sheet.
            int row = 0;
            this.WriteHeader(ref row, endCol);
            this.WriteOverviewTable(ref row);
            this.WriteDiagnostics(ref row, endCol);
        }

        /// <summary>
        /// Creates the diagnostics diagrams and writes the to the excel sheet().
        /// </summary>
        /// <param name="row">Current row.</param>
        /// <param name="endColumnIncl">End column of the chart.</param>
        private void WriteDiagnostics(ref int row, Col endColumnIncl)
        {
            // Setup
            var view = Config.ReportView;
            var compareConfig = view.CompareReportConfig;
            // Each character of the configured string is one channel ID. Upper-casing it lets
            // lower-case entries match.
            var channelChars = compareConfig.DiagnosticActiveChannels.ToUpper().ToCharArray();
            var activeChannels = channelChars.ToList();

            var activeDiagrams = new List<IDiagnosticReportDiagram>();
            foreach (var confDiagram in compareConfig.DiagnosticDiagrams)
            {
                // A diagram shows either the data set's primary measurement result or a fixed
                // logger column, depending on its flag.
                var quantity = (ELoggerCol)(confDiagram.ShowPrimaryMeasurementResultNotColId ? (uint)DataSet.PrimaryMeasure : confDiagram.ColId);
                // A diagram is kept only if the active data set has a series of that quantity on
                // at least one configured channel.
                var any = DataSet.Series.Any(s => activeChannels.Contains(Convert.ToChar(s.Channel.ChannelID)) && s.LoggerColId == quantity);
                if (any)
                    activeDiagrams.Add(confDiagram);
            }

            // Diagrams
            foreach (var confDiagram in activeDiagrams)
            {
                if (!confDiagram.ShowDiagram)
                    continue;

                var quantity = (ELoggerCol)(confDiagram.ShowPrimaryMeasurementResultNotColId ? (uint)DataSet.PrimaryMeasure : confDiagram.ColId);
                // The position among the active diagrams selects the chart at the same position in
                // the compare diagnostics chart list. Diagrams whose position has no chart are
                // skipped.
                var index = activeDiagrams.IndexOf(confDiagram);
                if (index < 0 || index >= Diagrams.CompareDiagnosticsDiagrams.Count)
                    continue;

                var diagram = Diagrams.CompareDiagnosticsDiagrams.ElementAt(index);
                if (diagram == null)
                    continue;

                var setup = DataSet.LogicSetup;
                // The chart width comes from the active setup's channel counts, not from the
                // statistics table width computed in GenerateSheet.
                var width = Definitions.Excel.GetSummaryTabMaxWidth(setup.AllActiveChannelsNames.Count(), setup.AllActivePhysicalChannelNames.Count());
                var endColChart = (Col)(width - 1);

                this.WriteHeadline(ref row, endColChart, quantity);
                this.WriteDiagram(ref row, endColChart, diagram);
                this.WriteEmptyRow(ref row);
            }

            // Tables
            foreach (var confDiagram in activeDiagrams)
            {
                if (!confDiagram.ShowTable)
                    continue;

                var quantity = (ELoggerCol)(confDiagram.ShowPrimaryMeasurementResultNotColId ? (uint)DataSet.PrimaryMeasure : confDiagram.ColId);
                var isFirst = true;
                // Tables follow the channel order of the configuration string, and channels
                // without a matching series are skipped.
                foreach (var channelChar in channelChars)
                {
                    var channelId = channelChar.ToString();
                    var series = DataSet.Series.FirstOrDefault(s => s.Channel.ChannelID == channelId && s.LoggerColId == quantity);
                    if (series == null)
                        continue;

                    // The quantity headline is written only once, above the first channel that
                    // actually has a table, so a quantity with no matching channel gets no
                    // headline.
                    if (isFirst)
                    {
                        this.WriteHeadline(ref row, endColumnIncl, quantity);
                        isFirst = false;
                    }

                    this.WriteChannelTableHead(row, series);
                    this.WriteChannelTable(row, series);
                    // The head and the values are both written from the same start row and do not
                    // move it. One header row plus DiagnosticTableStatisticsRowsCount value rows
                    // gives the 6 rows skipped here.
                    row += 6;
                    this.WriteEmptyRow(ref row);
                }
            }
        }

        private void WriteHeadline(ref int row, Col endColumnIncl, ELoggerCol quantity)
        {
            // The headline uses the first series of this quantity on any channel. If there is
            // none, nothing is written and the row stays where it is.
            var series = DataSet.Series.FirstOrDefault(s => s.LoggerColId == quantity);
            if (series == null)
                return;

            var headline = series.LongDescription;

            // The headline is merged into one cell from column A up to the column before
            // endColumnIncl.
            Workbook.SetMergedRegionAndCell(Sheet, row, Col.A, endColumnIncl - 1, Workbook.Styles.TableHeadline, headline);
            row++;
        }

        /// <summary>
        /// Writes the table head of a channel.
        /// </summary>
        /// <param name="row">Current row.</param>
        /// <param name="series">Series the diagram describes.</param>
        private void WriteChannelTableHead(int row, ILogicDataSeries series)
        {
            var channel = series.Channel.ChannelID;
            var description = series.Description;
             var unit = series.Unit;
            // The unit name falls back to the not-available text when the series has no unit.
            var unitName = unit != null ? Localizator.GetGPPUnit(unit) : LordeNo.Localization.Report.Report.ReportNA;
            var headline = string.Format("{0}: {1} [{2}]", channel, description, unitName);

            var col = Col.A;
            // The row is passed by value, so incrementing it here only steps down the six label
            // rows. The labels must match the order in which WriteChannelTable writes the values.
            this.WriteTableHeader(row++, col, DiagnosticTableStatisticsHeadWidth, headline);
            this.WriteTableProperty(row++, col, DiagnosticTableStatisticsHeadWidth, LordeNo.Localization.UI.UI.CommonMean, false, ExcelSheet.TablePropertyStyle.Normal);
            this.WriteTableProperty(row++, col, DiagnosticTableStatisticsHeadWidth, LordeNo.Localization.UI.UI.DiagnosticsViewTableHeaderStdDev, false, ExcelSheet.TablePropertyStyle.Normal);
            this.WriteTableProperty(row++, col, DiagnosticTableStatisticsHeadWidth, LordeNo.Localization.UI.UI.CommonMin, false, ExcelSheet.TablePropertyStyle.Normal);
            this.WriteTableProperty(row++, col, DiagnosticTableStatisticsHeadWidth, LordeNo.Localization.UI.UI.CommonMax, false, ExcelSheet.TablePropertyStyle.Normal);
            var text = string.Format("{0} ({1})", LordeNo.Localization.UI.UI.CommonPoints, LordeNo.Localization.UI.UI.DiagnosticsViewTableHeaderValidPoints);
            this.WriteTableProperty(row++, col, DiagnosticTableStatisticsHeadWidth, text, false, ExcelSheet.TablePropertyStyle.Normal);
        }

        /// <summary>
        /// Writes the table of a channel.
        /// </summary>
        /// <param name="row">Current row.</param>
        /// <param name="seriesOfActiveDataSet">Series the table describes.</param>
        private void WriteChannelTable(int row, ILogicDataSeries seriesOfActiveDataSet)
        {
            // Column E is the first column after the four label columns, A to D.
            var col = Col.E;

            var datasets = this.GetActiveAndCompareSetsSorted(false);

            foreach (var dataset in datasets)
            {
                var isActive = dataset == this.DataSet;
                // The active data set gets a shorter name limit than the compare sets.
                var nameMaxLength = isActive ? SelectionNameLength.Medium - 10 : SelectionNameLength.Medium - 5;
                var name = dataset.Selection.GetName(nameMaxLength, false);
                var nameStyle = isActive ? ExcelSheet.TableHeaderStyle.Highlighted : ExcelSheet.TableHeaderStyle.Normal;

                var r = row;
                this.WriteTableHeader(r++, col, DiagnosticTableSeriesWidth, name, nameStyle);

                var channelId = seriesOfActiveDataSet.Channel.ChannelID;
                var quantity = seriesOfActiveDataSet.LoggerColId;
                // Each data set is matched on the channel ID and quantity of the active data set's
                // series, so every column describes the same channel and quantity.
                var series = dataset.Series.FirstOrDefault(s => s.Channel.ChannelID == channelId && s.LoggerColId == quantity);

                var number = isActive
                    ? TableNumberStyle.Highlighted : TableNumberStyle.Normal;

                var valStyle = isActive
                    ? ExcelSheet.TablePropertyStyle.HighlightedSmall
                    : ExcelSheet.TablePropertyStyle.Small;

                // If the series is missing, or the active series has no unit to convert with, the
                // column is filled with five not-available cells.
                if (series == null || seriesOfActiveDataSet.Unit == null)
                {
                    for (int i = 0; i < DiagnosticTableStatisticsRowsCount; i++)
                        this.WriteTableProperty(r++, col, DiagnosticTableSeriesWidth, LordeNo.Localization.Report.Report.ReportNA, false, valStyle);
                }
                else
                {
                    var all = new List<ILogicDataSeries> { series };
                    var stats = dataset.Statistics.Get(all);
                    // With no statistics the method returns at once, so this data set and every
                    // later one get no value cells.
                    if (!stats.Any())
                        return;

                    var stat = stats.First();
                    var unit = seriesOfActiveDataSet.Unit;
                    // Values are converted from the default unit with the active series' unit, so
                    // all columns share one unit. Mean, min and max follow the series' own
                    // difference flag.
                    var mean = unit.FromDefaultValue(stat.Mean, seriesOfActiveDataSet.IsDifferenceSeries);
                    // The standard deviation is always converted as a difference, because a spread
                    // carries no unit offset.
                    var stdDev = unit.FromDefaultValue(stat.StdDeviation, true);
                    var min = unit.FromDefaultValue(stat.MinValue, seriesOfActiveDataSet.IsDifferenceSeries);
                    var max = unit.FromDefaultValue(stat.MaxValue, seriesOfActiveDataSet.IsDifferenceSeries);

                    this.WriteTableNumberCell(r++, col, DiagnosticTableSeriesWidth, mean, unit, this.GetQualityColorExtension(series, mean), false, number);
                    // Only mean, min and max get quality colouring. The standard deviation is
                    // written with QualityColor.None.
                    this.WriteTableNumberCell(r++, col, DiagnosticTableSeriesWidth, stdDev, unit, QualityColor.None, false, number);
                    this.WriteTableNumberCell(r++, col, DiagnosticTableSeriesWidth, min, unit, this.GetQualityColorExtension(series, min), false, number);
                    this.WriteTableNumberCell(r++, col, DiagnosticTableSeriesWidth, max, unit, this.GetQualityColorExtension(series, max), false, number);
                    // Shows the total point count with the valid count in brackets, for example
                    // "120 (118)".
                    var points = string.Format("{0} ({1})", stat.Points, stat.ValidPoints);
                    this.WriteTableProperty(r++, col, DiagnosticTableSeriesWidth, points, false, valStyle);
                }

                // next column
                col = Col.E + (col - Col.E) + DiagnosticTableSeriesWidth;
            }
        }

        /// <summary>
        /// Writes a diagram to the sheet.
        /// </summary>
        /// <param name="row">Current row.</param>
        /// <param name="endColumnIncl">End column.</param>
        /// <param name="diagram">Diagram to write.</param>
        private void WriteDiagram(ref int row, Col endColumnIncl, ReportDiagram diagram)
        {
            var rows = (int)diagram.Rows;

            // The chart's position in the diagram list makes the image name unique within the
            // workbook.
            var name = "CompareDiagnosticChart" + Diagrams.CompareDiagnosticsDiagrams.IndexOf(diagram);
            Workbook.AddImagePNG(name, diagram.Chart);
            // The merged placeholder covers rows row to row + rows - 1 and columns A to
            // endColumnIncl, both ends included.
            Workbook.SetMergedRegionAndCell(Sheet, row, row + rows - 1, Col.A, endColumnIncl, this.Workbook.Styles.PicturePlaceHolder, name);
            // The image anchor's end column and end row are excluded, hence the + 1 on the column
            // and no - 1 on the row, so the picture fills exactly the merged region.
            Workbook.SetImage(Sheet, name, 0, 0, 0, 0, Col.A, row, endColumnIncl + 1, row + rows);

            // FinalizeDiagram gets the row by reference together with the diagram's row count.
            this.FinalizeDiagram(ref row, rows, endColumnIncl);
        }
    }
}
