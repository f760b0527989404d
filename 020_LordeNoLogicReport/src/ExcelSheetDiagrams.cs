/*
 * Builds the diagrams sheet. It registers itself as the default sheet, derives a column width from
 * the active channel counts and writes the header. It then stacks each report diagram as a titled
 * merged block with its PNG chart anchored over it, moving a row counter that is passed by
 * reference.
 */
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using static LordeNo.Definitions.Excel;

namespace LordeNo.Logic.Report
{
    // ==================================================================================
    internal class ExcelSheetDiagrams : ExcelSheet
    {
        // ----------------------------------------------------------------------
        #region [...] Construction and Interface Implementation

        public ExcelSheetDiagrams(string sheet, NPOIWorkbook npoi)
            : base(sheet, npoi)
        { }

        #endregion [...] Construction and Interface Implementation
        // ----------------------------------------------------------------------
        #region [...] Implementation of a Sheet Generation

        protected override void GenerateSheet()
        {
            AddAsDefaultSheet();

            ILogicSetup setup = DataSet.LogicSetup;
            int tableMaxWidth = Excel.GetSummaryTabMaxWidth(setup.AllActiveChannelsNames.Count(), setup.AllActivePhysicalChannelNames.Count());

            // Width is a count, so the last included column is one less: a width of 10 gives
            // column index 9.
            Col endColumnIncl = (Col)(tableMaxWidth - 1);
            int currentRow = 0;
            WriteHeader(ref currentRow, endColumnIncl);

            WriteDiagrams(ref currentRow, endColumnIncl);
        }

        private void WriteDiagrams(ref int currentRow, Col endColumnIncl)
        {
            foreach (ReportDiagram diagram in Diagrams.DiagramsDiagrams)
            {
                // Rows is how many sheet rows the picture block takes below its headline.
                int tableSizeLenght = (int)diagram.Rows;
                string imageName = "DiagramsChart" + Diagrams.DiagramsDiagrams.IndexOf(diagram);
                Workbook.AddImagePNG(imageName, diagram.Chart);
                Workbook.SetMergedRegionAndCell(Sheet, currentRow, Col.A, endColumnIncl,
                    Workbook.Styles.TableHeadline, diagram.Name);
                Workbook.SetMergedRegionAndCell(Sheet, currentRow + 1, currentRow + tableSizeLenght, Col.A, endColumnIncl,
                    Workbook.Styles.PicturePlaceHolder, imageName);
                // The anchor ends one column and one row past the merged block. With currentRow 0
                // and Rows 20, the headline is row 0, the placeholder covers rows 1 to 20, and the
                // image spans rows 1 to 21.
                Workbook.SetImage(Sheet, imageName, 0, 0, 0, 0, Col.A, currentRow + 1, endColumnIncl + 1, currentRow + tableSizeLenght + 1);
                // Passes Rows plus one, covering the headline row and the picture rows.
                FinalizeDiagram(ref currentRow, tableSizeLenght + 1, endColumnIncl);
                WriteEmptyRow(ref currentRow);
            }
        }
        #endregion [...] Implementation of a Sheet Generation
        // ----------------------------------------------------------------------
    }
}
