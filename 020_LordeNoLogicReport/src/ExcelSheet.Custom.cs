/*
 * Builds a custom report sheet whose width comes from the active channel count and path-difference
 * channel count, then writes its header.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

using LordeNo.Contracts.DataSource;
using LordeNo.Definitions;
using LordeNo.Localization;

using NPOI.HSSF.Util;
using NPOI.SS.Util;

namespace LordeNo.Logic.Report
{
    public class ExcelSheetCustom : ExcelSheet
    {
        #region .Life Cycle

        public ExcelSheetCustom(string sheet, NPOIWorkbook workbook)
            : base(sheet, workbook) { }

        #endregion .Life Cycle

        protected override void GenerateSheet()
        {
            #region -Initialization

            int cols = Excel.GetDiagnosticsTabMaxWidth(
                LogicSetup.AllActiveChannelsNames.Count(),
                DataSet.PathDifferenceChannels.Count());
            // The end column is the width minus one, so a width of 10 ends at column 9.
            Col colEnd = (Col)(cols - 1);

            int row = 0;

            #endregion -Initialization


            // Row starts at zero and is passed by reference, letting WriteHeader advance it.
            WriteHeader(ref row, colEnd);
        }
    }
}
