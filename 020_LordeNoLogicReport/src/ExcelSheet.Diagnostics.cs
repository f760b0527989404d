/*
 * Builds the diagnostics worksheet of the Excel report through NPOI: a header, then (only when the
 * data set holds series) a table of per-channel mean and standard deviation, then one
 * headline-plus-picture block per signal snapshot. GenerateSheet fixes that order and passes a row
 * counter by ref, so each writer starts where the previous one stopped and advances it. Table
 * columns are a property column, a unit column, then one block per active channel followed by two
 * blocks per path difference channel; each block holds a mean entry and a standard deviation
 * entry. The table rows come in a fixed order: the primary measurement row or rows, an optional
 * analytics row, then the remaining diagnostic values without the primary one. Each statistic is
 * matched to its series by series Id.
 */
using System.Collections.Generic;
using System.Linq;
using NPOI.SS.UserModel;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Definitions;
using LogicCommon = LordeNo.Logic.Common;
using Diag = LordeNo.Localization.Report.Report;
using Local = LordeNo.Localization.Localizator;

namespace LordeNo.Logic.Report
{
    /// <summary>
    /// Holds the column widths taken from the Excel definitions, plus the statistics to print.
    /// </summary>
    internal class ExcelSheetDiagnostics : ExcelSheet
    {
        readonly int m_DiagPropWidth = Excel.DiagnosticsTabTablePropertyWidth;
        readonly int m_DiagUnitWidth = Excel.DiagnosticsTabTableUnitWidth;
        readonly int m_DiagChanWidth = Excel.DiagnosticsTabTableChannelWidth;
        readonly int m_DiagChanEntryWidth = Excel.DiagnosticsTabTableChannelEntryWidth;
        /// <summary>
        /// May be null, in which case WriteDiagnostics writes nothing; the row writers below are
        /// reached only through WriteDiagnostics, so they use it without a null check.
        /// </summary>
        readonly IEnumerable<Statistics> m_Statistics;

        public ExcelSheetDiagnostics(string sheet, NPOIWorkbook npoi, IEnumerable<Statistics> statistics)
            : base(sheet, npoi)
        {
            m_Statistics = statistics;
        }

        protected override void GenerateSheet()
        {
            AddAsDefaultSheet();

            // The width grows with the number of active channels and path difference channels, so
            // header, table and diagrams share one right edge.
            int maxWidth = Definitions.Excel.GetDiagnosticsTabMaxWidth(LogicSetup.AllActiveChannelsNames.Count(),
                                                                       DataSet.PathDifferenceChannels.Count());
            // A width minus one is cast to Col and used as the inclusive right edge for the header
            // and every snapshot block.
            Col endColumnIncl = (Col) (maxWidth - 1);
            int currentRow = 0;

            WriteHeader(ref currentRow, endColumnIncl);

            // Without any series the table and its spacer row are skipped, but snapshot diagrams
            // are still written.
            if (DataSet.Series.Any())
            {
                WriteDiagnostics(ref currentRow, Col.A);
                WriteEmptyRow(ref currentRow);
            }

            WriteSnapDiagrams(ref currentRow, endColumnIncl);
        }

        void WriteDiagnostics(ref int row, Col col)
        {
            if (m_Statistics == null)
                return;

            WriteTableHeader(ref row, col, Diag.ReportDiagnostics, m_DiagPropWidth, m_DiagUnitWidth, m_DiagChanWidth, 0, m_DiagChanWidth, false);

            // table body: channel headers
            WriteTablePropertyCentered(row, col, m_DiagPropWidth, string.Empty, false);
            WriteTablePropertyCentered(row, col + m_DiagPropWidth, m_DiagUnitWidth, string.Empty, false);
            // One block per active channel plus two per path difference channel; for example 3
            // channels and 1 path difference channel give 5 blocks, so 10 label cells.
            for (int i = 0; i < (LogicSetup.AllActiveChannelsNames.Count() + DataSet.PathDifferenceChannels.Count() * 2); i++)
            {
                WriteTablePropertyCentered(row, col + m_DiagPropWidth + m_DiagUnitWidth + i * m_DiagChanWidth,
                                          m_DiagChanEntryWidth, Diag.ReportCommonMean);
                WriteTablePropertyCentered(row, col + m_DiagPropWidth + m_DiagUnitWidth + i * m_DiagChanWidth + m_DiagChanEntryWidth, 
                                          m_DiagChanEntryWidth, Diag.ReportCommonStandardDeviation);
            }
            // The label row is finished here, so the data rows start one row below.
            row++;

            // table body: actual diag data entries
            WriteDiagnosticsPrimaryMeas(ref row, col);
            WriteDiagnosticsAnalyticsValue(ref row, col);
            WriteDiagnosticsValues(ref row, col);
        }

        /// <summary>
        /// The first active channel's measurement point decides which logger column counts as the
        /// primary measurement for the whole table.
        /// </summary>
        void WriteDiagnosticsPrimaryMeas(ref int row, Col col)
        {
            string channelId = LogicSetup.AllActiveChannelsNames.FirstOrDefault();
            if (channelId == null)
                return;

            var mop = LogicSetup.GetMeasurementPointForChannel(channelId);
            if (mop == null)
                return;

            EPrimaryResultId primaryMeasureResultId = mop.MeasurementAndFluid.Measure.PrimaryMeasureResult.Value;
            ELoggerCol primaryMeasureResultColId = ColConversions.GetLoggerColFromPrimaryMeasureResult(primaryMeasureResultId);
            string primaryMeasureResultRID = ColConversions.GetRIDFromLoggerCol(primaryMeasureResultColId);
            // If the primary result is the analytics column, the row is labelled with the
            // analytics result name; otherwise the localized description of the column is used.
            if (ELoggerCol.Analytics == primaryMeasureResultColId)
            {
                WriteTableProperty(row, col, m_DiagPropWidth, ReportHelpers.GetAnalyticsResultName(mop));
            }
            else
            {
                WriteTableProperty(row, col, m_DiagPropWidth, Local.GetDescriptionFromRID(primaryMeasureResultRID));
            }

            // -1 marks that no unit has been seen yet, so the first channel with statistics never
            // starts a new row.
            int prevAccessUnitId = -1;
            foreach (string channel in LogicSetup.AllActiveChannelsNames)
            {
                // ChannelIndexes gives the channel's block number; the block starts after the
                // property and unit columns.
                Col curCol = col + m_DiagPropWidth + m_DiagUnitWidth + ChannelIndexes[channel] * m_DiagChanWidth;

                var dataSeries = DataSet.Series.FirstOrDefault(s => s.Channel.ChannelID == channel &&
                                                                    s.LoggerColId == primaryMeasureResultColId);
                if (dataSeries != null)
                {
                    var stat = m_Statistics.FirstOrDefault(s => s.Series.Id == dataSeries.Id);
                    var unit = dataSeries.Unit;
                    if (stat != null)
                    {
                        // new unit type? write the row before the current one, skip the current row (= input index)
                        if (unit.Id != prevAccessUnitId)
                        {
                            if (prevAccessUnitId != -1)
                            {
                                // Starts at this channel's own block, so values already written
                                // for earlier channels with the old unit stay in the closed row.
                                for (int i = ChannelIndexes[channel]; i < (LogicSetup.AllActiveChannelsNames.Count() + DataSet.PathDifferenceChannels.Count()*2); i++)
                                {
                                    Col outList = col + m_DiagPropWidth + m_DiagUnitWidth + i * m_DiagChanWidth;
                                    WriteTablePropertyCentered(row, outList, m_DiagChanEntryWidth, Diag.ReportNA);
                                    WriteTablePropertyCentered(row, outList + m_DiagChanEntryWidth, m_DiagChanEntryWidth, Diag.ReportNA);
                                }
                                row++;

                                // output a new primary measurement row header
                                WriteTableProperty(row, col, m_DiagPropWidth, Local.GetDescriptionFromRID(primaryMeasureResultRID));
                                for (int i = 0; i < (LogicSetup.AllActiveChannelsNames.Count() + DataSet.PathDifferenceChannels.Count()*2); i++)
                                {
                                    Col outList = col + m_DiagPropWidth + m_DiagUnitWidth + i * m_DiagChanWidth;
                                    WriteTablePropertyCentered(row, outList, m_DiagChanEntryWidth, Diag.ReportNA);
                                    WriteTablePropertyCentered(row, outList + m_DiagChanEntryWidth, m_DiagChanEntryWidth, Diag.ReportNA);
                                }
                            }

                            prevAccessUnitId = unit.Id;
                        }

                        // Each channel with statistics rewrites the single unit cell, so the row
                        // shows the unit of the last channel written to it.
                        WriteTablePropertyCentered(row, col + m_DiagPropWidth, m_DiagUnitWidth, Local.GetGPPUnit(unit));
                        WriteTableNumberCell(row, curCol, m_DiagChanEntryWidth, dataSeries, unit, stat.Mean);
                        WriteTableNumberCell(row, curCol + m_DiagChanEntryWidth, m_DiagChanEntryWidth, dataSeries, unit, stat.StdDeviation, true);
                        continue;
                    }
                }

                // n/a
                WriteTablePropertyCentered(row, curCol, m_DiagChanEntryWidth, Diag.ReportNA);
                WriteTablePropertyCentered(row, curCol + m_DiagChanEntryWidth, m_DiagChanEntryWidth, Diag.ReportNA);
            }
            // The path difference blocks stay N/A in the primary row; after a unit split they are
            // filled on the last row opened.
            Col curOutputCol = col + m_DiagPropWidth + m_DiagUnitWidth + LogicSetup.AllActiveChannelsNames.Count()*m_DiagChanWidth;
            for (int i = 0; i < DataSet.PathDifferenceChannels.Count() * 2; i++)
            {
                WriteTablePropertyCentered(row, curOutputCol, m_DiagChanEntryWidth, Diag.ReportNA);
                WriteTablePropertyCentered(row, curOutputCol + m_DiagChanEntryWidth, m_DiagChanEntryWidth, Diag.ReportNA);
                curOutputCol += m_DiagChanWidth;
            }
            row++;
        }

        /// <summary>
        /// The analytics row is added only when analytics is not already the primary result (that
        /// case is shown in the row above) and the analytics result has a non-blank name.
        /// </summary>
        void WriteDiagnosticsAnalyticsValue(ref int row, Col col)
        {
            string channelId = LogicSetup.AllActiveChannelsNames.FirstOrDefault();
            if (channelId == null)
                return;

            var mop = LogicSetup.GetMeasurementPointForChannel(channelId);
            if (mop == null)
                return;

            EPrimaryResultId primaryMeasureResultRID = mop.MeasurementAndFluid.Measure.PrimaryMeasureResult.Value;
            if (EPrimaryResultId.Analytics == primaryMeasureResultRID)
                return;

            string analyticsResultName = ReportHelpers.GetAnalyticsResultName(mop);
            if (string.IsNullOrWhiteSpace(analyticsResultName))
                return;

            WriteMeterDiagnostics_Row(ref row, col, ELoggerCol.Analytics, analyticsResultName);
        }

        /// <summary>
        /// Walks the configured list of diagnostic logger columns and skips the primary one, which
        /// already has its own row.
        /// </summary>
        void WriteDiagnosticsValues(ref int row, Col col)
        {
            string channelId = LogicSetup.AllActiveChannelsNames.FirstOrDefault();
            if (channelId == null)
                return;

            var mop = LogicSetup.GetMeasurementPointForChannel(channelId);
            if (mop == null)
                return;

            var primaryMeasureResult = mop.MeasurementAndFluid.Measure.PrimaryMeasureResult.Value;
            ELoggerCol primaryMeasureLoggerCol = ColConversions.GetLoggerColFromPrimaryMeasureResult(primaryMeasureResult);

            // total list of stats - but don't include diag data for the primary measurement because is already shown above
            foreach (ELoggerCol curLogCol in Excel.DiagnosticsValues)
            {
                if (primaryMeasureLoggerCol != curLogCol)
                    WriteMeterDiagnostics_Row(ref row, col, curLogCol);
            }
        }

        /// <summary>
        /// Writes nothing and leaves the row unchanged when no series of this logger column exists.
        /// Otherwise it writes one row, or two when a relative path difference is present. rowName
        /// overrides the localized column description.
        /// </summary>
        void WriteMeterDiagnostics_Row(ref int row, Col col, ELoggerCol colId, string rowName = "")
        {
            if (DataSet.Series.FirstOrDefault(s => s.LoggerColId == colId) == null)
                return;

            // write loggerCol display name if the row name is not specified
            string loggerColRID = ColConversions.GetRIDFromLoggerCol(colId);
            if (string.IsNullOrWhiteSpace(rowName))
            {
                rowName = Local.GetDescriptionFromRID(loggerColRID);
            }

            // write row name
            WriteTableProperty(row, col, m_DiagPropWidth, rowName);

            // write unit in table
            WriteTablePropertyCentered(row, col + m_DiagPropWidth, m_DiagUnitWidth, string.Empty);

            // write value cells
            foreach (string curChannel in LogicSetup.AllActiveChannelsNames)
            {
                // Same block layout as the primary row, so every row lines up with the Mean and
                // StdDev labels.
                Col curCol = col + m_DiagPropWidth + m_DiagUnitWidth + ChannelIndexes[curChannel] * m_DiagChanWidth;

                var dataSeries = DataSet.Series.FirstOrDefault(s => s.Channel.ChannelID == curChannel && s.LoggerColId == colId);
                if (dataSeries != null)
                {
                    var stat = m_Statistics.FirstOrDefault(s => s.Series.Id == dataSeries.Id);
                    var unit = dataSeries.Unit;
                    if (stat != null)
                    {
                        // Only the mean cell gets the quality color; the standard deviation cell
                        // is written without one.
                        var quality = GetQualityColorExtension(dataSeries, stat.Mean);
                        // The unit cell was first written empty so it exists even if no channel
                        // has statistics; each channel with statistics then overwrites it.
                        WriteTablePropertyCentered(row, col + m_DiagPropWidth, m_DiagUnitWidth, Local.GetGPPUnit(unit));
                        WriteTableNumberCell(row, curCol, m_DiagChanEntryWidth, dataSeries, unit, stat.Mean, false, quality);
                        WriteTableNumberCell(row, curCol + m_DiagChanEntryWidth, m_DiagChanEntryWidth, dataSeries, unit, stat.StdDeviation, true);
                        continue;
                    }
                }

                // n/a
                WriteTablePropertyCentered(row, curCol, m_DiagChanEntryWidth, Diag.ReportNA);
                WriteTablePropertyCentered(row, curCol + m_DiagChanEntryWidth, m_DiagChanEntryWidth, Diag.ReportNA);
            }

            // no data? leave early
            if (!DataSet.PathDifferenceChannels.Any())
            {
                row++;
                return;
            }

            // write path difference cells
            Col currOutCol = col + m_DiagPropWidth + m_DiagUnitWidth + LogicSetup.AllActiveChannelsNames.Count() * m_DiagChanWidth;
            bool headerWritten = false;
            foreach (var channelDef in DataSet.PathDifferenceChannels)
            {
                WritePathMean(colId, channelDef.ChannelID, row, currOutCol);
                currOutCol += m_DiagChanWidth;
                WritePathDiffAbs(colId, channelDef.ChannelID, row, currOutCol);
                // Returns true only if a relative value was written on the next row; on failure it
                // writes no N/A itself.
                bool isRelDiffAvailable = WritePathDiffRel(colId, channelDef.ChannelID, row, currOutCol);
                // The extra row is prepared only once, at the first relative value. It gets the
                // label, a "%" unit and N/A in every block except the one just written. Relative
                // values of later path channels then overwrite their N/A blocks.
                if (isRelDiffAvailable && !headerWritten)
                {
                    headerWritten = true;

                    // additional row with the rel. diff. / % sign
                    WriteTableProperty(row + 1, col, m_DiagPropWidth, Local.GetDescriptionFromRID(loggerColRID));
                    WriteTablePropertyCentered(row + 1, col + m_DiagPropWidth, m_DiagUnitWidth, "%");
                    for (int x = 0; x < (LogicSetup.AllActiveChannelsNames.Count() + DataSet.PathDifferenceChannels.Count() * 2); x++)
                    {
                        Col alt = col + m_DiagPropWidth + m_DiagUnitWidth + x * m_DiagChanWidth;
                        if (alt != currOutCol)
                        {
                            WriteTablePropertyCentered(row + 1, alt, m_DiagChanEntryWidth, Diag.ReportNA);
                            WriteTablePropertyCentered(row + 1, alt + m_DiagChanEntryWidth, m_DiagChanEntryWidth, Diag.ReportNA);
                        }
                    }
                }

                currOutCol += m_DiagChanWidth;
            }

            // Counts the extra relative difference row, so the next row does not overwrite it.
            if (headerWritten)
                row++;

            row++;
        }

        /// <summary>
        /// Any missing path difference definition, series or statistic leaves the mean block as
        /// N/A.
        /// </summary>
        void WritePathMean(ELoggerCol loggerCol, string channel, int row, Col col)
        {
            if (WritePathDiff(EPathDifferenceType.Mean, loggerCol, channel, row, col))
                return;

            // write n/a on error
            WriteTablePropertyCentered(row, col, m_DiagChanEntryWidth, Diag.ReportNA);
            WriteTablePropertyCentered(row, col + m_DiagChanEntryWidth, m_DiagChanEntryWidth, Diag.ReportNA);
        }

        void WritePathDiffAbs(ELoggerCol loggerCol, string channel, int row, Col col)
        {
            if (WritePathDiff(EPathDifferenceType.Absolute, loggerCol, channel, row, col))
                return;

            // write n/a on error
            WriteTablePropertyCentered(row, col, m_DiagChanEntryWidth, Diag.ReportNA);
            WriteTablePropertyCentered(row, col + m_DiagChanEntryWidth, m_DiagChanEntryWidth, Diag.ReportNA);
        }

        /// <summary>
        /// Unlike the mean and absolute writers, failure leaves the cells below untouched and is
        /// only reported to the caller.
        /// </summary>
        bool WritePathDiffRel(ELoggerCol loggerCol, string channel, int row, Col col)
        {
            // relative diff row follows below, so + 1
            return WritePathDiff(EPathDifferenceType.Relative, loggerCol, channel, row + 1, col);
        }

        /// <summary>
        /// Looks up the path difference definition for this type and source column. It then finds
        /// the physical series of the derived column for this channel and its statistic, and writes
        /// the mean and standard deviation. It returns false at the first missing piece, before
        /// writing anything.
        /// </summary>
        bool WritePathDiff(EPathDifferenceType pathDiffType,
                           ELoggerCol loggerCol,
                           string channel,
                           int row,
                           Col col)
        {
            if (!PathDifferences.AvailablePathDifferences.Any(oneElem => oneElem.Type == pathDiffType &&
                                                                         oneElem.SourceLoggerCol == loggerCol))
                return false;

            // Cannot throw, because the Any check above has already confirmed a match.
            var pathDef = PathDifferences.AvailablePathDifferences.First(oneElem => oneElem.Type == pathDiffType &&
                                                                                    oneElem.SourceLoggerCol == loggerCol);

            var series = DataSet.Series.FirstOrDefault(s => s.Channel.ChannelType == EChannelType.Physical &&
                                                            s.LoggerColId == pathDef.PathDiffLoggerCol &&
                                                            s.Channel.ChannelID == channel);
            if (series == null)
                return false;

            var stat = m_Statistics.FirstOrDefault(s => s.Series.Id == series.Id);
            if (stat == null)
                return false;

            ExcelSheet.QualityColor qualityExtension = GetQualityColorExtension(series, stat.Mean);

            // requirement to colorize relative flow bias, which is dependend on gas flow bias
            IUnit unit = series.Unit;
            // A relative velocity difference is not colored by its own value. Its color comes from
            // this channel's absolute velocity statistic, judged against the first physical
            // PDAVelocity series in the data set. If either is missing, no color is used.
            if (pathDef.PathDiffLoggerCol == ELoggerCol.PDRVelocity)
            {
                var flowBiasStat = m_Statistics.FirstOrDefault(oneElem => oneElem.Series.LoggerColId == ELoggerCol.PDAVelocity &&
                                                                        oneElem.Series.Channel.ChannelID == channel);
                var flowBiasSeries = DataSet.Series.FirstOrDefault(s => s.Channel.ChannelType == EChannelType.Physical &&
                                                                        s.LoggerColId == ELoggerCol.PDAVelocity);
                
                qualityExtension = ExcelSheet.QualityColor.None;
                if (flowBiasStat != null && flowBiasSeries != null)
                {
                    qualityExtension = GetQualityColorExtension(flowBiasSeries, flowBiasStat.Mean);
                }
            }

            // Values are formatted with the derived series' own unit, not the source column's
            // unit.
            WriteTableNumberCell(row, col, m_DiagChanEntryWidth, series, unit, stat.Mean, false, qualityExtension);
            WriteTableNumberCell(row, col + m_DiagChanEntryWidth, m_DiagChanEntryWidth, series, unit, stat.StdDeviation, true);
            return true;
        }

        /// <summary>
        /// Each snapshot takes a headline row, chartHeight rows of merged picture placeholder and
        /// then an empty row. The same name links the stored PNG, the placeholder cell and the
        /// image anchor.
        /// </summary>
        void WriteSnapDiagrams(ref int currentRow, Col endColumnIncl)
        {
            var chartHeight = Excel.DiagnosticsTabSignalChartHeight;
            foreach(var snap in Diagrams.SignalSnaps)
            {
                // The name comes from the snapshot's position in SignalSnaps, so it is unique for
                // each distinct snapshot in that list.
                var nameId = "SignalSnap" + Diagrams.SignalSnaps.IndexOf(snap);
                Workbook.AddImagePNG(nameId, snap.Chart);

                Workbook.SetMergedRegionAndCell(Sheet, currentRow, Col.A, endColumnIncl,
                                               Workbook.Styles.TableHeadline, snap.Name);
                Workbook.SetMergedRegionAndCell(Sheet, currentRow + 1, currentRow + chartHeight, Col.A, endColumnIncl,
                                               Workbook.Styles.PicturePlaceHolder, nameId);
                // The end column and end row are one past the merged region, so the picture covers
                // the placeholder. For example, with currentRow 20 and chartHeight 15 the headline
                // is row 20, the placeholder is rows 21 to 35 and the image is anchored from 21 to
                // 36.
                Workbook.SetImage(Sheet, nameId, 0, 0, 0, 0, Col.A, currentRow + 1, endColumnIncl + 1, currentRow + chartHeight + 1);

                // Advances past the headline plus the chart rows, chartHeight + 1 in all.
                FinalizeDiagram(ref currentRow, chartHeight + 1, endColumnIncl);
                WriteEmptyRow(ref currentRow);
            }
        }
    }
}
