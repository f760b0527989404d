/*
 * Pairs the names of the two cells that hold an X value and a Y value.
 */
namespace LordeNo.Logic.Report
{
    public interface ICustomReportDiagramEntry
    {
        string CellNameXValue { get; }
        string CellNameYValue { get; }
    }
}
