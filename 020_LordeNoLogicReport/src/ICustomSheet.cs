/*
 * Describes one sheet by its name, its index and whether it is visible.
 */
namespace LordeNo.Logic.Report
{
    public interface ICustomSheet
    {
        string SheetName { get; }
        bool Visible { get; }
        int Index { get; }
    }
}
