/*
 * Builds a worksheet that lists parameter differences between a reference data set and the other
 * selected sets. GenerateSheet fixes the list of compared sets and the table width, then writes
 * the header, the overview table and the parameter rows in that order, with each writer advancing
 * a shared row counter by reference. Parameter rows come from the difference list of each enabled
 * setup section. Container entries build a path, and value entries become rows with one cell per
 * compared set. m_CompareSets must be filled before the width helpers run, and m_Mappings before
 * the per-section writer runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Report;
using LordeNo.Localization.UI;
using LordeNo.Definitions;
using LordeNo.Contracts.Common;
namespace LordeNo.Logic.Report
{
  internal class ExcelSheetCompareParameters : ExcelSheetCompare
  {
    #region Members

    /// <summary>
    /// Columns taken by the element-name cell at the left of each row.
    /// </summary>
    private const Int32 CompareParameterElementWidth = 4;

    /// <summary>
    /// Columns per compared set; only the last set's cell may grow wider, see GetTableSeriesWidth.
    /// </summary>
    private const Int32 CompareParameterDefaultSeriesWidth = 3;

    /// <summary>
    /// One entry per compared set: its index into a difference's ComparisonValues, or -1 to print
    /// the reference item's own value instead.
    /// </summary>
    private Int32[] m_Mappings;

    private IEnumerable<ILogicDataSet> m_CompareSets;

    private readonly IEditStateValueProvider m_ValueProvider;

    #endregion

    #region Construction

    public ExcelSheetCompareParameters(String sheet, NPOIWorkbook npoi, IEditStateValueProvider valueProvider)
      : base(sheet, npoi)
    {
      m_ValueProvider = valueProvider;
    }

    #endregion

    #region Sheet Generation

    protected override void GenerateSheet()
    {
      AddAsDefaultSheet();
      var deviceData    = DeviceData.Selection;

      deviceData.StartMatching();
      m_CompareSets     = deviceData.AllSets;

      // The table is never narrower than the header; e.g. three sets need 4 + 3 * 3 = 13 columns.
      Int32 tableWidth  = Math.Max(Excel.HeaderWidth, CompareParameterElementWidth + CompareParameterDefaultSeriesWidth * m_CompareSets.Count());
      Col   lastCol     = (Col)(tableWidth - 1);
      Int32 row         = 0;

      WriteHeader(ref row, lastCol);
      WriteOverviewTable(ref row);
      WriteParameters(ref row);
    }

    #endregion

    #region Parameters

    private void WriteParameters(ref Int32 row)
    {
      var  deviceData = DeviceData.Selection;
      
      m_Mappings      = new Int32[m_CompareSets.Count()];
      var dataSets    = new List<ILogicDataSet>(deviceData.CompareSets);

      for (Int32 i = 0; i < m_CompareSets.Count(); i++)
      {
        var set       = m_CompareSets.ElementAt(i);
        // The reference set maps to -1; List.IndexOf also returns -1 for a set missing from
        // CompareSets, so such a set likewise shows the reference value.
        m_Mappings[i] = set == deviceData.DataSet ? -1 : dataSets.IndexOf(set);
      }

      var setup       = DataSet.LogicSetup;
      var reportView  = Config.ReportView.CompareReportConfig;
      // Shared across all sections so the column header row is written once, just before the first
      // value row of whichever section has one; if no section wrote a row it stays true and no
      // trailing empty row is added.
      var headerBit   = true;
      if (reportView.ShowMeasurementTaskDifferences) WriteParameters(ref row, setup.MeasurementTasks,    ref headerBit);
      if (reportView.ShowProcessInputDifferences)    WriteParameters(ref row, setup.ProcessInputs,       ref headerBit);
      if (reportView.ShowProcessOutputDifferences)   WriteParameters(ref row, setup.ProcessOutputs,      ref headerBit);
      if (reportView.ShowLibrariesDifferences)       WriteParameters(ref row, setup.LogicDefinitions,    ref headerBit);
      if (reportView.ShowDeviceSettingsDifferences)  WriteParameters(ref row, setup.GlobalSettings,      ref headerBit);
      if (!headerBit)                                WriteEmptyRow(ref row);
    }

    private void WriteParameters(ref Int32 row, IEditState editState, ref Boolean tableHeaderPending)
    {
      var differences             = editState.CalculateDifferences();
      var containerPath           = new Stack<String>();
      containerPath.Push(editState.LocalizedName);
      var lastLevel               = -1;

      var containerPathPending    = false;      

      foreach (var difference in differences.Differences)
      {
        var valueEntry            = difference.ReferenceItem as ITransmitterValueBase;
        if (valueEntry == null)
        {
          // Pops containers at the same or a deeper level so the stack holds only ancestors of the
          // new one; e.g. levels 0, 1 and then another 1 pop the old level-1 name before pushing.
          for (; lastLevel >= difference.Level; lastLevel--) containerPath.Pop();
          
          containerPath.Push(m_ValueProvider.GetName(difference.ReferenceItem));
          lastLevel               = difference.Level;

          // The path row is deferred until a value follows, so containers without differing values
          // print nothing.
          containerPathPending    = true;
          continue;
        }
        
        var col = Col.A;
          
        if (tableHeaderPending)
        {
          WriteTableHeader(row, ref col, CompareParameterElementWidth, UI.SetupViewCompareElement, TableHeaderStyle.Normal);
          foreach (var setprop in m_CompareSets)
          {
            var isReference     = setprop == DataSet;
            var width           = isReference ? SelectionNameLength.Long : SelectionNameLength.Short;
            var setName         = setprop.Selection.GetName(width, false);
            var style           = isReference ? TableHeaderStyle.Highlighted : TableHeaderStyle.Normal;

            WriteTableHeader(row, ref col, GetTableSeriesWidth(setprop), setName, style);
          }

          tableHeaderPending    = false;
          row++;
        }

        if (containerPathPending)
        {
          col = Col.A;
          WriteTableProperty(row, ref col, GetTableFullWidth(), GetPath(containerPath), false, TablePropertyStyle.Italic);
        
          row++;
          containerPathPending = false;
        }

        col = Col.A;
        WriteTableProperty(row, ref col, CompareParameterElementWidth, m_ValueProvider.GetName(difference.ReferenceItem), false, TablePropertyStyle.Normal);
          
        for (Int32 i = 0; i < m_CompareSets.Count(); i++)
        {
          var changed       = false;
          var isMissing     = false;
          var name          = default(String);

          // Reference column: the reference item's text in italics, never marked as changed.
          if (m_Mappings[i] == -1)
          {
            isMissing       = true;
            name            = m_ValueProvider.GetValueText(difference.ReferenceItem, null);
          }
          else
          {
            var comparison  = difference.ComparisonValues.ElementAt(m_Mappings[i]);                 
            isMissing       = false;
            changed         = comparison.IsDifferentToReference;
            name            = m_ValueProvider.GetValueText(comparison.Item, null);
          }
            
          TablePropertyStyle style;
          // Changed takes precedence over missing; Added style marks values that differ from the
          // reference.
          if (changed)      style = TablePropertyStyle.Added;
          else if (isMissing)    style = TablePropertyStyle.Italic;
          else              style = TablePropertyStyle.Normal;

          WriteTableProperty(row, ref col, GetTableSeriesWidth(m_CompareSets.ElementAt(i)), name, false, style);
        }

        row++;
      }
    }

    /// <summary>
    /// Walks the stack from top to bottom and prepends each name, so the result reads from the root
    /// outward with a trailing separator; e.g. pushes Setup, Group, Sub give "Setup/ Group/ Sub/ ".
    /// </summary>
    private static String GetPath(Stack<String> containerPath)
    {
      var path = String.Empty;
      foreach (var container in containerPath) path = String.Format("{0}/ {1}", container, path);

      return path;
    }

    /// <summary>
    /// Every set but the last gets the default width; the last takes what remains of the header
    /// width, but at least the default; e.g. a header width of 16 with three sets gives 16 - 4 - 6
    /// = 6.
    /// </summary>
    private Int32 GetTableSeriesWidth(ILogicDataSet compareSet)
    {
      var count   = m_CompareSets.Count();
      if (m_CompareSets.Last() != compareSet) return CompareParameterDefaultSeriesWidth;

      var full    = Excel.HeaderWidth;
      var width   = full - CompareParameterElementWidth - 3 * (count - 1);
      var result  = Math.Max(width, CompareParameterDefaultSeriesWidth);
      return result;
    }

    private Int32 GetTableFullWidth()
    {
      // Same formula as in GenerateSheet, so the italic path row spans exactly to the table's last
      // column.
      return Math.Max(Excel.HeaderWidth, CompareParameterElementWidth + CompareParameterDefaultSeriesWidth * m_CompareSets.Count());
    }
    #endregion
  }
}
