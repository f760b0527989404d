/*
 * Produces a chart image for one workbook region by reading pairs of named cells through a
 * caller-supplied lookup and handing them to a chart provider. CustomReportDiagramEntry holds the
 * x and y cell names for one point. The diagram is always on sheet 0, and its unique name is its
 * region name.
 */
using System;
using System.Collections.Generic;
using static LordeNo.Definitions.Units;
using LordeNo.Contracts.Logic;
using System.Linq;

namespace LordeNo.Logic.Report
{
    public class UncertaintyDiagram : ICustomReportDiagram
    {
        private readonly ICustomChartProvider m_CusomtChartProvider;
        private readonly string m_CellRegionName;

        public UncertaintyDiagram(ICustomChartProvider cusomtChartProvider, string cellRegionName, IEnumerable<ICustomReportDiagramEntry> valueRegions)
        {
            m_CusomtChartProvider = cusomtChartProvider;
            m_CellRegionName = cellRegionName;
            // Copied into an array so later changes to the passed sequence do not affect the
            // points.
            Entries = valueRegions.ToArray();
        }

        public byte[] GetDiagramImage(Func<string, double> getNamedCellValueFunc)
        {
            // Both queries are lazy, so the lookup function runs only when GetChart enumerates
            // them. Each enumeration calls the lookup again.
            var xValues = Entries.Select(v => getNamedCellValueFunc(v.CellNameXValue));
            var yValues = from v in Entries
                          let yValue = getNamedCellValueFunc(v.CellNameYValue)
                          select yValue * 100;
            // Y values are multiplied by 100 before charting, so a cell holding 0.0123 is plotted
            // as 1.23 with two-decimal percent formatting. X values pass through unchanged with
            // two-decimal velocity formatting.
            return m_CusomtChartProvider.GetChart(xValues, yValues, FlowVelocity.MetersPerSecond2Prec, Percent.Percent2Prec);
        }

        /// <summary>
        /// Fixed at 0, so every instance targets the first sheet.
        /// </summary>
        public int SheetIndex
        {
            get { return 0; }
        }

        public string CellRegionName
        {
            get { return m_CellRegionName; }
        }

        public string UniqueName
        {
            get { return CellRegionName; }
        }

        public IEnumerable<ICustomReportDiagramEntry> Entries
        {
            get; private set;
        }
    }

    public class CustomReportDiagramEntry : ICustomReportDiagramEntry
    {
        public CustomReportDiagramEntry(string cellNameXValue, string cellNameYValue)
        {
            CellNameXValue = cellNameXValue;
            CellNameYValue = cellNameYValue;
        }

        public string CellNameXValue
        {
            get; private set;
        }

        public string CellNameYValue
        {
            get; private set;
        }
    }
}
