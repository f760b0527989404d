/*
 * Builds spreadsheet reports from the currently selected data set. It either renders one tab into
 * an XML preview or writes a file with every sheet that applies, and it can later pull embedded
 * measurement data back out of such a file. Initialize must run before any other public method,
 * because every path reads the data set through the stored device data. Each sheet object gets the
 * shared workbook and is filled by AddTab or AddCustomTab with the current configuration and the
 * diagrams. When embedding is configured, the serialized series, preceded by one format byte, is
 * handed to the workbook. ExtractFluxusFileFromWorkbook reads it back from a picture whose first
 * 100 bytes match the logo bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using static LordeNo.Definitions.Excel;
using LordeNo.Localization.Report;
using LordeNo.Logic.Contracts;
using GardeVik.Tools.TraceLog;
using NPOI.HSSF.UserModel;

namespace LordeNo.Logic.Report
{
    using Report = LordeNo.Localization.Report.Report;

    /// <summary>
    /// Excelgenerator.
    /// </summary>
    public class ExcelGenerator : IExcelGenerator
    {
        /// <summary>
        /// One logger is shared by all instances. Failures in the public methods are logged here
        /// and turned into null or false return values instead of being thrown.
        /// </summary>
        private static readonly Source s_Log = new Source("Logic.Report.ExcelGenerator");

        /// <summary>
        /// This field is not readonly because Initialize sets it after construction. It stays null
        /// until then, so calling a public method first fails inside that method's exception
        /// handling.
        /// </summary>
        private ILogicDeviceData m_LogicDeviceData;
        private readonly IConfigurationManager m_ConfigurationManager;
        private readonly IEditStateValueProvider m_ValueProvider;

        /// <summary>
        /// initializes a new instance of the <see cref="ExcelGenerator"/> class.
        /// </summary>
        /// <param name="configurationManager">the configurationManager.</param>
        /// <param name="valueProvider">the valueProvider.</param>
        public ExcelGenerator(IConfigurationManager configurationManager, IEditStateValueProvider valueProvider)
        {
            this.m_ConfigurationManager = configurationManager;
            this.m_ValueProvider = valueProvider;
        }

        /// <summary>
        /// Replaces the device data that later preview, write and extract calls read. It must be
        /// called before those methods.
        /// </summary>
        public void Initialize(ILogicDeviceData logicDeviceData)
        {
            this.m_LogicDeviceData = logicDeviceData;
        }

        public XmlDocument GetExcelPreview(ReportDiagrams diagrams, EReportTab tab)
        {
            try
            {
                // Statistics are computed only for the Summary and Diagnostics tabs, the only
                // preview sheets that take them. For the other tabs the value stays null.
                IEnumerable<Statistics> statistics = null;
                if (tab == EReportTab.Summary || tab == EReportTab.Diagnostics)
                {
                    statistics = ReportHelpers.GetStatistics(m_LogicDeviceData.Selection.DataSet);
                }
                ReportNPOIWorkbook workbook;
                // Each case builds a fresh workbook holding a single sheet. No original data bytes
                // are passed, so a preview never carries embedded data.
                switch (tab)
                {
                    case EReportTab.Summary:
                        workbook = CreateWorkBook();
                        AddTab(diagrams, new ExcelSheetSummary(Report.ReportSummary, workbook, statistics, m_ValueProvider));
                        break;
                    case EReportTab.Parameters:
                        workbook = CreateWorkBook();
                        AddTab(diagrams, new ExcelSheetParameters(Report.ReportCompareParameters, workbook, m_ValueProvider));
                        break;
                    case EReportTab.Diagnostics:
                        workbook = CreateWorkBook();
                        AddTab(diagrams, new ExcelSheetDiagnostics(Report.ReportDiagnostics, workbook, statistics));
                        break;
                    case EReportTab.Diagrams:
                        workbook = CreateWorkBook();
                        AddTab(diagrams, new ExcelSheetDiagrams(Report.ReportDiagrams, workbook));
                        break;
                    case EReportTab.CompareParameters:
                        workbook = CreateWorkBook();
                        AddTab(diagrams, new ExcelSheetCompareParameters(Report.ReportCompareParameters, workbook, m_ValueProvider));
                        break;
                    case EReportTab.CompareDiagnostics:
                        workbook = CreateWorkBook();
                        AddTab(diagrams, new ExcelSheetCompareDiagnostics(Report.ReportCompareDiagnostics, workbook));
                        break;
                    // Unlike WriteExcelReport, the preview does not check the uncertainty Enabled
                    // flag or the feature flags. It only needs a measurement point.
                    case EReportTab.Uncertainty:
                        var mp = this.GetUncertaintyMeasurementPoint();
                        // No ultrasonic measurement point exists in any task, so an empty sheet is
                        // shown instead.
                        if (mp == null)
                        {
                            workbook = CreateWorkBook();
                            AddTab(diagrams, new ExcelSheetEmpty(workbook));
                            break;
                        }

                        var isoUncertaintyValues = new IsoUncertaintyInputValues(mp);
                        var customInternalWorkbook = new CustomReportWorkbookIsoUncertainty(isoUncertaintyValues, m_ConfigurationManager.CurrentConfiguration.ReportView, diagrams.UncertaintyDiagram);
                        workbook = CreateWorkBook(customWorkbook: customInternalWorkbook);
                        // Only visible custom sheets get a generated tab.
                        foreach (var customSheet in customInternalWorkbook.CustomSheets.Where((s) => s.Visible))
                        {
                            this.AddCustomTab(customSheet.SheetName, diagrams, workbook);
                        }

                        // This is called after all custom tabs are generated. The flag is false
                        // here and true in WriteExcelReport.
                        workbook.FinalizeCustomSheets(false);
                       
                        break;
                    default:
                        workbook = CreateWorkBook();
                        AddTab(diagrams, new ExcelSheetEmpty(workbook));
                        break;
                }

                return CreatePreview(diagrams, tab, workbook);
            }
            catch (Exception e)
            {
                // Any exception, including one caused by a missing Initialize call, makes the
                // preview return null.
                s_Log.LogError("GetExcelPreview - Failed to generate excel preview with exception: " + e);
                return null;
            }
        }

        /// <summary>
        /// Returns the point whose name equals the configured name, otherwise the first point
        /// found. For example, with "P2" configured and points P1 and P3, the result is P1. It
        /// returns null only when no task has ultrasonic points.
        /// </summary>
        private ILogicUltraSonicMeasurementPoint GetUncertaintyMeasurementPoint()
        {
            var configuredPoint = m_ConfigurationManager.CurrentConfiguration.ReportView.UncertaintyReportConfig.MeasurementPoint;
            // Points are flattened in task order, which decides which point serves as the
            // fallback.
            var measurementPoints = m_LogicDeviceData.Selection.DataSet.LogicSetup.MeasurementTasks.MeasurementTasks.SelectMany((mt) => mt.UltraSonicMeasurementPoints).ToArray();
            var wantedPoint = measurementPoints.FirstOrDefault((mp) => mp.Name == configuredPoint);
            return wantedPoint ?? measurementPoints.FirstOrDefault();
        }

        /// <summary>
        /// Writes the excel file.
        /// </summary>
        /// <param name="diagrams">the diagrams.</param>
        /// <param name="fileName">the fileName.</param>
        /// <returns>true when successful.</returns>
        public bool WriteExcelReport(ReportDiagrams diagrams, string fileName)
        {
            try
            {
                // only include the binary data when the user says so!
                var originalFluxusData = m_ConfigurationManager.CurrentConfiguration.ReportView.EmbedOriginalData ? this.GetBytesOfSelectedSeries() : null;
                // check if iso uncert should be included
                var measPoint = this.GetUncertaintyMeasurementPoint();
                // The ISO uncertainty sheets are included only when all four conditions hold: the
                // uncertainty report is enabled, advanced features are on, expert settings are on,
                // and a measurement point exists.
                var includeIsoUncert = m_ConfigurationManager.CurrentConfiguration.ReportView.UncertaintyReportConfig.Enabled && m_ConfigurationManager.CurrentConfiguration.GlobalConfig.EnableAdvancedFeatures && m_ConfigurationManager.CurrentConfiguration.GlobalConfig.EnableExpertSettings && measPoint != null;
                var isoValues = measPoint != null ? new IsoUncertaintyInputValues(measPoint) : null;
                var customIntenalWorkbook = includeIsoUncert ? new CustomReportWorkbookIsoUncertainty(isoValues, m_ConfigurationManager.CurrentConfiguration.ReportView, diagrams.UncertaintyDiagram) : null;
                // The embedded bytes and the custom workbook go in at construction, and custom
                // tabs are generated before any standard sheet.
                var workbook = CreateWorkBook(originalFluxusData, customIntenalWorkbook);
                if (customIntenalWorkbook != null)
                {
                    foreach (var customSheet in customIntenalWorkbook.CustomSheets.Where((cs) => cs.Visible))
                    {
                        this.AddCustomTab(customSheet.SheetName, diagrams, workbook);
                    }
                }

                // ToArray evaluates the statistics once, so the summary and diagnostics sheets
                // share the same results.
                var statistics = ReportHelpers.GetStatistics(this.m_LogicDeviceData.Selection.DataSet).ToArray();
                AddTab(diagrams, new ExcelSheetSummary(Report.ReportSummary, workbook, statistics, m_ValueProvider));
                AddTab(diagrams, new ExcelSheetParameters(Report.ReportParameters, workbook, m_ValueProvider));

                // hasData controls the diagnostics sheet (which signal snaps can also trigger),
                // the compare diagnostics sheet and the raw data sheet.
                var hasData = this.m_LogicDeviceData.Selection.DataSet.Series.Any();
                if (hasData || diagrams.SignalSnaps.Any())
                {
                    AddTab(diagrams, new ExcelSheetDiagnostics(Report.ReportDiagnostics, workbook, statistics));
                }

                if (diagrams.DiagramsDiagrams.Any())
                {
                    AddTab(diagrams, new ExcelSheetDiagrams(Report.ReportDiagrams, workbook));
                }

                if (this.m_LogicDeviceData.Selection.CompareMode != ELogicConnectionCompareMode.None)
                {
                    AddTab(diagrams, new ExcelSheetCompareParameters(Report.ReportCompareParameters, workbook, m_ValueProvider));
                    if (hasData)
                    {
                        AddTab(diagrams, new ExcelSheetCompareDiagnostics(Report.ReportCompareDiagnostics, workbook));
                    }
                }
                // The custom sheets are finalized after the compare sheets are added and before
                // the optional raw data sheet.
                workbook.FinalizeCustomSheets(true);
                if (this.m_ConfigurationManager.CurrentConfiguration.ReportView.ExportData)
                {
                    if (hasData)
                    {
                        AddTab(diagrams, new ExcelSheetData(Report.ReportRawData, workbook));
                    }
                }

                // The file is written only after every sheet has been generated. Nothing reaches
                // fileName until this call.
                workbook.WriteToFile(fileName);
                return true;
            }
            catch (Exception e)
            {
                s_Log.LogError("WriteExcelReport - Failed to write " + fileName + " with exception: " + e);
                // Any partial output is deleted so no broken report stays behind. Only an
                // IOException from the delete is caught; any other exception from Delete leaves
                // this method.
                if (File.Exists(fileName))
                {
                    try
                    {
                        File.Delete(fileName);
                    }
                    catch (IOException ioException)
                    {
                        s_Log.LogError("WriteExcelReport - Failed to delete file " + fileName + " with exception: " + ioException);
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Uses the same call pattern as AddTab, but builds an ExcelSheetCustom by name for the
        /// sheets the custom workbook defines.
        /// </summary>
        private void AddCustomTab(string sheetName, ReportDiagrams diagrams, ReportNPOIWorkbook workbook)
        {
            var configuration = this.m_ConfigurationManager.CurrentConfiguration;
            var customSheet = new ExcelSheetCustom(sheetName, workbook);
            customSheet.GenerateSheet(this.m_LogicDeviceData, configuration, diagrams);
        }

        /// <summary>
        /// Returns false with an empty path when the file cannot be read, no picture matches the
        /// logo, or nothing follows the logo bytes.
        /// </summary>
        public bool ExtractFluxusFileFromWorkbook(string pathToWorkbook, out string pathToFluxusFile)
        {
            var workbookInfo = new FileInfo(pathToWorkbook);
            // Every ".xls" in the file name is removed, so "report.xls" becomes the base name
            // "report" in the temp folder. The extension is added later.
            var tempFile = Path.Combine(Path.GetTempPath(), workbookInfo.Name.Replace(".xls", String.Empty));
            pathToFluxusFile = String.Empty;
            try
            {
                // FileShare.ReadWrite lets the workbook open even while another process holds it
                // open for writing.
                using (var fs = File.Open(pathToWorkbook, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    var hssfworkbook = new HSSFWorkbook(fs);
                    var fluxusPictureData = hssfworkbook.GetAllPictures().OfType<HSSFPictureData>().FirstOrDefault(this.IsTelvetiaLogo);
                    // A picture exactly as long as the logo bytes carries no appended payload.
                    if (fluxusPictureData == null || fluxusPictureData.Data.Length == ReportNPOIWorkbook.TelvetiaLogoBytes.Length)
                    {
                        return false;
                    }

                    // The byte right after the logo prefix is the format marker, and the payload
                    // starts one byte later. For example, with a logo length of 1000 and picture
                    // data of 1501 bytes, the marker is index 1000 and 500 bytes are written.
                    var ext = fluxusPictureData.Data[ReportNPOIWorkbook.TelvetiaLogoBytes.Length] == 0 ? ".fluxus" : ".flxXml";
                    pathToFluxusFile = tempFile + ext;
                    File.WriteAllBytes(pathToFluxusFile, fluxusPictureData.Data.Skip(ReportNPOIWorkbook.TelvetiaLogoBytes.Length + 1).ToArray());
                    return true;
                }
            }
            catch (Exception e)
            {
                s_Log.LogError(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Only the first 100 bytes are compared. A shorter picture is rejected before comparing,
        /// so pictures that carry extra bytes after the logo still match.
        /// </summary>
        private bool IsTelvetiaLogo(HSSFPictureData picture)
        {
            if (picture.Data.Length < 100)
            {
                return false;
            }

            return picture.Data.Take(100).SequenceEqual(ReportNPOIWorkbook.TelvetiaLogoBytes.Take(100));
        }

        /// <summary>
        /// Both arguments may be null. Previews pass neither, and a written report passes whichever
        /// ones apply.
        /// </summary>
        private static ReportNPOIWorkbook CreateWorkBook(byte[] fluxusFileBytes = null, ICustomReportWorkbook customWorkbook = null)
        {
            return new ReportNPOIWorkbook(fluxusFileBytes, customWorkbook);
        }

        /// <summary>
        /// Prefers the flxXML format when available, otherwise the first available format. If no
        /// format is available, First throws, and WriteExcelReport then returns false.
        /// </summary>
        private byte[] GetBytesOfSelectedSeries()
        {
            var dataFormats = this.m_LogicDeviceData.Selection.DataSet.AvailableDataFormats.ToArray();
            var dataFormat = dataFormats.Contains(FluxusDataFormat.FlxXMLFormat) ? FluxusDataFormat.FlxXMLFormat : dataFormats.First();
            using (var stream = new MemoryStream())
            {
                this.m_LogicDeviceData.Selection.DataSet.ToStream(dataFormat, stream);
                // The stream is rewound because serializing leaves the position at the end.
                // Without this, Read would copy nothing.
                stream.Position = 0;
                long bufferSize = stream.Length;
                // The array has one extra slot for the format byte. For example, a 500-byte stream
                // gives a 501-byte array with the format at index 0.
                var result = new byte[bufferSize + 1];
                result[0] = (byte)dataFormat;
                // A single read fills the rest of the array, since a MemoryStream returns all
                // requested bytes from its buffer. The length is cast to int for the Read call.
                stream.Read(result, 1, (int)bufferSize);
                return result;
            }
        }

        private XmlDocument CreatePreview(ReportDiagrams diagrams, EReportTab tab, ReportNPOIWorkbook workbook)
        {
            var activeDataSet = this.m_LogicDeviceData.Selection.DataSet;
            var logicSetup = activeDataSet.LogicSetup;
            var nrOfChannels = logicSetup.AllActiveChannelsNames.Count();
            var nrOfPCs = logicSetup.AllActivePhysicalChannelNames.Count();
            var nrOfPathDiffChannels = activeDataSet.PathDifferenceChannels.Count();
            // Counts the entries of DiagnosticsValues for which at least one series has that
            // logger column id. Columns that no series provides are not counted.
            var validColumns = DiagnosticsValues.Count(d => activeDataSet.Series.Any(s => s.LoggerColId == d));
            return workbook.CreatePreview(diagrams, tab, nrOfChannels, nrOfPCs, nrOfPathDiffChannels, validColumns);
        }

        /// <summary>
        /// The configuration is read on every call, so each sheet is generated with whatever
        /// configuration is current at that moment.
        /// </summary>
        private void AddTab(ReportDiagrams diagrams, ExcelSheet sheet)
        {
            var configuration = m_ConfigurationManager.CurrentConfiguration;
            sheet.GenerateSheet(this.m_LogicDeviceData, configuration, diagrams);
        }
    }
}
