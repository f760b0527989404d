/*
 * Produces a placeholder report sheet that carries only the standard header and is titled with the
 * localized not-available name.
 */
using System.Linq;

using LordeNo.Localization.Report;
using LordeNo.Definitions;
namespace LordeNo.Logic.Report
{
  public class ExcelSheetEmpty : ExcelSheet
  {
    #region Construction

    public ExcelSheetEmpty(NPOIWorkbook workbook) : base(LordeNo.Localization.Report.Report.ReportNA, workbook)
    { ; }
    #endregion

    #region Sheet Generation

    protected override void GenerateSheet()
    {
      AddAsDefaultSheet();

      // The width follows the diagnostics tab sizing for the current counts of active channels and
      // path-difference channels, so the header spans that layout.
      var tableWidth  = Excel.GetDiagnosticsTabMaxWidth(LogicSetup.AllActiveChannelsNames.Count(), 
                                                        DataSet.PathDifferenceChannels.Count());

      var lastCol     = (Col)(tableWidth - 1);
      var row         = 0;

      WriteHeader(ref row, lastCol);
    }

    #endregion
  }
}
