using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using NPOI.SS.UserModel;
using ReportResources = LordeNo.Localization.Report.Report;
using SetupResources = LordeNo.Localization.Setup.Setup;

namespace LordeNo.Logic.Report
{
    /// <summary>
    /// One sheet of the report. GenerateSheet takes the device data, configuration and diagrams and lets the
    /// derived sheet write itself; the Write helpers put texts and numbers into cells that span several columns,
    /// in the workbook's styles.
    /// </summary>
    public abstract class ExcelSheet
    {
        /// <summary>
        /// Longest text, in characters, of a rounded number that still fits its cell; longer ones are written in
        /// scientific notation.
        /// </summary>
        private const int MaxNumberLength = 8;

        private const string LogoImageName = "TELVETIALogoNeu";

        public enum TableHeaderStyle
        {
            Normal,
            Highlighted
        }

        public enum TableNumberStyle
        {
            Normal,
            Centered,
            Highlighted
        }

        public enum TablePropertyStyle
        {
            Normal,
            Centered,
            Italic,
            Added,
            Highlighted,
            Small,
            HighlightedSmall
        }

        public enum QualityColor
        {
            None,
            Green,
            Yellow,
            Red
        }

        protected ExcelSheet(string sheet, NPOIWorkbook workbook)
        {
            Sheet = sheet;
            Workbook = workbook;
        }

        /// <summary>
        /// Name of the sheet in the workbook.
        /// </summary>
        protected string Sheet { get; private set; }

        protected NPOIWorkbook Workbook { get; private set; }

        protected ILogicDeviceData DeviceData { get; private set; }

        /// <summary>
        /// The selected data set of the device data.
        /// </summary>
        protected ILogicDataSet DataSet { get; private set; }

        protected ILogicSetup LogicSetup { get; private set; }

        protected IConfiguration Config { get; private set; }

        protected ReportDiagrams Diagrams { get; private set; }

        /// <summary>
        /// Position of each active channel in AllActiveChannelsNames, which places its column block.
        /// </summary>
        protected IDictionary<string, int> ChannelIndexes { get; private set; }

        public void GenerateSheet(ILogicDeviceData deviceData, IConfiguration configuration, ReportDiagrams diagrams)
        {
            DeviceData = deviceData;
            Config = configuration;
            Diagrams = diagrams;
            DataSet = deviceData.Selection.DataSet;
            LogicSetup = DataSet.LogicSetup;
            ChannelIndexes = LogicSetup.AllActiveChannelsNames.Select((channel, index) => new { channel, index })
                .ToDictionary(entry => entry.channel, entry => entry.index);
            GenerateSheet();
        }

        protected abstract void GenerateSheet();

        /// <summary>
        /// Adds this sheet with the report's column width and no gridlines.
        /// </summary>
        protected void AddAsDefaultSheet()
        {
            Workbook.AddSheet(Sheet, false, new List<int>());
        }

        /// <summary>
        /// Logo and title, then the company; the rows after them stay empty.
        /// </summary>
        protected void WriteHeader(ref int row, Col lastCol)
        {
            Workbook.SetMergedRegionAndCell(Sheet, row, Col.A, Col.D, Workbook.Styles.HeaderHeadline, string.Empty);
            Workbook.SetMergedRegionAndCell(Sheet, row, Col.E, lastCol, Workbook.Styles.HeaderHeadline, Workbook.Title);
            Workbook.SetRowHeight(Sheet, row, 3);
            Workbook.SetImage(Sheet, LogoImageName, 0, 0, 0, 0, Col.A, row, Col.E, row + 1);
            row++;
            Workbook.SetMergedRegionAndCell(Sheet, row, Col.E, lastCol, Workbook.Styles.HeaderItemDecr, Workbook.Company);
            row++;
            WriteEmptyRow(ref row);
        }

        /// <summary>
        /// The measurement the report is made of: its name, and its selected time range when it holds points.
        /// </summary>
        protected void WriteSourceHeader(ref int row, Col lastCol)
        {
            var col = Col.A;
            WriteTableProperty(row, ref col, (int)lastCol + 1 - 6, DataSet.Selection.GetName(SelectionNameLength.Long, false), false, TablePropertyStyle.Normal);
            if (DataSet.Points.Any())
            {
                WriteTableProperty(row, ref col, 3, ReportResources.ReportCompareStart + ": " + Localizator.GetLocalizedDateTime(EDateTimeFormat.DateAndTime, DataSet.SelectedRangeStartTime), false, TablePropertyStyle.Normal);
                WriteTableProperty(row, ref col, 3, ReportResources.ReportCompareEnd + ": " + Localizator.GetLocalizedDateTime(EDateTimeFormat.DateAndTime, DataSet.SelectedRangeEndTime), false, TablePropertyStyle.Normal);
            }
            row++;
            WriteEmptyRow(ref row);
        }

        protected void WriteEmptyRow(ref int row)
        {
            row++;
        }

        /// <summary>
        /// Moves the row past a diagram's headline and picture rows.
        /// </summary>
        protected void FinalizeDiagram(ref int row, int rows, Col lastCol)
        {
            row += rows;
        }

        #region Table headers

        protected void WriteTableHeader(int row, ref Col col, int width, string text, TableHeaderStyle style = TableHeaderStyle.Normal)
        {
            WriteTableHeader(row, col, width, text, style);
            col += width;
        }

        protected void WriteTableHeader(int row, Col col, int width, string text, TableHeaderStyle style = TableHeaderStyle.Normal)
        {
            var cellStyle = style == TableHeaderStyle.Highlighted ? Workbook.Styles.TableColHeaderBold : Workbook.Styles.TableColHeader;
            Workbook.SetMergedRegionAndCell(Sheet, row, col, col + width - 1, cellStyle, text);
        }

        /// <summary>
        /// A table headline, then a row of column heads: an empty property and unit head, then one head per
        /// channel — every active channel (channelWidth), or only the physical ones (physicalChannelWidth) — and
        /// two per path difference channel (pathDifferenceWidth each). With pathDifferenceColumn, one more
        /// physicalChannelWidth head follows for the path differences when the data set has any.
        /// </summary>
        protected void WriteTableHeader(ref int row, Col startCol, string headline, int propertyWidth, int unitWidth,
            int channelWidth, int physicalChannelWidth, int pathDifferenceWidth, bool pathDifferenceColumn)
        {
            var channels = channelWidth > 0
                ? LogicSetup.AllActiveChannelsNames.Select(c => Tuple.Create(c, channelWidth))
                : LogicSetup.AllActivePhysicalChannelNames.Select(c => Tuple.Create(c, physicalChannelWidth));
            var heads = channels.ToList();
            if (pathDifferenceWidth > 0)
            {
                heads.AddRange(DataSet.PathDifferenceChannels.Select(c => Tuple.Create(c.ChannelID, 2 * pathDifferenceWidth)));
            }
            if (pathDifferenceColumn && DataSet.PathDifferenceChannels.Any())
            {
                heads.Add(Tuple.Create(DataSet.PathDifferenceChannels.First().ChannelID, physicalChannelWidth));
            }

            var width = propertyWidth + unitWidth + heads.Sum(h => h.Item2);
            Workbook.SetMergedRegionAndCell(Sheet, row, startCol, startCol + width - 1, Workbook.Styles.TableHeadline, headline);
            row++;

            var col = startCol;
            WriteTableHeader(row, ref col, propertyWidth, string.Empty);
            WriteTableHeader(row, ref col, unitWidth, string.Empty);
            foreach (var head in heads)
            {
                WriteTableHeader(row, ref col, head.Item2, head.Item1);
            }
            row++;
        }

        #endregion

        #region Texts

        protected void WriteTableProperty(int row, Col col, int length, string text)
        {
            WriteTableProperty(row, ref col, length, text, false, TablePropertyStyle.Normal);
        }

        protected void WriteTableProperty(int row, Col col, int length, string text, bool hasDifferences, TablePropertyStyle style)
        {
            WriteTableProperty(row, ref col, length, text, hasDifferences, style);
        }

        /// <summary>
        /// A value that differs from the compared one is written blue.
        /// </summary>
        protected void WriteTableProperty(int row, ref Col col, int length, string text, bool hasDifferences, TablePropertyStyle style)
        {
            var styles = Workbook.Styles;
            ICellStyle cellStyle;
            switch (style)
            {
                case TablePropertyStyle.Centered:
                case TablePropertyStyle.Small:
                    cellStyle = hasDifferences ? styles.TableItemCenterDifference : styles.TableItemCenter;
                    break;
                case TablePropertyStyle.Italic:
                    cellStyle = hasDifferences ? styles.TableItemItalicDifference : styles.TableItemItalic;
                    break;
                case TablePropertyStyle.Added:
                    cellStyle = styles.TableItemBlue;
                    break;
                case TablePropertyStyle.Highlighted:
                    cellStyle = styles.TableItemBold;
                    break;
                case TablePropertyStyle.HighlightedSmall:
                    cellStyle = styles.TableItemBoldCenter;
                    break;
                default:
                    cellStyle = hasDifferences ? styles.TableItemDifference : styles.TableItem;
                    break;
            }
            Workbook.SetMergedRegionAndCell(Sheet, row, col, col + length - 1, cellStyle, text ?? string.Empty);
            col += length;
        }

        protected void WriteTablePropertyCentered(int row, Col col, int length, string text, bool hasDifferences = false)
        {
            WriteTableProperty(row, ref col, length, text, hasDifferences, TablePropertyStyle.Centered);
        }

        protected void WriteTablePropertyAndEmptyUnit(int row, Col col, int propertyWidth, string property, int unitWidth)
        {
            WriteTableProperty(row, ref col, propertyWidth, property, false, TablePropertyStyle.Normal);
            WriteTableProperty(row, ref col, unitWidth, string.Empty, false, TablePropertyStyle.Centered);
        }

        /// <summary>
        /// A device default value, set apart in italics.
        /// </summary>
        protected void WriteDefaultValueCentered(int row, Col col, int length, string text, bool hasDifferences)
        {
            var style = hasDifferences ? Workbook.Styles.TableItemCenterLinkDifference : Workbook.Styles.TableItemCenterLink;
            Workbook.SetMergedRegionAndCell(Sheet, row, col, col + length - 1, style, text);
        }

        /// <summary>
        /// The input a value is measured by, in a single cell.
        /// </summary>
        protected void WriteTableLinkageCell(int row, Col col, string value, bool hasDifferences)
        {
            var style = hasDifferences ? Workbook.Styles.TableItemCenterLinkDifference : Workbook.Styles.TableItemCenterLink;
            Workbook.SetMergedRegionAndCell(Sheet, row, col, col, style, value);
        }

        protected static string GetFormatedString(bool value)
        {
            return value ? SetupResources.CommonYes : SetupResources.CommonNo;
        }

        protected static string GetStorageModeString(bool averageStoringEnabled)
        {
            return averageStoringEnabled ? SetupResources.SerialAndLoggerStorageModeAverage : SetupResources.SerialAndLoggerStorageModeSample;
        }

        /// <summary>
        /// "name = value" with the value in the given unit and its decimal places.
        /// </summary>
        protected static string GetSoundspeedCoeffString(ITransmitterValue value, IUnit unit, string name)
        {
            var number = unit.FromDefaultValue(value.ValueInDefaultUnit);
            return string.Format("{0} = {1}", name, number.ToString("F" + unit.DecimalPlaces, CultureInfo.CurrentCulture));
        }

        #endregion

        #region Numbers

        /// <summary>
        /// A statistic of a series, given in the default unit and written in the series' unit. A standard
        /// deviation is converted as a difference.
        /// </summary>
        protected void WriteTableNumberCell(int row, Col col, int length, ILogicDataSeries series, IUnit unit,
            double valueInDefaultUnit, bool isDeviation = false, QualityColor quality = QualityColor.None)
        {
            var value = unit.FromDefaultValue(valueInDefaultUnit, isDeviation || series.IsDifferenceSeries);
            WriteTableNumberCell(row, col, length, value, unit, quality, false, TableNumberStyle.Centered);
        }

        /// <summary>
        /// The style gives the unit's decimal places (none without a unit); percentages are written as fractions
        /// in a percent style, and numbers too long for their cell in scientific notation. Quality colours the
        /// cell, a difference makes it blue, Highlighted bold.
        /// </summary>
        protected void WriteTableNumberCell(int row, Col col, int length, double value, IUnit unit, QualityColor quality,
            bool hasDifferences, TableNumberStyle numberStyle)
        {
            var styles = Workbook.Styles;
            var bold = numberStyle == TableNumberStyle.Highlighted;
            var decimals = unit == null ? 0 : Math.Max(0, Math.Min(ReportNPOIWorkbook.MaxPrecision, unit.DecimalPlaces));
            var isPercent = unit != null && unit.UnlocalizedName == "%";
            ICellStyle style;

            if (isPercent)
            {
                value /= 100;
                style = SelectStyle(quality, hasDifferences, bold,
                    styles.TableItemPercentArray, styles.TableItemPercentBoldArray, styles.TableItemPercentDifferenceArray,
                    styles.TableItemPercentQualityGreenArray, styles.TableItemPercentQualityGreenBoldArray,
                    styles.TableItemPercentQualityYellowArray, styles.TableItemPercentQualityYellowBoldArray,
                    styles.TableItemPercentQualityRedArray, styles.TableItemPercentQualityRedBoldArray)[decimals];
            }
            else if (CheckForOversizeNumber(value, decimals))
            {
                style = value >= 0
                    ? SelectStyle(quality, hasDifferences, bold,
                        styles.TableItemPositiveOversize, styles.TableItemPositiveOversizeBold, styles.TableItemPositiveOversizeDifference,
                        styles.TableItemPositiveOversizeQualityGreen, styles.TableItemPositiveOversizeQualityGreenBold,
                        styles.TableItemPositiveOversizeQualityYellow, styles.TableItemPositiveOversizeQualityYellowBold,
                        styles.TableItemPositiveOversizeQualityRed, styles.TableItemPositiveOversizeQualityRedBold)
                    : SelectStyle(quality, hasDifferences, bold,
                        styles.TableItemNegativeOversize, styles.TableItemNegativeOversizeBold, styles.TableItemNegativeOversizeDifference,
                        styles.TableItemNegativeOversizeQualityGreen, styles.TableItemNegativeOversizeQualityGreenBold,
                        styles.TableItemNegativeOversizeQualityYellow, styles.TableItemNegativeOversizeQualityYellowBold,
                        styles.TableItemNegativeOversizeQualityRed, styles.TableItemNegativeOversizeQualityRedBold);
            }
            else
            {
                style = SelectStyle(quality, hasDifferences, bold,
                    styles.TableItemNumberArray, styles.TableItemNumberBoldArray, styles.TableItemNumberDifferenceArray,
                    styles.TableItemNumberQualityGreenArray, styles.TableItemNumberQualityGreenBoldArray,
                    styles.TableItemNumberQualityYellowArray, styles.TableItemNumberQualityYellowBoldArray,
                    styles.TableItemNumberQualityRedArray, styles.TableItemNumberQualityRedBoldArray)[decimals];
            }

            Workbook.SetMergedRegionAndCell(Sheet, row, col, col + length - 1, style, value);
        }

        private static T SelectStyle<T>(QualityColor quality, bool hasDifferences, bool bold, T normal, T normalBold,
            T difference, T green, T greenBold, T yellow, T yellowBold, T red, T redBold)
        {
            switch (quality)
            {
                case QualityColor.Green:
                    return bold ? greenBold : green;
                case QualityColor.Yellow:
                    return bold ? yellowBold : yellow;
                case QualityColor.Red:
                    return bold ? redBold : red;
            }
            if (hasDifferences)
            {
                return difference;
            }
            return bold ? normalBold : normal;
        }

        /// <summary>
        /// True when the value, rounded to the decimal places, is longer than MaxNumberLength characters.
        /// </summary>
        protected static bool CheckForOversizeNumber(double value, int decimalPlaces)
        {
            var text = Math.Abs(value).ToString("F" + decimalPlaces, CultureInfo.InvariantCulture);
            return text.Length > MaxNumberLength;
        }

        /// <summary>
        /// The colour of the range of the series' quality bar that holds the value (its absolute value for an
        /// absolute bar); None without a quality or a matching range.
        /// </summary>
        protected QualityColor GetQualityColorExtension(ILogicDataSeries series, double value)
        {
            var quality = DataSet.GetQuality(series);
            if (quality == null)
            {
                return QualityColor.None;
            }
            var checkedValue = quality.IsAbsoluteValueBar ? Math.Abs(value) : value;
            var range = quality.BarQuality.BarRanges.FirstOrDefault(r =>
                Math.Min(r.LowerLimit, r.UpperLimit) <= checkedValue && checkedValue <= Math.Max(r.LowerLimit, r.UpperLimit));
            if (range == null)
            {
                return QualityColor.None;
            }
            switch (range.Type)
            {
                case EQualityRangeType.Green:
                    return QualityColor.Green;
                case EQualityRangeType.Yellow:
                    return QualityColor.Yellow;
                default:
                    return QualityColor.Red;
            }
        }

        #endregion

        #region Calibrations

        protected bool IsDtCalibrationActive()
        {
            return LogicSetup.GlobalSettings.MeasureSettings.Miscellaneous.OffsetDeltaTCalibrations
                .Any(offset => !offset.DeltaTCalibration.IsIrrelevant && offset.DeltaTCalibration.ValueInDefaultUnit != 0);
        }

        protected bool IsSoundspeedCalibrationActive()
        {
            return LogicSetup.AllActiveUltraSonicChannelsNames
                .Select(channel => LogicSetup.GetUltraSonicMeasurementPointForChannel(channel))
                .Any(point => point.FurtherSettings.FieldCalibration.AnalyticsCorrection.Usage.IsActive());
        }

        /// <summary>
        /// No delta-t or sound speed calibration and every ultrasonic channel's velocity calibration at its
        /// default.
        /// </summary>
        protected bool IsAllCalibrationDefault()
        {
            return !IsDtCalibrationActive() && !IsSoundspeedCalibrationActive()
                && LogicSetup.AllActiveUltraSonicChannelsNames
                    .Select(channel => LogicSetup.GetUltraSonicMeasurementPointForChannel(channel))
                    .All(point => point.FurtherSettings.FieldCalibration.VelocityCalibrations.VelocityCalibration.Usage.IsDefault());
        }

        #endregion
    }
}
