/*
 * Describes one named cell whose value is produced by calling GetValue and written as the given
 * NPOI CellType.
 */
using System;
using NPOI.SS.UserModel;

namespace LordeNo.Logic.Report
{
    public interface ICustomReportCellReplacement
    {
        string CellName { get; }
        Func<object> GetValue { get; }
        CellType CellType { get; }
    }
}
