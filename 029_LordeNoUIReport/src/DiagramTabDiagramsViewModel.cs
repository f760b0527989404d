/*
 * Keeps the diagram-page list in step with the report configuration and with a caller-supplied
 * list of rendered report diagrams. Initialize loads entries from CurrentConfig.ReportView. Any
 * later item or collection change goes through WritetoConfigurationAndUpdate, which rewrites the
 * configuration, rebuilds the rendered list and raises DiagramsChanged, in that order. Update
 * renders one ReportDiagram for each entry whose quantity appears in the active data set's
 * measurement series and skips the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    public class DiagramTabDiagramsViewModel : MoveableCollectionBase<DiagramTabDiagram>
    {
        /// <summary>
        /// Held by reference from the constructor; Update empties and refills this same list in
        /// place, so whoever passed it in sees the new diagrams.
        /// </summary>
        private readonly IList<ReportDiagram> m_ReportDiagrams;

        public DiagramTabDiagramsViewModel(IList<ReportDiagram> reportDiagrams)
        {
            m_ReportDiagrams = reportDiagrams;
        }

        public void Reset()
        {
            ClearCollection();
        }

        public void Initialize()
        {
            ClearCollection();

            foreach (var diagram in CurrentConfig.ReportView.DiagramPageDiagrams)
            {
                var diagramViewModel = new DiagramTabDiagram(diagram);
                Collection.Add(diagramViewModel);
            }

            OnPropertyChanged(() => HasActiveNonSetupDataSet);
        }

        public void Clear()
        {
            ClearCollection();
            // Unlike Reset, which only empties the in-memory collection, Clear also rewrites the
            // stored configuration, rebuilds the rendered list and raises DiagramsChanged.
            WritetoConfigurationAndUpdate();
        }

        public void Update()
        {
            // Without an active data set the rendered list is left as it was, not cleared.
            if (!HasActiveDataSet)
            {
                return;
            }

            m_ReportDiagrams.Clear();

            var logicSetup = ActiveDataSet.DataSet.LogicSetup;
            // The width is computed once from the counts of active channels and active physical
            // channels and shared by every diagram; only the height varies per entry.
            var widthInPixel = Excel.GetPixelWidthForSummaryTabChart(logicSetup.AllActiveChannelsNames.Count(), logicSetup.AllActivePhysicalChannelNames.Count());

            foreach (var diagram in Collection)
            {
                // A quantity has to be selected to get a meaningful diagram
                if (!ActiveDataSet.MeasurementSeries.Any(oneElem => oneElem.Property.MeasurementProperty == diagram.Quantity))
                {
                    continue;
                }

                var heightInPixel = Excel.GetPixelHeight((int) diagram.Rows);
                var diagramViewModel = new DiagramViewModel(diagram.Quantity, false);
                // A factor of 2 renders the bitmap at twice the pixel size, e.g. 600 by 300
                // becomes 1200 by 600.
                var reportDiagram = diagramViewModel.GetReportDiagram(widthInPixel, heightInPixel, 2);
                // GetReportDiagram does not pass a row count to the ReportDiagram it builds, so it
                // is copied here from the entry.
                reportDiagram.Rows = diagram.Rows;

                m_ReportDiagrams.Add(reportDiagram);
            }
        }

        public event EventHandler<RequireUpdateEventArgs> DiagramsChanged;

        protected override void ItemChanged(DiagramTabDiagram item, string property)
        {
            WritetoConfigurationAndUpdate();
        }

        protected override void CollectionChanged()
        {
            WritetoConfigurationAndUpdate();
        }

        private void WritetoConfigurationAndUpdate()
        {
            WriteToConfiguration();
            Update();
            Changed();
        }

        private void WriteToConfiguration()
        {
            var reportConfigurationSettings = CurrentConfig.ReportView;
            // Stored entries are rebuilt from scratch, so their order always matches the
            // collection order.
            reportConfigurationSettings.ClearDiagramPageDiagrams();
            foreach (var diagram in Collection)
            {
                var diagramConfig = reportConfigurationSettings.AddNewDiagramPageDiagram();
                diagramConfig.LoggerCol = (uint) diagram.Quantity;
                diagramConfig.Rows = diagram.Rows;
            }
        }

        private void Changed()
        {
            if (DiagramsChanged == null)
            {
                return;
            }
            // Diagrams are reported as the changed chart kind, with lazy set to false.
            DiagramsChanged(this, new RequireUpdateEventArgs(EReportUpdateCharts.Diagrams, false));
        }
    }
}
