/*
 * Wraps an HSSF (.xls) workbook that is either empty or loaded from the bytes of a custom
 * template, in which case the template's sheets are renamed from its sheet list. Derived classes
 * build fonts and cell styles through the Styles helpers and install them with SetStyles. The
 * report sheets then call AddSheet and fill cells through SetCell and SetMergedRegionAndCell. A
 * picture must be registered by name with AddImagePNG before SetImage can place it, and drawings
 * are cached per sheet name so that each sheet gets one. For a template, FinalizeCustomSheets runs
 * after the sheets are written, and the result is then saved with WriteToFile or rendered with
 * CreateHtmlPreview.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using LordeNo.Definitions;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS;
using NPOI.SS.Converter;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace LordeNo.Logic.Report
{
    /// <summary>
    /// An .xls workbook (new, or the custom template it is given) with the helpers the report sheets use.
    /// Sheets and pictures are addressed by name; a merged region gets the style on every cell, so its borders
    /// are drawn all round.
    /// </summary>
    public class NPOIWorkbook
    {
        private readonly HSSFWorkbook m_Workbook;
        /// <summary>
        /// This stays null when no template was given, and in that case FinalizeCustomSheets
        /// returns immediately.
        /// </summary>
        private readonly ICustomReportWorkbook m_CustomReportWorkbook;
        /// <summary>
        /// Maps a picture name to the index that AddPicture returned. Registering the same name
        /// again points the name at the newer picture.
        /// </summary>
        private readonly Dictionary<string, int> m_Pictures = new Dictionary<string, int>();
        /// <summary>
        /// Keyed by sheet name, so each sheet's drawing is created only once.
        /// </summary>
        private readonly Dictionary<string, IDrawing> m_Drawings = new Dictionary<string, IDrawing>();

        /// <summary>
        /// The sheets of a custom workbook take their names from its sheet list, by position.
        /// </summary>
        protected NPOIWorkbook(string company, string title, ICustomReportWorkbook customReportWorkbook)
        {
            Company = company;
            Title = title;
            m_CustomReportWorkbook = customReportWorkbook;
            if (customReportWorkbook == null)
            {
                m_Workbook = new HSSFWorkbook();
                return;
            }

            // The whole workbook is read from the template's bytes, including its sheets, names
            // and formulas.
            m_Workbook = new HSSFWorkbook(new MemoryStream(customReportWorkbook.WorkbookBinary));
            foreach (var customSheet in customReportWorkbook.CustomSheets)
            {
                // Each custom sheet's Index must be a position that exists in the template.
                m_Workbook.SetSheetName(customSheet.Index, customSheet.SheetName);
            }
        }

        public string Company { get; private set; }

        public string Title { get; private set; }

        /// <summary>
        /// This is null until SetStyles runs. Since the sheet helpers read their cell styles from
        /// here, SetStyles has to be called before any sheet is written.
        /// </summary>
        public Styles Styles { get; private set; }

        protected void SetStyles(Styles styles)
        {
            Styles = styles;
        }

        #region Styles

        /// <summary>
        /// Every call adds a new font to the workbook.
        /// </summary>
        protected IFont CreateFont(Cell cell, Weight weight)
        {
            var font = m_Workbook.CreateFont();
            font.FontName = "Arial";
            // The size follows the cell kind: Arial11 gives 11 pt, Arial9 gives 9, Arial8 and
            // Arial8GreyCell give 8, and every other kind gives 7.
            switch (cell)
            {
                case Cell.Arial11:
                    font.FontHeightInPoints = 11;
                    break;
                case Cell.Arial9:
                    font.FontHeightInPoints = 9;
                    break;
                case Cell.Arial8:
                case Cell.Arial8GreyCell:
                    font.FontHeightInPoints = 8;
                    break;
                default:
                    font.FontHeightInPoints = 7;
                    break;
            }
            // Only the four coloured Arial7 kinds change the colour. All other kinds keep the
            // default font colour.
            switch (cell)
            {
                case Cell.Arial7Grey:
                    font.Color = HSSFColor.Grey50Percent.Index;
                    break;
                case Cell.Arial7Blue:
                    font.Color = HSSFColor.Blue.Index;
                    break;
                case Cell.Arial7DarkRed:
                    font.Color = HSSFColor.DarkRed.Index;
                    break;
                case Cell.Arial7Orange:
                    font.Color = HSSFColor.Orange.Index;
                    break;
            }
            // Bold and italic cannot both be set, and any other weight leaves both off.
            font.IsBold = weight == Weight.Bold;
            font.IsItalic = weight == Weight.Italic;
            return font;
        }

        protected ICellStyle CreateStyle(IFont font, Alignment alignment, Cell cell, Border border)
        {
            var style = m_Workbook.CreateCellStyle();
            style.SetFont(font);

            // Horizontal centring applies to the three Center kinds and right alignment to
            // RightBottom. Every other alignment is left.
            switch (alignment)
            {
                case Alignment.CenterBottom:
                case Alignment.CenterBottomWrap:
                case Alignment.CenterCenter:
                    style.Alignment = HorizontalAlignment.Center;
                    break;
                case Alignment.RightBottom:
                    style.Alignment = HorizontalAlignment.Right;
                    break;
                default:
                    style.Alignment = HorizontalAlignment.Left;
                    break;
            }
            style.VerticalAlignment = alignment == Alignment.LeftCenterWrap || alignment == Alignment.CenterCenter
                ? VerticalAlignment.Center
                : VerticalAlignment.Bottom;
            style.WrapText = alignment == Alignment.LeftBottomWrap || alignment == Alignment.CenterBottomWrap
                || alignment == Alignment.LeftCenterWrap;

            // A null fill means the style has no background. The six cell kinds listed below get a
            // solid colour.
            short? fill = null;
            switch (cell)
            {
                case Cell.Arial8GreyCell:
                    fill = HSSFColor.Grey25Percent.Index;
                    break;
                case Cell.Arial7DarkGreyCell:
                    fill = HSSFColor.Grey50Percent.Index;
                    break;
                case Cell.Arial7GreenCell:
                    fill = HSSFColor.LightGreen.Index;
                    break;
                case Cell.Arial7YellowCell:
                    fill = HSSFColor.LightYellow.Index;
                    break;
                case Cell.Arial7RedCell:
                    fill = HSSFColor.Rose.Index;
                    break;
                case Cell.Arial7DarkRedCell:
                    fill = HSSFColor.Red.Index;
                    break;
            }
            if (fill.HasValue)
            {
                style.FillForegroundColor = fill.Value;
                // Without a solid pattern, Excel does not display the foreground fill colour.
                style.FillPattern = FillPattern.SolidForeground;
            }

            // Border kinds not listed here produce a style without borders.
            switch (border)
            {
                case Border.Underline:
                    style.BorderBottom = BorderStyle.Thin;
                    break;
                case Border.Full:
                    style.BorderTop = style.BorderBottom = style.BorderLeft = style.BorderRight = BorderStyle.Thin;
                    break;
                case Border.DashedBlue:
                    style.BorderTop = style.BorderBottom = style.BorderLeft = style.BorderRight = BorderStyle.Dashed;
                    style.TopBorderColor = style.BottomBorderColor = style.LeftBorderColor = style.RightBorderColor = HSSFColor.Blue.Index;
                    break;
            }
            return style;
        }

        protected void SetStyleDataFormat(ICellStyle style, string excelFormatString)
        {
            // GetFormat returns the index of a format string the workbook already has, or adds the
            // string and returns the new index.
            style.DataFormat = m_Workbook.CreateDataFormat().GetFormat(excelFormatString);
        }

        #endregion

        #region Sheets, rows and cells

        /// <summary>
        /// Widths are in characters, from column A on; the other columns get the report's column width.
        /// </summary>
        public ISheet AddSheet(string sheetName, bool displayGridlines, IList<int> columnWidths)
        {
            var sheet = m_Workbook.CreateSheet(sheetName);
            sheet.DisplayGridlines = displayGridlines;
            sheet.DefaultColumnWidth = Excel.ColumnWidthInCharacters;
            for (int i = 0; i < columnWidths.Count; i++)
            {
                // Column widths are in 1/256 of a character. For example, 12 characters becomes
                // 3072.
                sheet.SetColumnWidth(i, columnWidths[i] * 256);
            }
            return sheet;
        }

        public void CreateFreezePane(string sheetName, int columns, int rows)
        {
            // The first `columns` columns and `rows` rows stay fixed while the rest of the sheet
            // scrolls.
            GetSheet(sheetName).CreateFreezePane(columns, rows);
        }

        /// <summary>
        /// The height is given in text lines of the sheet's default row height.
        /// </summary>
        public void SetRowHeight(string sheetName, int row, int lines)
        {
            var sheet = GetSheet(sheetName);
            // For example, a default height of 12.75 points with 3 lines gives a row of 38.25
            // points.
            CreateRow(sheet, row).HeightInPoints = lines * sheet.DefaultRowHeightInPoints;
        }

        public static IRow CreateRow(ISheet sheet, int row)
        {
            // The row is fetched or created, so cells written to it earlier are kept.
            return sheet.GetRow(row) ?? sheet.CreateRow(row);
        }

        public static ICell CreateCell(IRow row, Col col)
        {
            // As with rows, an existing cell is reused so that its earlier content and comment
            // stay in place.
            return row.GetCell((int)col) ?? row.CreateCell((int)col);
        }

        public void SetCell(ISheet sheet, int row, Col col, ICellStyle style, string text)
        {
            SetCell(CreateRow(sheet, row), col, style, text);
        }

        public void SetCell(IRow row, Col col, ICellStyle style, string text)
        {
            var cell = CreateCell(row, col);
            cell.CellStyle = style;
            cell.SetCellValue(text);
        }

        public void SetCell(IRow row, Col col, ICellStyle style, double value)
        {
            SetCell(CreateCell(row, col), style, value);
        }

        public void SetCell(ICell cell, ICellStyle style, double value)
        {
            cell.CellStyle = style;
            cell.SetCellValue(value);
        }

        public void SetMergedRegionAndCell(string sheetName, int row, Col firstCol, Col lastCol, ICellStyle style, string text)
        {
            SetMergedRegionAndCell(sheetName, row, row, firstCol, lastCol, style, text);
        }

        public void SetMergedRegionAndCell(string sheetName, int firstRow, int lastRow, Col firstCol, Col lastCol, ICellStyle style, string text)
        {
            // Only the first cell of the region holds the text. The other cells carry just the
            // style.
            MergeRegion(sheetName, firstRow, lastRow, firstCol, lastCol, style).SetCellValue(text);
        }

        public void SetMergedRegionAndCell(string sheetName, int row, Col firstCol, Col lastCol, ICellStyle style, double value)
        {
            MergeRegion(sheetName, row, row, firstCol, lastCol, style).SetCellValue(value);
        }

        /// <summary>
        /// Styles every cell of the region, merges it when it is larger than one cell and returns its first cell.
        /// </summary>
        private ICell MergeRegion(string sheetName, int firstRow, int lastRow, Col firstCol, Col lastCol, ICellStyle style)
        {
            // The sheet must already have been added or renamed under this name.
            var sheet = GetSheet(sheetName);
            for (var row = firstRow; row <= lastRow; row++)
            {
                var sheetRow = CreateRow(sheet, row);
                // Col is stepped as an integer, so regions that extend beyond Z work as well.
                for (var col = firstCol; col <= lastCol; col++)
                {
                    CreateCell(sheetRow, col).CellStyle = style;
                }
            }
            // A single cell is not merged. For example, A to D on row 0 becomes
            // CellRangeAddress(0, 0, 0, 3).
            if (firstRow != lastRow || firstCol != lastCol)
            {
                sheet.AddMergedRegion(new CellRangeAddress(firstRow, lastRow, (int)firstCol, (int)lastCol));
            }
            // Excel shows the value of a merged region from its top-left cell, so that cell is
            // returned.
            return CreateCell(CreateRow(sheet, firstRow), firstCol);
        }

        /// <summary>
        /// The comment belongs to the cell at col/row and is shown in the box from (col1, row1) to (col2, row2).
        /// </summary>
        public void SetCellComment(string sheetName, string author, string text, Col col, int row, Col col1, int row1, Col col2, int row2)
        {
            var sheet = GetSheet(sheetName);
            // The zero offsets make the comment box begin and end on cell edges.
            var comment = GetDrawing(sheet).CreateCellComment(new HSSFClientAnchor(0, 0, 0, 0, (int)col1, row1, (int)col2, row2));
            comment.String = new HSSFRichTextString(text);
            comment.Author = author;
            CreateCell(CreateRow(sheet, row), col).CellComment = comment;
        }

        #endregion

        #region Pictures

        public void AddImagePNG(string name, byte[] png)
        {
            // AddPicture stores the PNG bytes in the workbook and returns the index that SetImage
            // uses later.
            m_Pictures[name] = m_Workbook.AddPicture(png, PictureType.PNG);
        }

        /// <summary>
        /// Places a picture added before under its name; the anchor runs from (col1, row1) to (col2, row2), with
        /// offsets inside those cells.
        /// </summary>
        public void SetImage(string sheetName, string name, int dx1, int dy1, int dx2, int dy2, Col col1, int row1, Col col2, int row2)
        {
            // dx and dy are offsets inside the corner cells. In the report header the logo runs
            // from column A of the row to column E of the next row, all with zero offsets, so it
            // covers A to D of that one row.
            var anchor = new HSSFClientAnchor(dx1, dy1, dx2, dy2, (int)col1, row1, (int)col2, row2);
            // An indexer lookup like this throws when the name was never registered through
            // AddImagePNG.
            GetDrawing(GetSheet(sheetName)).CreatePicture(anchor, m_Pictures[name]);
        }

        /// <summary>
        /// One drawing per sheet: HSSF drops the earlier pictures of a sheet when its drawing is created again.
        /// </summary>
        private IDrawing GetDrawing(ISheet sheet)
        {
            IDrawing drawing;
            if (!m_Drawings.TryGetValue(sheet.SheetName, out drawing))
            {
                drawing = sheet.CreateDrawingPatriarch();
                m_Drawings[sheet.SheetName] = drawing;
            }
            return drawing;
        }

        #endregion

        #region Custom workbook

        /// <summary>
        /// Fills the named cells of the custom workbook, recalculates its formulas, optionally places its diagrams
        /// over their named regions, and hides the custom sheets that are not shown. Without a custom workbook
        /// nothing happens.
        /// </summary>
        public void FinalizeCustomSheets(bool addDiagrams)
        {
            if (m_CustomReportWorkbook == null)
            {
                return;
            }

            // Every replacement writes into a named cell. A numeric replacement must return a
            // boxed double, because the cast unboxes it. Any other cell type is treated as a
            // string.
            foreach (var replacement in m_CustomReportWorkbook.Replacements)
            {
                var cell = GetNamedCell(replacement.CellName);
                var value = replacement.GetValue();
                if (replacement.CellType == CellType.Numeric)
                {
                    cell.SetCellValue((double)value);
                }
                else
                {
                    cell.SetCellValue((string)value);
                }
            }

            var evaluator = m_Workbook.GetCreationHelper().CreateFormulaEvaluator();
            // Formulas are evaluated only after the replacements are in place, so they work with
            // the new values. The diagrams below also read their numbers through this evaluator.
            evaluator.EvaluateAll();

            if (addDiagrams)
            {
                foreach (var diagram in m_CustomReportWorkbook.Diagrams)
                {
                    // The diagram pulls each input it needs by cell name and receives that cell's
                    // evaluated number.
                    var image = diagram.GetDiagramImage(name => evaluator.Evaluate(GetNamedCell(name)).NumberValue);
                    // The named region's formula is parsed within .xls limits into its first and
                    // last cell.
                    var region = new AreaReference(m_Workbook.GetName(diagram.CellRegionName).RefersToFormula, SpreadsheetVersion.EXCEL97);
                    var first = region.FirstCell;
                    var last = region.LastCell;
                    AddImagePNG(diagram.UniqueName, image);
                    // Adding one to the last column and row makes the picture cover the whole last
                    // cell. For example, B2:D5 is anchored from (1, 1) to (4, 5), which is the
                    // top-left corner of E6.
                    SetImage(m_Workbook.GetSheetName(diagram.SheetIndex), diagram.UniqueName, 0, 0, 0, 0,
                        (Col)first.Col, first.Row, (Col)(last.Col + 1), last.Row + 1);
                }
            }

            // Sheets are hidden last, after their cells and diagrams have been filled.
            foreach (var customSheet in m_CustomReportWorkbook.CustomSheets.Where(s => !s.Visible))
            {
                m_Workbook.SetSheetHidden(m_Workbook.GetSheetIndex(customSheet.SheetName), SheetState.Hidden);
            }
        }

        private ICell GetNamedCell(string name)
        {
            // The name's formula is a single cell reference that includes its sheet. The cell is
            // fetched or created, so an empty named cell can still be filled.
            var reference = new CellReference(m_Workbook.GetName(name).RefersToFormula);
            var sheet = m_Workbook.GetSheet(reference.SheetName);
            return CreateCell(CreateRow(sheet, reference.Row), (Col)reference.Col);
        }

        #endregion

        #region Output

        /// <summary>
        /// The workbook as HTML: per sheet an h2 with its name and a table; cell styles become classes c1, c2, …
        /// in order of first use.
        /// </summary>
        public XmlDocument CreateHtmlPreview()
        {
            // The output has no row numbers or column letters, and hidden rows and columns are
            // left out.
            var converter = new ExcelToHtmlConverter
            {
                OutputColumnHeaders = false,
                OutputRowNumbers = false,
                OutputHiddenRows = false,
                OutputHiddenColumns = false
            };
            // The converter reads only as many rows as a sheet physically holds, so the empty rows are created
            // first; otherwise the last rows of a sheet with gaps are left out.
            for (int i = 0; i < m_Workbook.NumberOfSheets; i++)
            {
                var sheet = m_Workbook.GetSheetAt(i);
                for (int row = 0; row <= sheet.LastRowNum; row++)
                {
                    // The rows created here stay in the workbook, so a later WriteToFile also
                    // contains them.
                    CreateRow(sheet, row);
                }
            }
            converter.ProcessWorkbook(m_Workbook);
            return converter.Document;
        }

        public void WriteToFile(string fileName)
        {
            // FileMode.Create replaces any existing file with the same name.
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                m_Workbook.Write(stream);
            }
        }

        #endregion

        private ISheet GetSheet(string sheetName)
        {
            // Sheets are found by their exact name, so every helper depends on the names given in
            // AddSheet or the constructor.
            return m_Workbook.GetSheet(sheetName);
        }
    }
}
