using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

using LordeNo.Definitions;

namespace LordeNo.Logic.Report
{
    /// <summary>
    /// Provides common functionalities for comparison Excel sheets.
    /// </summary>
    internal abstract class ExcelSheetCompare : ExcelSheet
    {
        /// <summary>
        /// Total width of the overview compare set table.
        /// </summary>
        private const int CompareSetsTableOverallWidth = 16;

        /// <summary>
        /// Width of a description column in overview compare set table.
        /// </summary>
        private const int CompareSetsTableDescriptionWidth = 4;

        /// <summary>
        /// Width of the point name column in overview compare set table.
        /// </summary>
        private const int CompareSetsTablePointNameWidth = 3;

        /// <summary>
        /// Width of the point id column in overview compare set table.
        /// </summary>
        private const int CompareSetsTablePointIdWidth = 3;

        /// <summary>
        /// Width of the start column in overview compare set table.
        /// </summary>
        private const int CompareSetsTableStartWidth = 3;

        /// <summary>
        /// Width of the end column in overview compare set table.
        /// </summary>
        private const int CompareSetsTableEndWidth = 3;

        /// <summary>
        /// Initializes a new instance of the ExcelSheetCompare class.
        /// </summary>
        /// <param name="sheet">Sheet to generate.</param>
        /// <param name="workbook">Excel file that holds sheet.</param>
        public ExcelSheetCompare(string sheet, NPOIWorkbook workbook)
            : base(sheet, workbook)
        {
        }

        /// <summary>
        /// Writes the overview table.
        /// </summary>
        protected void WriteOverviewTable(ref int row)
        {
            // The headline spans CompareSetsTableOverallWidth columns, so the five header widths
            // (4+3+3+3+3 = 16) must keep adding up to it for the headline and the table to end at
            // the same column.
            var col = Col.A;

            // Headline
            Workbook.SetMergedRegionAndCell(Sheet, row, col, col + CompareSetsTableOverallWidth - 1, Workbook.Styles.TableHeadline, LordeNo.Localization.Report.Report.ReportCompareSets);
            row++;

            // Header (description, point name, point id, start, end)
            WriteTableHeader(row, ref col, CompareSetsTableDescriptionWidth, LordeNo.Localization.Report.Report.ReportCompareDescription);
            WriteTableHeader(row, ref col, CompareSetsTablePointNameWidth, LordeNo.Localization.Report.Report.ReportParametersGeneralMeasuringPointName);
            WriteTableHeader(row, ref col, CompareSetsTablePointIdWidth, LordeNo.Localization.Report.Report.ReportCompareMeasuringPointId);
            WriteTableHeader(row, ref col, CompareSetsTableStartWidth, LordeNo.Localization.Report.Report.ReportCompareStart);
            WriteTableHeader(row, ref col, CompareSetsTableEndWidth, LordeNo.Localization.Report.Report.ReportCompareEnd);
            row++;

            // Data sets
            var dataSets = this.GetActiveAndCompareSetsSorted(true);
            // Rows follow GetActiveAndCompareSetsSorted(true): the current setup first if it is
            // selected, then the selected data sets, including those without points.
            foreach (var dataSet in dataSets)
                this.WriteOverviewTableRow(ref row, dataSet);

            this.WriteEmptyRow(ref row);
        }

        /// <summary>
        /// Lazy iterator that re-reads DeviceData each time it is enumerated. Only the active data
        /// set and the compare sets are returned. With includeSetup false, the setup is left out,
        /// along with every data set that has no points.
        /// </summary>
        protected IEnumerable<ILogicDataSet> GetActiveAndCompareSetsSorted(bool includeSetup)
        {
            // setup data set first
            var currentSetup = DeviceData.CurrentSetup;
            var dataSets = DeviceData.DataSets;
            var selection = DeviceData.Selection;

            // With includeSetup every data set passes this filter; without it, empty data sets are
            // dropped.
            bool HasPoints(ILogicDataSet ds) => ds.Points.Any() || includeSetup;

            if (includeSetup && currentSetup != null
                && (selection.DataSet == currentSetup || selection.CompareSets.Contains(currentSetup)))
                yield return currentSetup;

            foreach (var ds in dataSets.Where(HasPoints))
            {
                if (selection.DataSet != ds && !selection.CompareSets.Contains(ds))
                    continue;

                yield return ds;
            }
        }

        /// <summary>
        /// Writes the overview of a datas set in the compare set tabel.
        /// </summary>
        /// <param name="row">Current row.</param>
        /// <param name="dataSet">Data set to write.</param>
        private void WriteOverviewTableRow(ref int row, ILogicDataSet dataSet)
        {
            var col = Col.A;

            // Description
            var nameMaxLength = dataSet == this.DataSet
                ? SelectionNameLength.Medium : SelectionNameLength.Medium + 5;
            var name = dataSet.Selection.GetName(nameMaxLength, false);
            var nameStyle = dataSet == this.DataSet ?
                ExcelSheet.TablePropertyStyle.Highlighted : ExcelSheet.TablePropertyStyle.Normal;
            this.WriteTableProperty(row, ref col, CompareSetsTableDescriptionWidth, name, false, nameStyle);

            // Point name
            var pointName = GetPointName(dataSet);
            this.WriteTableProperty(row, ref col, CompareSetsTablePointNameWidth, pointName, false, ExcelSheet.TablePropertyStyle.Normal);

            // Point id
            var pointId = GetPointId(dataSet);
            this.WriteTableProperty(row, ref col, CompareSetsTablePointIdWidth, pointId, false, ExcelSheet.TablePropertyStyle.Normal);

            // Start and end
            if (dataSet.Points.Any())
            {
                var start = Localizator.GetLocalizedDateTime(EDateTimeFormat.ShortDateTime, dataSet.SelectedRangeStartTime);
                this.WriteTableProperty(row, ref col, CompareSetsTableStartWidth, start, false, ExcelSheet.TablePropertyStyle.Normal);
                var end = Localizator.GetLocalizedDateTime(EDateTimeFormat.ShortDateTime, dataSet.SelectedRangeEndTime);
                this.WriteTableProperty(row, ref col, CompareSetsTableEndWidth, end, false, ExcelSheet.TablePropertyStyle.Normal);
            }
            else
            {
                this.WriteTableProperty(row, ref col, CompareSetsTableStartWidth, LordeNo.Localization.Report.Report.ReportNA, false, ExcelSheet.TablePropertyStyle.Normal);
                this.WriteTableProperty(row, ref col, CompareSetsTableEndWidth, LordeNo.Localization.Report.Report.ReportNA, false, ExcelSheet.TablePropertyStyle.Normal);
            }

            row++;

            // Comment if needed
            if (!string.IsNullOrEmpty(dataSet.Infos.Comment))
            {
                // The comment goes on its own row: an empty description cell, then the comment
                // across the remaining 3+3+3+3 = 12 columns, so it ends where the data row ends.
                col = Col.A;
                // Description
                this.WriteTableProperty(row, ref col, CompareSetsTableDescriptionWidth, string.Empty, false, ExcelSheet.TablePropertyStyle.Normal);

                // Point name
                var text = string.Format("{0}: {1}", LordeNo.Localization.UI.UI.DataSourceViewDataSeriesComment, dataSet.Infos.Comment);
                this.WriteTableProperty(row, ref col, CompareSetsTablePointNameWidth + CompareSetsTablePointIdWidth + CompareSetsTableStartWidth + CompareSetsTableEndWidth, text, false, ExcelSheet.TablePropertyStyle.Normal);

                row++;
            }
        }

        /// <summary>
        /// Falls back to ReportNA when no measure is found for the data set.
        /// </summary>
        private static string GetPointName(ILogicDataSet dataSet)
        {
            var measure = GetMeasure(dataSet);

            var pointName = measure != null
                ? measure.MeasuringPointName.Value
                : LordeNo.Localization.Report.Report.ReportNA;

            return pointName;
        }

        private static string GetPointId(ILogicDataSet dataSet)
        {
            var measure = GetMeasure(dataSet);

            var pointId = measure != null
                ? measure.MeasuringPointId.Value
                : LordeNo.Localization.Report.Report.ReportNA;

            return pointId;
        }

        /// <summary>
        /// The first active calculation channel takes precedence. Physical channels are looked at
        /// only when there are no active calculation channels. If the first channel's lookup
        /// returns null, the result is null.
        /// </summary>
        private static ILogicChannelMeasure GetMeasure(ILogicDataSet dataSet)
        {
            var setup = dataSet.LogicSetup;
            if (setup.AllActiveCalculationChannelsNames.Any())
            {
                var channel = setup.GetLogicCalculationChannel(setup.AllActiveCalculationChannelsNames.First());
                if (channel != null)
                    return channel.Measure;
            }
            else if (setup.AllActivePhysicalChannelNames.Any())
            {
                var channel = setup.GetMeasurementPointForChannel(setup.AllActivePhysicalChannelNames.First());
                if (channel != null)
                    return channel.Measure;
            }

            return null;
        }
    }
}
