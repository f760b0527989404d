/*
 * Produces a diagram as image bytes, reading named cell values through the supplied callback, and
 * names its sheet index, cell region and a unique name.
 */
using System;

namespace LordeNo.Logic.Report
{
    public interface ICustomReportDiagram
    {
        byte[] GetDiagramImage(Func<string, double> getNamedCellValueFunc);
        int SheetIndex { get; }
        string CellRegionName { get; }
        string UniqueName { get; }
    }
}
