/*
 * Bundles raw workbook bytes with its sheet descriptors, its named-cell replacements and its
 * diagrams.
 */
using System.Collections.Generic;

namespace LordeNo.Logic.Report
{
    public interface ICustomReportWorkbook
    {
        byte[] WorkbookBinary { get; }
        ICustomSheet[] CustomSheets { get; }
        IEnumerable<ICustomReportCellReplacement> Replacements { get; }
        IEnumerable<ICustomReportDiagram> Diagrams { get; }
    }
}
