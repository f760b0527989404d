/*
 * Builds a report workbook and turns its HTML preview into a self-contained page for a single
 * report tab. The constructor runs in a fixed order: the base class is set up with a title and a
 * protocol name, the logo is registered as a workbook image and kept as base64, and then every
 * cell style is built and handed to the base through SetStyles. CreatePreview takes the base HTML,
 * trims it to the first table, and swaps the text placeholders for inline base64 PNG image tags
 * sized from the Excel layout helpers. ReportHelpers is separate: it resolves the display name of
 * an analytic result and gathers the data series whose statistics the report shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.Logic.Common;
using LordeNo.Logic.Report.Properties;
using NPOI.SS.UserModel;

namespace LordeNo.Logic.Report
{
  public class ReportNPOIWorkbook : NPOIWorkbook
  {
    private readonly ICustomReportWorkbook m_CustomReportWorkbook;

    /// <summary>
    /// Built once, when the type is first used, from the embedded logo resource. All instances
    /// share this array, and AddImages reads it as the start of every logo byte array.
    /// </summary>
    public static readonly byte[] TelvetiaLogoBytes = ImageToByte(Resources.TELVETIALogo);

    /// <summary>
    /// The value 6 matches the highest index of the seven-entry style arrays built by
    /// CreateStyleArray, which cover 0 to 6 decimals.
    /// </summary>
    internal const int MaxPrecision = 6;

    /// <summary>
    /// Set by AddImages(byte[]) during construction and read by CreatePreview, so the preview
    /// always embeds the same bytes that were registered as the workbook logo.
    /// </summary>
    private string m_LogoImagePngAsBase64;

    /// <summary>
    /// AddImages runs before SetStyles(CreateStyles()). Both rely on the workbook that the base
    /// constructor has just created, because CreateStyles calls the base font and style factories.
    /// </summary>
    public ReportNPOIWorkbook(byte[] fluxusBinary = null, ICustomReportWorkbook customReportWorkbook = null)
      : base(
        "Example Metering Company",
        "Measuring Protocol", customReportWorkbook)
    {
      m_CustomReportWorkbook = customReportWorkbook;
      AddImages(fluxusBinary);
      SetStyles(CreateStyles());
    }

    /// <summary>
    /// Starts from the base HTML preview, keeps only the body's first table, and then edits the
    /// markup as plain text. Only Summary, Diagnostics, Diagrams and CompareDiagnostics receive
    /// chart images. Any other tab is only cleaned up. The channel and diagnostics counts are used
    /// only to size images through the Excel pixel helpers.
    /// </summary>
    public System.Xml.XmlDocument CreatePreview(ReportDiagrams diagrams, EReportTab tab, int activeChannels,
                                                int activePhysicalChannels, int pathDiffChannels,
                                                int diagnosticsValues)
    {
      var xml = CreateHtmlPreview();
      var node = xml.SelectSingleNode("/html/body");
      var tables = node.SelectNodes("table");
      // Every h2 directly under the body is removed, and every table after index 0 is removed, so
      // one table is left.
      var headings = node.SelectNodes("h2");
      foreach (var h in headings.OfType<System.Xml.XmlNode>())
      {
        node.RemoveChild(h);
      }
      for (int i = 1; i < tables.Count; i++)
      {
        node.RemoveChild(tables[i]);
      }
      var name = string.Empty;
      // Maps the tab to its localized title. A tab with no case falls back to its enum member
      // name, so an unmapped tab still gets a title string.
      switch (tab)
      {
        case EReportTab.Summary:
          name = LordeNo.Localization.Report.Report.ReportSummary;
          break;
        case EReportTab.Parameters:
          name = LordeNo.Localization.Report.Report.ReportParameters;
          break;
        case EReportTab.Diagnostics:
          name = LordeNo.Localization.Report.Report.ReportDiagnostics;
          break;
        case EReportTab.Diagrams:
          name = LordeNo.Localization.Report.Report.ReportDiagrams;
          break;
        case EReportTab.CompareParameters:
          name = LordeNo.Localization.Report.Report.ReportCompareParameters;
          break;
        case EReportTab.CompareDiagnostics:
          name = LordeNo.Localization.Report.Report.ReportCompareDiagnostics;
          break;
        case EReportTab.Uncertainty:
          name = LordeNo.Localization.Report.Report.ReportCompareUncertainty;
          break;
        default:
          name = tab.ToString();
          break;
      }
      // Everything from here on is string replacement over the serialized markup. Each inserted
      // fragment must therefore be well-formed XML, because the string is parsed back at the end.
      var innerXml = xml.InnerXml.Replace("<h2>" + name + "</h2>", "");
      // Puts a non-breaking space entity at the start of every cell with class c2, so even a cell
      // with no text has content.
      innerXml = innerXml.Replace("<td class=\"c2\">", "<td class=\"c2\">&#160;");
      // The replace is plain text, so every cell whose opening tag matches exactly, with colspan 4
      // and class c1, gets the logo as a fixed 167 by 51 pixel image. A cell with its attributes
      // in any other order is left untouched.
      var oldLogoRef = "<td colspan=\"4\" class=\"c1\">";
      var newLogoRef = "<td colspan=\"4\" class=\"c1\"><img width=\"167\" height=\"51\" src=\"data:image/png;base64," + m_LogoImagePngAsBase64 + "\"/>";
      innerXml = innerXml.Replace(oldLogoRef, newLogoRef);
      switch (tab)
      {
        // Summary uses fixed image sizes for two placeholder groups. The chart width comes from
        // the channel counts. The signal snap height comes from diagnosticsValues, so every snap
        // shares one size.
        case EReportTab.Summary:
          {
            int cw = Excel.GetPixelWidthForSummaryTabChart(
              activeChannels, activePhysicalChannels);
            int ch = Excel.PixelHeightForSummaryTabChart;
            innerXml = AddImagesFixedRowSize(innerXml,
                                             "SummaryChart",
                                             diagrams.SummaryDiagrams,
                                             cw,
                                             ch);
            cw = Excel.GetPixelWidthForSummaryTabSnapChart(
              activeChannels, activePhysicalChannels);
            ch = Excel.GetPixelHeightForSummaryTabSnapChart(diagnosticsValues);
            innerXml = AddImagesFixedRowSize(innerXml,
                                             "SummarySignalSnap",
                                             diagrams.SummarySignalSnaps,
                                             cw,
                                             ch);
          }
          break;
        case EReportTab.Diagnostics:
          {
            // Signal snaps on the Diagnostics tab are also all one size. Their width depends on
            // the active channels and the path difference channels.
            int cw = Excel.GetPixelWidthForDiagnosticsTabSignalChart(
              activeChannels, pathDiffChannels);
            int ch = Excel.PixelHeightForDiagnosticsTabSignalChart;
            innerXml = AddImagesFixedRowSize(innerXml,
                                             "SignalSnap",
                                             diagrams.SignalSnaps,
                                             cw,
                                             ch);
          }
          break;
        case EReportTab.Diagrams:
          {
            // Diagrams and CompareDiagnostics share the Summary chart width, but AddImages gives
            // each diagram its own height from its row count.
            int cw = Excel.GetPixelWidthForSummaryTabChart(
              activeChannels, activePhysicalChannels);
            innerXml = AddImages(innerXml,
                                 "DiagramsChart",
                                 diagrams.DiagramsDiagrams,
                                 cw);
          }
          break;
        case EReportTab.Uncertainty:
          // This removes only the literal English heading, whatever language the tab title uses.
          innerXml = innerXml.Replace("<h2>Uncertainty</h2>", "");
          break;
        case EReportTab.CompareDiagnostics:
          {
            int cw = Excel.GetPixelWidthForSummaryTabChart(
              activeChannels, activePhysicalChannels);
            innerXml = AddImages(innerXml,
                                 "CompareDiagnosticChart",
                                 diagrams.CompareDiagnosticsDiagrams,
                                 cw);
          }
          break;
      }
      // Assigning InnerXml parses the edited string back into the document. A malformed
      // replacement would throw here.
      xml.InnerXml = innerXml;
      // The doctype is added after the reparse, so the returned document serializes with an html
      // doctype before the root element.
      var docType = xml.CreateDocumentType("html", null, null, null);
      xml.InsertBefore(docType, xml.DocumentElement);
      return xml;
    }

    /// <summary>
    /// Every image gets the same width. The height comes from that diagram's Rows, cast to int and
    /// converted by Excel.GetPixelHeight. An empty list, or a placeholder that is not in the text,
    /// returns the markup unchanged.
    /// </summary>
    private static string AddImages(string xml, string placeHolderName, IList<ReportDiagram> diagrams,
                                    int widthInPixel)
    {
      foreach (var diagram in diagrams.Reverse())
      {
        int rowHeight = Excel.GetPixelHeight((int)diagram.Rows);
        var imgTag = "width=\"" + widthInPixel +
                     "\" height=\"" + rowHeight + "\"";
        // Placeholders are the name followed by the list index, for example "DiagramsChart0",
        // "DiagramsChart1". Replace is plain text, so "DiagramsChart1" would also match the start
        // of "DiagramsChart10", so the diagrams are visited from the highest index down and the
        // higher placeholder is replaced first.
        var placeHolder = placeHolderName + diagrams.IndexOf(diagram);
        // Self-closing the img tag keeps the markup parseable when CreatePreview assigns it back
        // to InnerXml.
        var newTag = "<img " + imgTag + " src=\"data:image/png;base64," + Convert.ToBase64String(diagram.Chart) + "\"/>";
        xml = xml.Replace(placeHolder, newTag);
      }
      return xml;
    }

    /// <summary>
    /// Embeds the specified images into the xml at the positions indicated by the placeholders,
    /// scaling the images to the given size (SignalSnap are given the same size for better comparison)
    /// </summary>
    private static string AddImagesFixedRowSize(string xml, string placeHolderName, IList<ReportDiagram> diagrams,
                                                int widthInPixel, int heightInPixel)
    {
      // All images share one size here, so the width and height attributes are built once, outside
      // the loop.
      var imgTag = "width=\"" + widthInPixel +
                   "\" height=\"" + heightInPixel + "\"";
      // Uses the same high-to-low order as AddImages, for the same reason. If one diagram instance
      // appears twice in the list, IndexOf returns its first position, so both visits target that
      // placeholder.
      foreach (var diagram in diagrams.Reverse())
      {
        var placeHolder = placeHolderName + diagrams.IndexOf(diagram);
        var newTag = "<img " + imgTag + " src=\"data:image/png;base64," + Convert.ToBase64String(diagram.Chart) + "\"/>";
        xml = xml.Replace(placeHolder, newTag);
      }
      return xml;
    }

    private void AddImages(byte[] fluxusBinary)
    {
      // With no extra bytes the logo is used as is. Otherwise the extra bytes are appended after
      // the logo bytes, and that combined array is both registered and kept as base64.
      var logoBytes = fluxusBinary == null
                        ? TelvetiaLogoBytes
                        : TelvetiaLogoBytes.Concat(fluxusBinary).ToArray();
      // Registers the bytes with the base workbook under a fixed image name. The same array is
      // encoded on the next line, so the workbook and the HTML preview embed identical bytes.
      AddImagePNG("TELVETIALogoNeu", logoBytes);
      m_LogoImagePngAsBase64 = Convert.ToBase64String(logoBytes);
    }

    /// <summary>
    /// Serializes the image into a byte array through System.Drawing's ImageConverter.
    /// </summary>
    private static byte[] ImageToByte(Image img)
    {
      var converter = new ImageConverter();
      return (byte[])converter.ConvertTo(img, typeof(byte[]));
    }

    /// <summary>
    /// Creates the font first and then a style using it. A data format is applied only for a
    /// non-empty format string, so null or "" keeps the style's default number format.
    /// </summary>
    private ICellStyle CreateStyle(Alignment alignment, Cell cell, Weight weight, Border border,
                                   string excelFormatString = null)
    {
      var font = CreateFont(cell, weight);
      var cellStyle = CreateStyle(font, alignment, cell, border);
      if (!String.IsNullOrEmpty(excelFormatString))
      {
        SetStyleDataFormat(cellStyle, excelFormatString);
      }
      return cellStyle;
    }

    private ICellStyle[] CreateStyleArray(Alignment alignment, Cell cell, Weight weight, Border border, bool isPercent,
                                          string formatString = "0")
    {
      // Indices 0 to 6 select the number of decimals. For example, with format "0", index 3
      // repeats "0" three times, giving "0.000", or "0.000%" when isPercent is set.
      var arr = new ICellStyle[7];

      for (int i = 0; i < arr.Length; i++)
      {
        // Insert with a count adds formatString i times. With "#" and i = 2 this gives "##", so
        // the format is "0.##", and trailing zero decimals are hidden.
        var numberFormatString = new StringBuilder().Insert(0, formatString, i).ToString();
        string excelFormatString = string.Format("0." + numberFormatString);
        if (i == 0)
        {
          // At index 0 the loop would produce "0.", so it is replaced by "0", which has no decimal
          // point. A percent sign is still appended afterwards, giving "0%".
          excelFormatString = "0";
        }
        if (isPercent)
        {
          excelFormatString += "%";
        }
        arr[i] = CreateStyle(alignment, cell, weight, border, excelFormatString);
      }
      return arr;
    }

    /// <summary>
    /// Builds the full style set once per workbook. Each entry combines an alignment, a cell font
    /// and fill, a weight and a border, and optionally a number format. The two date formats come
    /// from the localized date-time pattern, the long one (true argument) and the short one,
    /// converted for Excel.
    /// </summary>
    private Styles CreateStyles()
    {
      var longFormat =
        Localizator.GetLocalizedDateTimeFormatString(EDateTimeFormat.DateTime, true);
      var shortFormat =
        Localizator.GetLocalizedDateTimeFormatString(EDateTimeFormat.DateTime, false);
      var newRawDataFormat = DateTimeToExcel(shortFormat);
      var newRawDataFormatFf = DateTimeToExcel(longFormat);
      // The "Positive" oversize styles use scientific format with two mantissa decimals
      // ("0.00E+00"). The "Negative" ones use one ("0.0E+00"). Each is repeated across the normal,
      // bold, difference and green, yellow and red cell variants.
      return new Styles
      {
        // Set general styles

        HeaderHeadline = CreateStyle(Alignment.LeftBottom, Cell.Arial11, Weight.Bold, Border.Underline),
        HeaderItemDecr = CreateStyle(Alignment.LeftBottom, Cell.Arial7, Weight.Normal, Border.No),
        HeaderItems = CreateStyle(Alignment.LeftBottomWrap, Cell.Arial7, Weight.Normal, Border.Underline),

        TableHeadline = CreateStyle(Alignment.CenterBottom, Cell.Arial9, Weight.Bold, Border.No),

        TableColHeader = CreateStyle(Alignment.LeftBottom, Cell.Arial8GreyCell, Weight.Normal, Border.Full),
        TableColHeaderBold = CreateStyle(Alignment.LeftBottom, Cell.Arial8GreyCell, Weight.Bold, Border.Full),
        TableColHeaderCenter = CreateStyle(Alignment.CenterBottom, Cell.Arial8GreyCell, Weight.Normal, Border.Full),
        TableColHeaderCenterWrap = CreateStyle(Alignment.CenterBottomWrap, Cell.Arial8GreyCell, Weight.Normal, Border.Full),

        TableItem = CreateStyle(Alignment.LeftBottom, Cell.Arial7, Weight.Normal, Border.Full),
        TableItemDifference = CreateStyle(Alignment.LeftBottom, Cell.Arial7Blue, Weight.Normal, Border.Full),
        TableItemItalic = CreateStyle(Alignment.LeftBottom, Cell.Arial7, Weight.Italic, Border.Full),
        TableItemItalicDifference = CreateStyle(Alignment.LeftBottom, Cell.Arial7Blue, Weight.Italic, Border.Full),
        TableItemBold = CreateStyle(Alignment.LeftBottom, Cell.Arial7, Weight.Bold, Border.Full),
        TableItemBoldCenter = CreateStyle(Alignment.CenterBottom, Cell.Arial7, Weight.Bold, Border.Full),
        TableItemCenter = CreateStyle(Alignment.CenterBottom, Cell.Arial7, Weight.Normal, Border.Full),
        TableItemCenterWrap = CreateStyle(Alignment.CenterBottomWrap, Cell.Arial7, Weight.Normal, Border.Full),
        TableItemCenterWrapDifference = CreateStyle(Alignment.CenterBottomWrap, Cell.Arial7Blue, Weight.Normal,
                                                    Border.Full),
        TableItemCenterDifference = CreateStyle(Alignment.CenterBottom, Cell.Arial7Blue, Weight.Normal, Border.Full),
        TableItemCenterLink = CreateStyle(Alignment.CenterBottom, Cell.Arial7, Weight.Italic, Border.Full),
        TableItemCenterLinkDifference = CreateStyle(Alignment.CenterBottom, Cell.Arial7Blue, Weight.Italic, Border.Full),

        TableItemWrap = CreateStyle(Alignment.LeftCenterWrap, Cell.Arial7, Weight.Normal, Border.Full),

        // blue
        TableItemBlue = CreateStyle(Alignment.LeftBottom, Cell.Arial7Blue, Weight.Normal, Border.Full),

        PicturePlaceHolder = CreateStyle(Alignment.CenterCenter, Cell.Arial7, Weight.Normal, Border.No),

        TableItemNa = CreateStyle(Alignment.CenterBottom, Cell.Arial7Grey, Weight.Normal, Border.Full),
        TableItemFail = CreateStyle(Alignment.CenterBottom, Cell.Arial7DarkRed, Weight.Normal, Border.Full),
        TableItemErrorBitsSet = CreateStyle(Alignment.CenterBottom, Cell.Arial7Orange, Weight.Normal, Border.Full),
        TableItemGPPBitSet = CreateStyle(Alignment.CenterBottom, Cell.Arial7Blue, Weight.Normal, Border.Full),

        TableItemPositiveOversize = CreateStyle(Alignment.CenterBottom, Cell.Arial7, Weight.Normal, Border.Full, "0.00E+00"),
        TableItemPositiveOversizeBold = CreateStyle(Alignment.CenterBottom, Cell.Arial7, Weight.Bold, Border.Full, "0.00E+00"),
        TableItemPositiveOversizeDifference = CreateStyle(Alignment.CenterBottom, Cell.Arial7Blue, Weight.Normal, Border.Full, "0.00E+00"),
        TableItemPositiveOversizeQualityGreen = CreateStyle(Alignment.CenterBottom, Cell.Arial7GreenCell, Weight.Normal, Border.Full, "0.00E+00"),
        TableItemPositiveOversizeQualityGreenBold = CreateStyle(Alignment.CenterBottom, Cell.Arial7GreenCell, Weight.Bold, Border.Full, "0.00E+00"),
        TableItemPositiveOversizeQualityYellow = CreateStyle(Alignment.CenterBottom, Cell.Arial7YellowCell, Weight.Normal, Border.Full, "0.00E+00"),
        TableItemPositiveOversizeQualityYellowBold = CreateStyle(Alignment.CenterBottom, Cell.Arial7YellowCell, Weight.Bold, Border.Full, "0.00E+00"),
        TableItemPositiveOversizeQualityRed = CreateStyle(Alignment.CenterBottom, Cell.Arial7RedCell, Weight.Normal, Border.Full, "0.00E+00"),
        TableItemPositiveOversizeQualityRedBold = CreateStyle(Alignment.CenterBottom, Cell.Arial7RedCell, Weight.Bold, Border.Full, "0.00E+00"),

        HeaderItemsPositiveOversize = CreateStyle(Alignment.RightBottom, Cell.Arial7, Weight.Normal, Border.Underline, "0.00E+00"),

        TableItemNegativeOversize = CreateStyle(Alignment.CenterBottom, Cell.Arial7, Weight.Normal, Border.Full, "0.0E+00"),
        TableItemNegativeOversizeBold = CreateStyle(Alignment.CenterBottom, Cell.Arial7, Weight.Bold, Border.Full, "0.0E+00"),
        TableItemNegativeOversizeDifference = CreateStyle(Alignment.CenterBottom, Cell.Arial7Blue, Weight.Normal, Border.Full, "0.0E+00"),
        TableItemNegativeOversizeQualityGreen = CreateStyle(Alignment.CenterBottom, Cell.Arial7GreenCell, Weight.Normal, Border.Full, "0.0E+00"),
        TableItemNegativeOversizeQualityGreenBold = CreateStyle(Alignment.CenterBottom, Cell.Arial7GreenCell, Weight.Bold, Border.Full, "0.0E+00"),
        TableItemNegativeOversizeQualityYellow = CreateStyle(Alignment.CenterBottom, Cell.Arial7YellowCell, Weight.Normal, Border.Full, "0.0E+00"),
        TableItemNegativeOversizeQualityYellowBold = CreateStyle(Alignment.CenterBottom, Cell.Arial7YellowCell, Weight.Bold, Border.Full, "0.0E+00"),
        TableItemNegativeOversizeQualityRed = CreateStyle(Alignment.CenterBottom, Cell.Arial7RedCell, Weight.Normal, Border.Full, "0.0E+00"),
        TableItemNegativeOversizeQualityRedBold = CreateStyle(Alignment.CenterBottom, Cell.Arial7RedCell, Weight.Bold, Border.Full, "0.0E+00"),

        HeaderItemsNegativeOversize = CreateStyle(Alignment.RightBottom, Cell.Arial7, Weight.Normal, Border.Underline, "0.0E+00"),

        KFactorInvOversize = CreateStyle(Alignment.RightBottom, Cell.Arial7, Weight.Normal, Border.Underline, "0.00E+00"),
        KFactorOversize = CreateStyle(Alignment.RightBottom, Cell.Arial7, Weight.Normal, Border.Underline, "0.00E+00"),

        TableItemRawDataDateTimeFf = CreateStyle(Alignment.LeftBottom, Cell.Arial8, Weight.Normal, Border.Full, newRawDataFormatFf),
        TableItemRawDataDateTime = CreateStyle(Alignment.LeftBottom, Cell.Arial8, Weight.Normal, Border.Full, newRawDataFormat),

        TableLegend = CreateStyle(Alignment.LeftBottomWrap, Cell.Arial8, Weight.Normal, Border.Full),

        // Number format selector

        HeaderItemsArray = CreateStyleArray(Alignment.RightBottom, Cell.Arial7, Weight.Normal, Border.Underline, false, "0"),
        TableItemNumberArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7, Weight.Normal, Border.Full, false, "0"),
        TableItemNumberBoldArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7, Weight.Bold, Border.Full, false, "0"),
        TableItemNumberDifferenceArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7Blue, Weight.Normal, Border.Full, false, "0"),

        TableItemPercentArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7, Weight.Normal, Border.Full, true, "0"),
        TableItemPercentBoldArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7, Weight.Bold, Border.Full, true, "0"),
        TableItemPercentDifferenceArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7Blue, Weight.Normal, Border.Full, true, "0"),

        TableItemNumberQualityGreenArray =
          CreateStyleArray(Alignment.CenterBottom, Cell.Arial7GreenCell, Weight.Normal, Border.Full, false, "0"),
        TableItemNumberQualityGreenBoldArray =
          CreateStyleArray(Alignment.CenterBottom, Cell.Arial7GreenCell, Weight.Bold, Border.Full, false, "0"),
        TableItemPercentQualityGreenArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7GreenCell, Weight.Normal,
                                                             Border.Full, true, "0"),
        TableItemPercentQualityGreenBoldArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7GreenCell,
                                                                 Weight.Bold, Border.Full, true, "0"),

        TableItemNumberQualityYellowArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7YellowCell,
                                                             Weight.Normal, Border.Full, false, "0"),
        TableItemNumberQualityYellowBoldArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7YellowCell,
                                                                 Weight.Bold, Border.Full, false, "0"),
        TableItemPercentQualityYellowArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7YellowCell,
                                                              Weight.Normal, Border.Full, true, "0"),
        TableItemPercentQualityYellowBoldArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7YellowCell,
                                                                  Weight.Bold, Border.Full, true, "0"),

        TableItemNumberQualityRedArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7RedCell, Weight.Normal,
                                                          Border.Full, false, "0"),
        TableItemNumberQualityRedBoldArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7RedCell, Weight.Bold,
                                                              Border.Full, false, "0"),
        TableItemPercentQualityRedArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7RedCell, Weight.Normal,
                                                           Border.Full, true, "0"),
        TableItemPercentQualityRedBoldArray = CreateStyleArray(Alignment.CenterBottom, Cell.Arial7RedCell, Weight.Bold,
                                                               Border.Full, true, "0"),

        FreqFullItemsArray = CreateStyleArray(Alignment.RightBottom, Cell.Arial7, Weight.Normal, Border.Underline, false,
                                              "#"),
        KFactorArray = CreateStyleArray(Alignment.RightBottom, Cell.Arial7, Weight.Normal, Border.Underline, false, "#"),
        KFactorInvArray = CreateStyleArray(Alignment.RightBottom, Cell.Arial7, Weight.Normal, Border.Underline, false,
                                           "#")
      };
    }

    /// <summary>
    /// Format specified in DateTime.tostring()
    /// </summary>
    private static string DateTimeToExcel(string dateTime)
    {
      // The string is lowercased first, so "tt" can then be found in one case. For example,
      // "HH:mm:ss.fff tt" becomes "hh:mm:ss.000 AM/PM". Excel writes fractional seconds as zeros
      // after the seconds and uses AM/PM for the 12-hour marker.
      var excelFormat = dateTime.ToLower();
      excelFormat = excelFormat.Replace("fff", "000");
      excelFormat = excelFormat.Replace("tt", "AM/PM");
      return excelFormat;
    }
  }

  internal static class ReportHelpers
  {
    /// <summary>
    /// Looks up the selected fluid's analytic result and the first available analytic measure with
    /// that result. If no such measure exists, the result is an empty string. When the units table
    /// gives no GPP for the result, the measure's unlocalized name is returned. Otherwise the enum
    /// member name is used as a Label key for the localized text.
    /// </summary>
    internal static string GetAnalyticsResultName(ILogicMeasurementPoint measurementPoint)
    {
      EAnalyticResult analyticResult = measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticMeasureResult.Value;
      ILogicAnalyticMeasure analyticMeasure = measurementPoint.MeasurementAndFluid.SelectedFluid.AvailableAnalyticMeasures.FirstOrDefault(m => m.Result == analyticResult);
      if (analyticMeasure == null)
      {
        return String.Empty;
      }
      GPP gpp = Definitions.Units.GetAnalyticsGPP(analyticResult);
      if (GPP.Undef == gpp)
      {
        return analyticMeasure.UnlocalizedName;
      }
      var xmlEquivalent = Enum.GetName(typeof(EAnalyticResult), analyticResult);
      var localizationTranslation = Localizator.GetText(ECategory.Label, xmlEquivalent);
      return localizationTranslation;
    }

    /// <summary>
    /// Collects series in a fixed order and passes that list to dataSet.Statistics.Get. First comes
    /// the primary measure column for each active channel, then the VProfileAverage0 column per
    /// channel, then each diagnostics column per channel followed by its path difference series. A
    /// series that is not in the data set is skipped without error.
    /// </summary>
    internal static IEnumerable<Statistics> GetStatistics(ILogicDataSet dataSet)
    {
      var measuredValueSeries = new List<ILogicDataSeries>();
      // The primary result comes only from the measurement point of the first active channel, and
      // that one column is looked up for every channel. With no active channel, or no measurement
      // point for it, only the diagnostics part runs.
      var channelId = dataSet.LogicSetup.AllActiveChannelsNames.FirstOrDefault();
      if (channelId != null)
      {
        var mp = dataSet.LogicSetup.GetMeasurementPointForChannel(channelId);
        if (mp != null)
        {
          var id = mp.MeasurementAndFluid.Measure.PrimaryMeasureResult.Value;
          var primaryMeasureResultColId = ColConversions.GetLoggerColFromPrimaryMeasureResult(id);
          foreach (var channel in dataSet.LogicSetup.AllActiveChannelsNames)
          {
            var series = dataSet.Series.FirstOrDefault(s => s.Channel.ChannelID == channel && s.LoggerColId == primaryMeasureResultColId);
            if (series != null)
            {
              measuredValueSeries.Add(series);
            }
          }

          // When the primary result is already the profile average, the extra VProfileAverage0
          // series are not collected.
          if (id != EPrimaryResultId.ResultVProfileAverage)
          {
            foreach (var channel in dataSet.LogicSetup.AllActiveChannelsNames)
            {
              var series = dataSet.Series.FirstOrDefault(s => s.Channel.ChannelID == channel && s.LoggerColId == ELoggerCol.VProfileAverage0);
              if (series != null)
              {
                measuredValueSeries.Add(series);
              }
            }
          }
        }
      }

      foreach (var colId in Excel.DiagnosticsValues)
      {
        foreach (var channel in dataSet.LogicSetup.AllActiveChannelsNames)
        {
          var series = dataSet.Series.FirstOrDefault(s => s.Channel.ChannelID == channel && s.LoggerColId == colId);
          if (series != null)
          {
            measuredValueSeries.Add(series);
          }
        }
        // For each path difference channel, every path difference type is checked. Only the first
        // definition whose source column is the current diagnostics column is used. Its series
        // must be a calculation channel with the same channel ID and that definition's path
        // difference column.
        foreach (var channel in dataSet.PathDifferenceChannels)
        {
          foreach (EPathDifferenceType pathDiffType in Enum.GetValues(typeof(EPathDifferenceType)))
          {
            if (PathDifferences.AvailablePathDifferences.Any(p => p.Type == pathDiffType && p.SourceLoggerCol == colId))
            {
              var pathDef = PathDifferences.AvailablePathDifferences.First(p => p.Type == pathDiffType && p.SourceLoggerCol == colId);
              var series = dataSet.Series.FirstOrDefault(s => s.Channel.ChannelType == EChannelType.Calculation &&
                                                           s.LoggerColId == pathDef.PathDiffLoggerCol &&
                                                           s.Channel.ChannelID == channel.ChannelID);
              if (series != null)
              {
                measuredValueSeries.Add(series);
              }
            }
          }
        }
      }
      return dataSet.Statistics.Get(measuredValueSeries);
    }
  }
}
