/*
 * Holds the two settings every report diagram entry shares: a chart height in rows and the plotted
 * logger column. It raises a property change only when either value actually changes. Derived
 * entries are built either with defaults taken from the active data set or from explicit stored
 * values.
 */
using LordeNo.Contracts.Common;
using LordeNo.Definitions;
using LordeNo.UI.Common;
using System.Linq;
using System.Linq.Expressions;

namespace LordeNo.UI.Report
{
    /// <summary>
    /// Abstract base for editable diagram entries; the change notifications from Rows and Quantity
    /// are what the owning collection listens to.
    /// </summary>
    public abstract class CollectionDiagramBase : SelectionViewModelBase
    {
        private uint m_Rows;
        private ELoggerCol m_Quantity;

        public uint Rows
        {
            get
            {
                return m_Rows;
            }
            set
            {
                // Equal values return early, so listeners are not told about a change that did not
                // happen.
                if (value == m_Rows)
                {
                    return;
                }
                m_Rows = value;
                OnPropertyChanged(() => Rows);
            }
        }

        public ELoggerCol Quantity
        {
            get
            {
                return m_Quantity;
            }
            set
            {
                if (value == m_Quantity)
                {
                    return;
                }
                m_Quantity = value;
                OnPropertyChanged(() => Quantity);
            }
        }

        /// <summary>
        /// Defaults to the summary chart height and the flow velocity, then prefers the first measured
        /// quantity of the active data set so a new entry plots something that exists.
        /// </summary>
        protected CollectionDiagramBase()
            :base("")
        {
            Rows = (uint)Excel.SummaryTabChartHeight;
            Quantity = ELoggerCol.FlowVelocity;
            if (HasActiveDataSet && ActiveDataSet.MeasurementSeries.Any())
            {
                Quantity = ActiveDataSet.MeasurementSeries.First().Property.MeasurementProperty;
            }
        }

        protected CollectionDiagramBase(uint rows, ELoggerCol col)
            :base("")
        {
            Rows = rows;
            Quantity = col;
        }
    }
}
