/*
 * Builds the summary worksheet of the Excel report by writing cells and merged regions through the
 * NPOI workbook wrapper. GenerateSheet writes the headers, then two blocks that start on the same
 * row: on the left the meter diagnostics table with the signal snap charts below it, and on the
 * right the programmed meter data table. Each writer takes the row by ref and moves it past what
 * it wrote, so call order sets the layout. Writing resumes below whichever block ends lower, and
 * the full-width summary diagrams follow. Diagnostic cells show the mean from the statistics whose
 * Series.Id matches the series shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using ReportResources = LordeNo.Localization.Report.Report;
using SetupResources = LordeNo.Localization.Setup.Setup;

namespace LordeNo.Logic.Report
{
    /// <summary>
    /// Summary sheet
    /// </summary>
    internal class ExcelSheetSummary : ExcelSheetWithData
    {
        /// <summary>
        /// Statistics matched to series by Series.Id; when null, the diagnostics table is left out
        /// but snaps and meter data are still written.
        /// </summary>
        private readonly IEnumerable<Statistics> m_Statistics;

        /// <summary>
        /// Column widths of the diagnostics table, counted in sheet columns: a channel's cell
        /// starts at property width + unit width + channel index × channel width, e.g. widths 3, 1
        /// and 2 put channel index 2 at column 3 + 1 + 4 = 8.
        /// </summary>
        private readonly int m_DiagPropWidth = LordeNo.Definitions.Excel.SummaryTabTableDiagnosticsPropertyWidth;
        private readonly int m_DiagUnitWidth = LordeNo.Definitions.Excel.SummaryTabTableDiagnosticsUnitWidth;
        private readonly int m_DiagChanWidth = LordeNo.Definitions.Excel.SummaryTabTableDiagnosticsChannelWidth;

        /// <summary>
        /// The widths of the programmed-data table go to the base class; the diagnostics widths
        /// above are kept here.
        /// </summary>
        public ExcelSheetSummary(string sheet, NPOIWorkbook npoi, IEnumerable<Statistics> statistics, IEditStateValueProvider valueProvider)
            : base(sheet, npoi, valueProvider, LordeNo.Definitions.Excel.SummaryTabTableProgrammedPropertyWidth, LordeNo.Definitions.Excel.SummaryTabTableProgrammedChannelWidth, LordeNo.Definitions.Excel.SummaryTabTableProgrammedUnitWidth)
        {
            m_Statistics = statistics;
        }


        protected override void GenerateSheet()
        {
            this.AddAsDefaultSheet();

            DeviceData.Selection.StartMatching();

            // The sheet width depends on the number of active and active physical channels; endCol
            // is the last column, inclusive, so a width of 12 gives column index 11.
            var maxWidth = LordeNo.Definitions.Excel.GetSummaryTabMaxWidth(LogicSetup.AllActiveChannelsNames.Count(), LogicSetup.AllActivePhysicalChannelNames.Count());
            var endCol = (Col)(maxWidth - 1);

            int row = 0;
            WriteHeader(ref row, endCol);
            WriteSourceHeader(ref row, endCol);
            // Diagnostics and meter data start on the same row because they sit side by side; each
            // keeps its own row counter.
            var diagnosticsRow = row;
            var meterDataRow = row;    // meta data are not relevant for height of diagrams and signal snaps
            // The diagnostics table needs at least one series; signal snaps are written either
            // way.
            if (DataSet.Series.Any())
            {
                WriteMeterDiagnostics(ref diagnosticsRow);
            }
            WriteSignalSnapDiagrams(ref diagnosticsRow);
            WriteMeterData(ref meterDataRow);
            // Continue below whichever block ends lower so the diagrams never overlap either one.
            row = Math.Max(diagnosticsRow, meterDataRow);
            WriteEmptyRow(ref row);

            // Diagrams
            WriteDiagrams(ref row, endCol);
        }

        /// <summary>
        /// Writes the table header, then one row for each configured diagnostics value; rows are
        /// only added for values that have data.
        /// </summary>
        private void WriteMeterDiagnostics(ref int row)
        {
            if (m_Statistics == null)
            {
                return;
            }

            WriteTableHeader(ref row, Col.A, ReportResources.ReportSummaryMeterDiagnostics, m_DiagPropWidth, m_DiagUnitWidth, 0, m_DiagChanWidth, 0, true);

            foreach (var diagColId in LordeNo.Definitions.Excel.DiagnosticsValues)
            {
                this.WriteMeterDiagnostics_Row(ref row, diagColId);
            }
        }

        /// <summary>
        /// Does nothing, and leaves row unchanged, when no series carries this logger column, so
        /// missing diagnostics leave no blank row.
        /// </summary>
        private void WriteMeterDiagnostics_Row(ref int row, ELoggerCol columnId)
        {
            if (DataSet.Series.FirstOrDefault(s => s.LoggerColId == columnId) != null)
            {
                var description = ColConversions.GetRIDFromLoggerCol(columnId);
                WriteTableProperty(row, Col.A, m_DiagPropWidth, Localizator.GetDescriptionFromRID(description));

                foreach (var channelId in LogicSetup.AllActivePhysicalChannelNames)
                {
                    // Each physical channel cell starts out blank and styled, so channels without
                    // a series or statistic still show an empty cell; a found mean overwrites it
                    // below.
                    this.WriteTablePropertyCentered(row, (Col)(m_DiagPropWidth + m_DiagUnitWidth + this.ChannelIndexes[channelId] * m_DiagChanWidth), m_DiagChanWidth, string.Empty);

                    // get stats
                    var series = DataSet.Series.FirstOrDefault(s => s.Channel.ChannelID == channelId && s.LoggerColId == columnId);
                    if (series != null)
                    {
                        var stat = m_Statistics.FirstOrDefault(s => s.Series.Id == series.Id);
                        if (stat != null)
                        {
                            var unit = series.Unit;
                            // The quality colour is derived from the series and its mean, not from
                            // a fixed style.
                            var cellFormat = GetQualityColorExtension(series, stat.Mean);

                            WriteTableNumberCell(row, (Col)(m_DiagPropWidth + m_DiagUnitWidth + this.ChannelIndexes[channelId] * m_DiagChanWidth), m_DiagChanWidth, series, unit, stat.Mean, false, cellFormat);
                            // Every channel writes into the same unit cell, so the last channel
                            // with a statistic decides the unit shown.
                            this.WriteTablePropertyCentered(row, (Col)m_DiagPropWidth, m_DiagUnitWidth, Localizator.GetGPPUnit(unit));
                        }
                    }
                }

                // The row is advanced before the path-difference cell is written, which is why
                // that code addresses row - 1.
                row++;

                // The path-difference column follows the last physical channel, e.g. widths 3, 1,
                // 2 with two physical channels give 3 + 1 + 2 × 2 = 8.
                var pathDiffCol = (Col)(m_DiagPropWidth + m_DiagUnitWidth + LogicSetup.AllActivePhysicalChannelNames.Count() * m_DiagChanWidth);
                if (DataSet.PathDifferenceChannels.Any())
                {
                    // N/A is written first and stays unless a path-difference mean is found below.
                    this.WriteTablePropertyCentered(row - 1, pathDiffCol, m_DiagChanWidth, ReportResources.ReportNA);
                    var diffType = EPathDifferenceType.Absolute;

                    if (columnId == ELoggerCol.Gain
                        || columnId == ELoggerCol.Gain)
                    {
                        diffType = EPathDifferenceType.Absolute;
                    }

                    // Only a path-difference definition whose source logger column is the current
                    // row's column is used; First then takes the same match Any found.
                    if (PathDifferences.AvailablePathDifferences.Any(oneElem => oneElem.Type == diffType && oneElem.SourceLoggerCol == columnId))
                    {
                        var pathDef = PathDifferences.AvailablePathDifferences.First(oneElem => oneElem.Type == diffType && oneElem.SourceLoggerCol == columnId);

                        // path difference for the selected column
                        var pathSeries = DataSet.Series.FirstOrDefault(s => s.Channel.ChannelType == EChannelType.Physical && s.LoggerColId == pathDef.PathDiffLoggerCol);

                        if (pathSeries != null)
                        {
                            var pathDiffStat = m_Statistics.FirstOrDefault(s => s.Series.Id == pathSeries.Id);
                            if (pathDiffStat != null)
                            {
                                var mean = pathDiffStat.Mean;
                                var cellFormat = GetQualityColorExtension(pathSeries, mean);

                                // For the PDAGain difference the cell colour is judged on the Gain
                                // mean instead of the difference itself, and falls back to no
                                // colour when that Gain statistic or series is absent.
                                if (pathDef.PathDiffLoggerCol == ELoggerCol.PDAGain)
                                {

                                    // get gain Ch2 series
                                    var baseSeriesStat = m_Statistics.FirstOrDefault(oneElem => oneElem.Series.LoggerColId == ELoggerCol.Gain && oneElem.Series.Channel.ChannelID == pathSeries.Channel.ChannelID);
                                    var baseSeries = DataSet.Series.FirstOrDefault(s => s.Channel.ChannelType == EChannelType.Physical && s.LoggerColId == ELoggerCol.Gain);

                                    cellFormat = QualityColor.None;

                                    if (baseSeriesStat != null && baseSeries != null)
                                    {
                                        var baseValue = baseSeriesStat.Mean;
                                        cellFormat = GetQualityColorExtension(baseSeries, baseValue);
                                    }
                                }

                                WriteTableNumberCell(row - 1, pathDiffCol, m_DiagChanWidth, pathSeries, pathSeries.Unit, mean, false, cellFormat);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With diagnostics or snaps present, meter data begins one spacer column after the
        /// diagnostics table including its path-difference column, e.g. 1 + 3 + 1 + (2 + 1) × 2 =
        /// 11; otherwise it takes the left edge.
        /// </summary>
        private Col GetMetaDataStartColumn()
        {
            if (DataSet.Series.Any() || Diagrams.SummarySignalSnaps.Any())
            {
                return (Col)(1 + m_DiagPropWidth + m_DiagUnitWidth + ((LogicSetup.AllActivePhysicalChannelNames.Count() + 1) * m_DiagChanWidth));
            }
            return Col.A;
        }

        /// <summary>
        /// Header first, then outer diameter, physical and other rows; the row order in the sheet
        /// follows these calls.
        /// </summary>
        private void WriteMeterData(ref int row)
        {
            var startCol = GetMetaDataStartColumn();

            WriteTableHeader(ref row, startCol, ReportResources.ReportSummaryMeterProgrammed, m_PropWidth, m_UnitWidth, m_ChanWidth, 0, 0, false);

            this.WriteMeterDataOuterDiameter(ref row, startCol);
            this.WriteMeterDataPhysical(ref row, startCol);
            this.WriteMeterDataOther(ref row, startCol);
        }

        /// <summary>
        /// Refractometer channels get N/A, calculated channels show their calculation function, and
        /// ultrasonic channels show the pipe outer diameter with its unit.
        /// </summary>
        private void WriteMeterDataOuterDiameter(ref int row, Col startCol)
        {
            WriteTableProperty(row, startCol, m_PropWidth, SetupResources.PipeOuterDiameter);
            // The last argument matches the number of rows being filled: 1 here, 3 for the
            // transducer block.
            this.WriteNaForRefractometerChannels(row, startCol, 1);
            foreach (var channel in this.CalcChannels(startCol))
            {
                WriteTablePropertyEditState(row, channel.Col, m_ChanWidth, channel.Channel.Calculation.CalculationFunction);
            }

            foreach (var channel in this.UsChannels(startCol))
            {
                var value = channel.Point.PipeAndTransducers.Pipe.OuterDiameter;
                WriteTableUnitAndNumberCell(row, startCol + m_PropWidth, m_UnitWidth, channel.Col, m_ChanWidth, value);
            }

            row++;
        }

        private void WriteSelectedFluidName(ref int row, Col startCol)
        {
            // selected fluid
            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, SetupResources.ChannelFluidMedium, m_UnitWidth);
            this.WriteNaForRefractometerChannels(row, startCol, 1);
            this.WriteNaForCalcChannels(row, startCol, 1);
            foreach (var usChannel in this.UsChannels(startCol))
            {
                var selected = usChannel.Point.MeasurementAndFluid.SelectedFluid;
                var description = selected.SelectedFluidName.Value;

                // User-defined media get the user-medium label appended, in the form "name
                // (label)".
                if (Media.IsUserMedium((uint)selected.SelectedFluid.DescriptorAndHash.Descriptor))
                {
                    description =
                    string.Format("{0} ({1})",
                        description,
                        SetupResources.ChannelFluidMediumUser);
                }


                // HasDifferences is passed so a value differing across edit states can be marked
                // in the cell.
                WriteTablePropertyCentered(row, usChannel.Col, m_ChanWidth, description, selected.SelectedFluidName.HasDifferences);
            }
            row++;
        }

        /// <summary>
        /// Writes three rows at row, row + 1 and row + 2 (serial/type, sound paths, distance) and
        /// then advances by three.
        /// </summary>
        private void WriteTransducerParameters(ref int row, Col startCol)
        {
            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, SetupResources.ChannelTransducerUsedSerialNumber_Short, m_UnitWidth);
            WriteTablePropertyAndEmptyUnit(row + 1, startCol, m_PropWidth, SetupResources.ChannelTransducerMountingSoundPaths, m_UnitWidth);
            WriteTablePropertyAndEmptyUnit(row + 2, startCol, m_PropWidth, SetupResources.ChannelTransducerMountingDistance, m_UnitWidth);
            this.WriteNaForRefractometerChannels(row, startCol, 3);
            this.WriteNaForCalcChannels(row, startCol, 3);
            foreach (var usChannel in UsChannels(startCol))
            {
                // First needs a transducer whose Name equals the channel id; without one LINQ
                // throws InvalidOperationException.
                var transducer = usChannel.Point.PipeAndTransducers.Transducers.First(t => t.Name == usChannel.ChanId);

                // The serial number is shown unless it is irrelevant, in which case the transducer
                // type is shown instead.
                var diffValue = !transducer.SerialNumber.IsIrrelevant ? (IEditState)transducer.SerialNumber : transducer.TransducerType;
                this.WriteTablePropertyEditState(row, usChannel.Col, m_ChanWidth, diffValue);

                // The sound path count is written as a centred number with no unit.
                this.WriteTableNumberCell(row + 1, usChannel.Col, m_ChanWidth, (double)transducer.SoundPathNumber.Value, null, QualityColor.None, transducer.SoundPathNumber.HasDifferences, TableNumberStyle.Centered);
                this.WriteTableUnitAndNumberCell(row + 2, startCol + m_PropWidth, m_UnitWidth, usChannel.Col, m_ChanWidth, transducer.TransducerDistance);
            }

            row += 3;
        }

        /// <summary>
        /// Fixed order of rows: wall thickness, wall material, roughness, fluid name, sound speed,
        /// temperature, pressure, then the three transducer rows.
        /// </summary>
        private void WriteMeterDataPhysical(ref int row, Col startCol)
        {
            this.WriteUltrasonicChannelParameter(ref row, startCol, SetupResources.ChannelPipeWallThickness, mp => mp.PipeAndTransducers.Pipe.PipeWall.Thickness);
            this.WriteUltrasonicChannelParameter(ref row, startCol, SetupResources.ChannelPipeWallMaterial, mp => mp.PipeAndTransducers.Pipe.PipeWall.Material.SelectedMaterialName);
            this.WriteUltrasonicChannelParameter(ref row, startCol, SetupResources.PipeRoughness, mp => mp.PipeAndTransducers.Pipe.EffectiveRoughness);
            this.WriteSelectedFluidName(ref row, startCol);
            this.WriteUltrasonicChannelParameter(ref row, startCol, SetupResources.ChannelFluidMediumSOS, mp => mp.MeasurementAndFluid.SelectedFluid.Soundspeed);
            this.WriteUltrasonicChannelParameter(ref row, startCol, SetupResources.ChannelFluidTemperature_Short, mp => mp.MeasurementAndFluid.WorkingPoint.Temperature);
            this.WriteUltrasonicChannelParameter(ref row, startCol, SetupResources.ChannelFluidPressure, mp => mp.MeasurementAndFluid.WorkingPoint.Pressure);
            WriteTransducerParameters(ref row, startCol);
        }

        /// <summary>
        /// Writes five label rows; each channel advances its own localRow only as it writes, and
        /// row moves by a fixed five at the end.
        /// </summary>
        private void WriteLoggerOptions(ref int row, Col startCol)
        {
            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, SetupResources.SerialAndLoggerLoggingEnabled, m_UnitWidth);
            WriteTablePropertyAndEmptyUnit(row + 1, startCol, m_PropWidth, SetupResources.SerialAndLoggerStorageMode, m_UnitWidth);
            WriteTablePropertyAndEmptyUnit(row + 2, startCol, m_PropWidth, SetupResources.SerialAndLoggerStorageRate, m_UnitWidth);
            WriteTablePropertyAndEmptyUnit(row + 3, startCol, m_PropWidth, SetupResources.SerialAndLoggerRingBufferEnabled_Short, m_UnitWidth);
            WriteTablePropertyAndEmptyUnit(row + 4, startCol, m_PropWidth, SetupResources.SerialAndLoggerAdditionalDiagnostics_Short, m_UnitWidth);

            foreach (var channelId in LogicSetup.AllActiveChannelsNames)
            {
                var localRow = row;
                // The column uses the channel's index among all active channels, not only physical
                // ones.
                var col = (Col)(startCol + m_PropWidth + m_UnitWidth + ChannelIndexes[channelId] * m_ChanWidth);
                var fieldSettings = LogicSetup.GlobalSettings.LoggerSettings.Logger;
                // A channel without a storage entry is treated as not logging.
                var storageOptions = fieldSettings.RateAndActivation.StorageOptionsList.FirstOrDefault(so => so.ChannelId == channelId);
                var isLogging = false;

                if (storageOptions != null)
                {
                    isLogging = storageOptions.IsLogging.Value;
                    // The post-increment moves the channel to its next row only after the logging
                    // flag is written.
                    WriteTableProperty(localRow++, col, m_ChanWidth, GetFormatedString(isLogging), storageOptions.IsLogging, TablePropertyStyle.Centered);
                }

                if (isLogging)
                {
                    var averageStoringEnabled = fieldSettings.LoggerSetup.IsAverageStoringEnabled;
                    WriteTableProperty(localRow++, col, m_ChanWidth, GetStorageModeString(averageStoringEnabled.Value), averageStoringEnabled, TablePropertyStyle.Centered);

                    var storageRate = fieldSettings.RateAndActivation.StorageRate;
                    // Storage rates and their unit go on the same row, so the unit cell is written
                    // before localRow is incremented; every channel writes that shared unit cell.
                    WriteStorageRates(localRow, col, m_ChanWidth);
                    WriteTablePropertyCentered(localRow++, startCol + m_PropWidth, m_UnitWidth, Localizator.GetGPPUnit(storageRate.Unit));

                    var ringBufferEnabled = fieldSettings.LoggerSetup.IsRingBufferEnabled;
                    WriteTableProperty(localRow++, col, m_ChanWidth, GetFormatedString(ringBufferEnabled.Value), ringBufferEnabled, TablePropertyStyle.Centered);
                    var additionalDiagnostics = fieldSettings.LoggerSetup.IsStoreDiagnosticValuesEnabled;
                    // No increment here: this is the fifth and last row of the block.
                    WriteTableProperty(localRow, col, m_ChanWidth, GetFormatedString(additionalDiagnostics.Value), additionalDiagnostics, TablePropertyStyle.Centered);
                }
                else
                {
                    // With a storage entry but logging off, localRow is already past the first
                    // row, so the four N/A cells fill the remaining rows; without an entry they
                    // start at the first row.
                    this.WriteNa(localRow, 4, col);
                }
            }

            row += 5;
        }


        /// <summary>
        /// Rows follow this call order: result unit, damping, the five logger rows, lower flow
        /// limits, calibrations, slope, Δt and sound speed calibration, result offset.
        /// </summary>
        private void WriteMeterDataOther(ref int row, Col startCol)
        {
            this.WriteMeasureParameter(ref row, startCol, SetupResources.ChannelPrimaryMeasureResultUnits, measure => measure.CurrentMeasureResultUnitId);

            this.WriteMeasureParameter(ref row, startCol, SetupResources.CommonDampingTime, measure => measure.DampingTime);

            this.WriteLoggerOptions(ref row, startCol);

            this.WriteLowerFlowLimits(ref row, startCol);

            // Computed once so every channel shows the same text: Default when all calibrations
            // are default, otherwise a pointer to the parameter page.
            var allCalibrationDefault = this.IsAllCalibrationDefault();

            this.WriteChannelParameter(ref row, startCol, ReportResources.SummaryFieldCalibrations, channel => allCalibrationDefault ? SetupResources.Default : SetupResources.SeeParameterPage);

            this.WriteUltrasonicChannelParameter(ref row, startCol, SetupResources.ChannelCorrectionCalibrationSlope, mp => mp.FurtherSettings.FieldCalibration.VelocityCalibrations.VelocityCalibration.Slope);

            this.WriteDtCalibration(ref row, startCol);
            this.WriteSoundspeedCalibration(ref row, startCol);


            // This overload also passes the channel id; a channel without a matching result offset
            // gets null.
            this.WriteUltrasonicChannelParameter(ref row, startCol, ReportResources.ReportSummaryResultOffset, (mp, id) =>
            {
                var analyticsCorrection = mp.FurtherSettings.FieldCalibration.AnalyticsCorrection.ResultOffsets.FirstOrDefault(ro => ro.ChannelId == id);

                return analyticsCorrection != null ? analyticsCorrection.Value : null;
            });
        }


        /// <summary>
        /// Each diagram gets a headline row, a placeholder region of chartHeight rows and an image
        /// anchored over it; with currentRow 40 and height 20 the headline is row 40, the region
        /// rows 41 to 60, the image spans rows 41 to 61 end-exclusive and FinalizeDiagram is given
        /// 21 rows.
        /// </summary>
        private void WriteDiagrams(ref int currentRow, Col endColumnIncl)
        {
            var chartHeight = LordeNo.Definitions.Excel.SummaryTabChartHeight;

            #region Diagram Charts
            foreach (var diagram in Diagrams.SummaryDiagrams)
            {
                // The picture name carries the list position so each image in the workbook gets
                // its own name.
                var pictureName = "SummaryChart" + Diagrams.SummaryDiagrams.IndexOf(diagram);
                Workbook.AddImagePNG(pictureName, diagram.Chart);
                Workbook.SetMergedRegionAndCell(Sheet, currentRow, Col.A, endColumnIncl, Workbook.Styles.TableHeadline, diagram.Name);
                Workbook.SetMergedRegionAndCell(Sheet, currentRow + 1, currentRow + chartHeight, Col.A, endColumnIncl, Workbook.Styles.PicturePlaceHolder, pictureName);
                // The end column and end row are passed one past the region so the image covers
                // its last column and row.
                Workbook.SetImage(Sheet, pictureName, 0, 0, 0, 0, Col.A, currentRow + 1, endColumnIncl + 1, currentRow + chartHeight + 1);
                this.FinalizeDiagram(ref currentRow, chartHeight + 1, endColumnIncl);
                this.WriteEmptyRow(ref currentRow);
            }
            #endregion
        }

        /// <summary>
        /// Places each signal snap below the diagnostics table, within that table's width, so it
        /// never reaches into the meter data block to its right.
        /// </summary>
        private void WriteSignalSnapDiagrams(ref int currentRow)
        {
            // Counts the diagnostics values that have at least one series, the same test that
            // decides whether a diagnostics row is written, and sizes the charts from that count.
            var colNumber = LordeNo.Definitions.Excel.DiagnosticsValues.Count(oneElem => DataSet.Series.Any(oneElem2 => oneElem2.LoggerColId == oneElem));
            var chartHeight = LordeNo.Definitions.Excel.GetRowHeightForSummaryTabSnapCharts(colNumber);

            var maxWidth = LordeNo.Definitions.Excel.GetSummaryTabTableDiagnosticsWidth(LogicSetup.AllActiveChannelsNames.Count(), LogicSetup.AllActivePhysicalChannelNames.Count());
            var endCol = (Col)(maxWidth - 1);

            #region Diagram Charts
            foreach (var diagram in Diagrams.SummarySignalSnaps)
            {
                // One row is skipped before each snap as a gap.
                currentRow = currentRow + 1;
                var pictureName = "SummarySignalSnap" + Diagrams.SummarySignalSnaps.IndexOf(diagram);
                Workbook.AddImagePNG(pictureName, diagram.Chart);
                Workbook.SetMergedRegionAndCell(Sheet, currentRow, Col.A, endCol, Workbook.Styles.TableHeadline, diagram.Name);
                Workbook.SetMergedRegionAndCell(Sheet, currentRow + 1, currentRow + chartHeight, Col.A, endCol, Workbook.Styles.PicturePlaceHolder, pictureName);
                Workbook.SetImage(Sheet, pictureName, 0, 0, 0, 0, Col.A, currentRow + 1, endCol + 1, currentRow + chartHeight + 1);
                this.FinalizeDiagram(ref currentRow, chartHeight + 1, endCol);
            }
            #endregion
        }
    }
}
