/*
 * Writes Excel reports from a measurement loaded on a fresh Logic and reads them back with NPOI's
 * HSSF workbook. Checks cover the sheet names and their order, the layout of the raw data sheet,
 * and when the ISO uncertainty sheet appears. They also cover the HTML preview of a single tab and
 * the row limit of the raw data sheet.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Tests.DataSource;
using NPOI.HSSF.UserModel;
using Xunit;
using R = LordeNo.Localization.Report.Report;

namespace LordeNo.Tests.Logic
{
    /// <summary>The Excel report and its preview, written from a loaded measurement.</summary>
    public class ReportTests
    {
        /// <summary>Draws every uncertainty diagram as a blank picture.</summary>
        private sealed class BlankChart : ICustomChartProvider
        {
            /// <summary>
            /// Enumerates both value sequences and discards the result, then returns the logo bytes
            /// as the picture.
            /// </summary>
            public byte[] GetChart(IEnumerable<double> xValues, IEnumerable<double> yValues, IUnit xUnit, IUnit yUnit)
            {
                xValues.Concat(yValues).ToArray();
                return LordeNo.Logic.Report.ReportNPOIWorkbook.TelvetiaLogoBytes;
            }
        }

        /// <summary>The active data set of a measurement loaded on a new Logic, with raw data export on.</summary>
        private static ILogicDeviceData Load(params double[] volumeFlows)
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", 1, 0, volumeFlows)));
            connection.DeviceData.DataSets.Single().Selection.IsActive = true;
            // Raw data export is switched on in the configuration of the Logic just created, so
            // the raw data sheet is written.
            TestFactory.LastFactory.Config.CurrentConfiguration.ReportView.ExportData = true;
            return connection.DeviceData;
        }

        private static HSSFWorkbook Write(ILogicDeviceData deviceData, ReportDiagrams diagrams = null)
        {
            // Writes to a temporary .xls file and reopens it as an HSSF workbook for inspection.
            var report = Setups.TempFile(".xls");
            Assert.True(deviceData.WriteExcelReport(diagrams ?? new ReportDiagrams(), report));
            using (var stream = File.OpenRead(report))
                return new HSSFWorkbook(stream);
        }

        private static string[] SheetNames(HSSFWorkbook workbook)
        {
            // Sheet names in index order, so comparing them checks the order as well.
            return Enumerable.Range(0, workbook.NumberOfSheets).Select(workbook.GetSheetName).ToArray();
        }

        [Fact]
        public void AReportHoldsTheNamedSheetsAndTheRawData()
        {
            var deviceData = Load(1.5, 2.5, 3.5);
            // Marking the current setup turns a compare mode on, and the expected list then
            // includes both compare sheets.
            deviceData.CurrentSetup.Selection.IsMarked = true;
            Assert.NotEqual(ELogicConnectionCompareMode.None, deviceData.Selection.CompareMode);

            var workbook = Write(deviceData, new ReportDiagrams { DiagramsDiagrams = { new ReportDiagram("D", LordeNo.Logic.Report.ReportNPOIWorkbook.TelvetiaLogoBytes) { Rows = 10 } } });

            Assert.Equal(new[] { R.ReportSummary, R.ReportParameters, R.ReportDiagnostics, R.ReportDiagrams, R.ReportCompareParameters, R.ReportCompareDiagnostics, R.ReportRawData },
                SheetNames(workbook));
            var raw = workbook.GetSheet(R.ReportRawData);
            // The data rows start at row 3 with values in column 2, so three points fill rows 3 to
            // 5, and row 6 is missing.
            Assert.Equal(new[] { 1.5, 2.5, 3.5 }, Enumerable.Range(3, 3).Select(r => raw.GetRow(r).GetCell(2).NumericCellValue));
            Assert.Null(raw.GetRow(6));
            // Column 1 holds the point's time as an OLE Automation date; the first point is at
            // Measurements.Start.
            Assert.Equal(Measurements.Start.ToOADate(), raw.GetRow(3).GetCell(1).NumericCellValue);
            // Row 0 carries the channel ID above the value column.
            Assert.Equal("A", raw.GetRow(0).GetCell(2).StringCellValue);
        }

        /// <summary>
        /// Only the case with both advanced features and expert settings on includes the sheet.
        /// </summary>
        [Theory]
        [InlineData(true, true, true)]
        [InlineData(true, false, false)]
        [InlineData(false, true, false)]
        public void TheIsoUncertaintySheetNeedsAdvancedAndExpertSettings(bool advanced, bool expert, bool included)
        {
            var deviceData = Load(1.5);
            var config = TestFactory.LastFactory.Config.CurrentConfiguration;
            config.ReportView.UncertaintyReportConfig.Enabled = true;
            config.GlobalConfig.EnableAdvancedFeatures = advanced;
            config.GlobalConfig.EnableExpertSettings = expert;

            // The uncertainty diagram comes from BlankChart, so no real chart is drawn.
            var workbook = Write(deviceData, new ReportDiagrams { UncertaintyDiagram = new BlankChart() });

            Assert.Equal(included, SheetNames(workbook).Contains(R.ReportSheetUncertaintyISO));
            if (included)
            {
                // The filled summary cell stays clear of the report header written over the sheet.
                var summary = new NPOI.SS.Util.CellReference(workbook.GetName("Summary").RefersToFormula);
                var sheet = workbook.GetSheet(R.ReportSheetUncertaintyISO);
                Assert.NotEmpty(sheet.GetRow(summary.Row).GetCell(summary.Col).StringCellValue);
                Assert.DoesNotContain(sheet.MergedRegions, region => region.IsInRange(summary.Row, summary.Col));
            }
        }

        [Fact]
        public void ThePreviewOfATabIsTheHtmlOfThatTab()
        {
            var deviceData = Load(1.5, 2.5);

            // The preview of a single tab comes back as an XML document shaped like HTML.
            var preview = deviceData.GetExcelPreview(new ReportDiagrams(), EReportTab.Parameters);

            Assert.Equal("html", preview.DocumentType.Name);
            var body = preview.SelectSingleNode("/html/body");
            // One table and no h2 headings, so only the Parameters tab is rendered.
            Assert.Single(body.SelectNodes("table").Cast<System.Xml.XmlNode>());
            Assert.Empty(body.SelectNodes("h2").Cast<System.Xml.XmlNode>());
            Assert.Contains(R.ReportParametersGeneralMeasuringPointName, body.InnerText);
            Assert.Contains("Point A", body.InnerText);
            // The last row of the tab is there too, past the sheet's empty rows.
            Assert.Contains(LordeNo.Localization.Setup.Setup.ChannelCorrectionCalibrationSlope, body.InnerText);
            // Pictures are inlined as base64 PNG data URIs.
            Assert.NotNull(body.SelectSingleNode("//img[starts-with(@src, 'data:image/png;base64,')]"));
        }

        /// <summary>The raw data sheet stops at Excel.MaxDataRows rows; the later points are left out.</summary>
        [Fact]
        public void RawDataPastTheRowLimitIsLeftOut()
        {
            int limit = LordeNo.Definitions.Excel.MaxDataRows;
            // limit + 1 points with values 0 to limit.
            var deviceData = Load(Enumerable.Range(0, limit + 1).Select(i => (double)i).ToArray());

            var raw = Write(deviceData).GetSheet(R.ReportRawData);

            // With data starting at row 3, the last kept row is 3 + limit - 1 and holds limit - 1;
            // the row that would hold the point with value limit is absent.
            Assert.Equal(limit - 1, raw.GetRow(3 + limit - 1).GetCell(2).NumericCellValue);
            Assert.Null(raw.GetRow(3 + limit));
        }
    }
}
