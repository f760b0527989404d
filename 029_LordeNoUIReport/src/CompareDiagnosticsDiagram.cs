/*
 * Adds table and diagram visibility flags to a diagnostic diagram entry. It also turns a stored
 * diagnostic diagram configuration into an entry, and puts in the data set's primary measure when
 * the stored flag asks for it.
 */
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using System.Linq.Expressions;

namespace LordeNo.UI.Report
{
    public class CompareDiagnosticsDiagram : CollectionDiagramBase
    {
        private bool m_ShowTable;
        private bool m_ShowDiagram;

        public bool ShowTable
        {
            get
            {
                return m_ShowTable;
            }
            set
            {
                if (value == m_ShowTable)
                {
                    return;
                }

                m_ShowTable = value;
                OnPropertyChanged(() => ShowTable);
            }
        }

        public bool ShowDiagram
        {
            get
            {
                return m_ShowDiagram;
            }
            set
            {
                if (value == m_ShowDiagram)
                {
                    return;
                }

                m_ShowDiagram = value;
                OnPropertyChanged(() => ShowDiagram);
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification, so setting it never reaches the owning
        /// collection's item handler.
        /// </summary>
        public bool ShowPrimaryMeasurementResult { get; set; }

        /// <summary>
        /// Runs the base defaults for rows and quantity, then turns both views on.
        /// </summary>
        public CompareDiagnosticsDiagram()
        {
            ShowTable = true;
            ShowDiagram = true;
            ShowPrimaryMeasurementResult = false;
        }

        public CompareDiagnosticsDiagram(IDiagnosticReportDiagram config)
            : base(config.Rows, (ELoggerCol)config.ColId)
        {
            ShowTable = config.ShowTable;
            ShowDiagram = config.ShowDiagram;
            ShowPrimaryMeasurementResult = config.ShowPrimaryMeasurementResultNotColId;
            // When the flag is set, the stored column id is ignored and the primary measure is
            // used instead; with no active data set the quantity falls back to 0.
            if (ShowPrimaryMeasurementResult)
            {
                Quantity = HasActiveDataSet
                               ? ActiveDataSet.DataSet.PrimaryMeasure
                               : 0;               
            }
        }
    }
}
