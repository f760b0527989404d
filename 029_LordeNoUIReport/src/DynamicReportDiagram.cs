/*
 * Wraps a name and a delegate as a custom chart provider. GetChart hands the x and y values and
 * their units to the delegate and returns whatever image bytes it produces.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Report
{
    public class DynamicReportDiagram : ICustomChartProvider
    {
        private string m_Name;
        private Func<IEnumerable<double>, IEnumerable<double>, IUnit, IUnit, byte[]> m_Func;

        public DynamicReportDiagram(string name, Func<IEnumerable<double>,
                                 IEnumerable<double>,
                                 IUnit,
                                 IUnit, byte[]> getBytesfunc)
        {
            m_Name = name;
            m_Func = getBytesfunc;
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
            private set
            {
                m_Name = value;
            }
        }

        public byte[] GetChart(
          IEnumerable<double> xValues,
          IEnumerable<double> yValues,
          IUnit xUnit,
          IUnit yUnit)
        {
            // No rendering happens here; the result, including its format and any exceptions,
            // comes entirely from the supplied delegate.
            return m_Func.Invoke(xValues, yValues, xUnit, yUnit);
        }
    }
}
