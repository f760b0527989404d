/*
 * Addresses one cell by sheet, column and row index, with its numeric value computed only when
 * GetValue is invoked.
 */
using System;

namespace LordeNo.Logic.Report
{
    public interface ICustomReportCellResult
    {
        int SheetIndex { get; }
        int ColumnIndex { get; }
        int RowIndex { get; }
        Func<double> GetValue { get; }
    }
}
