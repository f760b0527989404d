/*
 * Keeps an ordered list of diagnostic diagram entries in step with the compare report
 * configuration, and renders each entry to a bitmap in a shared list of report diagrams.
 * Initialize loads the entries from the configuration. Any later edit, add, delete or move writes
 * the whole list back, rebuilds the bitmaps and raises DiagramsChanged. Changes to the channel
 * selection also rebuild the bitmaps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.UI.Common;
using System.Collections.ObjectModel;

namespace LordeNo.UI.Report
{
    public class CompareDiagnosticsSettingsViewModel : MoveableCollectionBase<CompareDiagnosticsDiagram>
    {
        /// <summary>
        /// The caller owns this list; Update clears and refills it in place, so the holder sees the
        /// new images.
        /// </summary>
        private readonly IList<ReportDiagram> m_Diagrams;
        public event EventHandler<RequireUpdateEventArgs> DiagramsChanged;
        public DiagnosticChannelSelectionViewModel ChannelSelection { get; private set; }

        private ICompareReportConfig Config
        {
            get
            {
                return CurrentConfig.ReportView.CompareReportConfig;
            }
        }

        public CompareDiagnosticsSettingsViewModel(IList<ReportDiagram> diagrams)
        {
            m_Diagrams = diagrams;

            ChannelSelection = new DiagnosticChannelSelectionViewModel();
            ChannelSelection.ChannelChanged += ChannelSelectionChanged;
        }

        protected override void ItemChanged(CompareDiagnosticsDiagram item, string property)
        {
            // A user-picked quantity overrides the primary-measure flag, so the flag is cleared
            // before the entry is written back.
            if (property == "Quantity")
            {
                item.ShowPrimaryMeasurementResult = false;
            }
            
            WriteToConfiguration();
            Update();
            Changed();
        }

        protected override void CollectionChanged()
        {
            WriteToConfiguration();
            Update();
            Changed();
        }

        public void Reset()
        {
            ClearCollection();
        }

        /// <summary>
        /// Entries added here get their property handlers through the base collection event. The
        /// abstract CollectionChanged hook is not called, so loading neither writes back nor raises
        /// DiagramsChanged.
        /// </summary>
        public void Initialize()
        {            
            ClearCollection();
            foreach (var diagram in CurrentConfig.ReportView.CompareReportConfig.DiagnosticDiagrams)
            {
                var toAdd = new CompareDiagnosticsDiagram(diagram);
                Collection.Add(toAdd);
            }
            
            ChannelSelection.Initialize();
        }
        /// <summary>
        /// Unlike the edit paths, this empties the persisted diagrams and rebuilds the images
        /// without raising DiagramsChanged.
        /// </summary>
        public void Clear()
        {
            ChannelSelection.Reset();
            ClearCollection();
            WriteToConfiguration();
            Update();
        }

        public void Update()
        {
            if (!HasActiveDataSet)
            {//We don't have a primary dataset
                return;
            }

            m_Diagrams.Clear();

            var setup = ActiveDataSet.DataSet.LogicSetup;
            // The chart width depends on how many active logical and physical channels the setup
            // has, and every image uses the same width.
            int pixelWidth = Excel.GetPixelWidthForSummaryTabChart(
                setup.AllActiveChannelsNames.Count(),
                setup.AllActivePhysicalChannelNames.Count());
            foreach (var diagram in Collection)
            {
               // Entries whose quantity has no measured series are skipped, so the output can hold
               // fewer images than there are entries.
               if (ActiveDataSet.MeasurementSeries.Any(oneElem => oneElem.Property.MeasurementProperty == diagram.Quantity))
               {//We have found a fitting series.
                   var selectedChannelIds = new List<string>();
                   foreach (var channel in
                        ChannelSelection.Channels.Where(c => c.IsActive))
                   {
                        string currentChannelId = channel.ChannelId;
                       // A channel is kept only if it is active in the selection and has a series
                       // for this quantity.
                       if (ActiveDataSet.MeasurementSeries.Any(
                            s => s.Channel.ChannelId == currentChannelId
                                 && s.Property.MeasurementProperty == diagram.Quantity))
                        {
                            selectedChannelIds.Add(currentChannelId);
                        }
                   }
                   int pixelHeight = Excel.GetPixelHeight((int)diagram.Rows);
                   var configuration = new DiagramConfigDiagnosticViewModel(diagram.Quantity, selectedChannelIds);
                   // Pads the X axis by one on each side of the compared sets; with 3 sets the
                   // range is -1 to 4.
                   configuration.XVisibleRange = new SciChart.Data.Model.DoubleRange(-1, NonSetupCompareSets.Count() + 1);

                   var export = new ExportDiagnosticChartViewModel(
                        configuration, pixelWidth, pixelHeight,Enumerable.Empty<ImageContext>());
                   // Rendered at twice the layout size in each direction, for example 800 by 400
                   // pixels for a 400 by 200 chart.
                   byte[] imageBytes = export.GetBitmapBytes(pixelWidth * 2, pixelHeight * 2);
                   string description = configuration.Entries.FirstOrDefault() != null
                                             ? configuration.Entries.FirstOrDefault().Series.SeriesModel.LongDescription
                                             : string.Empty;
                   var toAdd = new ReportDiagram(description, imageBytes, diagram.Rows, diagram.Quantity);
                   m_Diagrams.Add(toAdd);
               }
            }
        }

        private void ChannelSelectionChanged(object sender, EventArgs e)
        {
            Update();
            Changed();
        }

        private void WriteToConfiguration()
        {
            var config = CurrentConfig.ReportView.CompareReportConfig;
            // The stored list is rebuilt from scratch each time, so its order matches the
            // on-screen order.
            config.ClearDiagnosticDiagrams();

            foreach (var diagram in Collection)
            {
                IDiagnosticReportDiagram addedDiagram = config.AddNewDiagnosticDiagram();
                addedDiagram.ColId = (uint)diagram.Quantity;
                addedDiagram.Rows = diagram.Rows;
                addedDiagram.ShowTable = diagram.ShowTable;
                addedDiagram.ShowDiagram = diagram.ShowDiagram;
                addedDiagram.ShowPrimaryMeasurementResultNotColId = diagram.ShowPrimaryMeasurementResult;
            }
        }

        private void Changed()
        {
            if (DiagramsChanged == null)
            {
                return;
            }
            DiagramsChanged(this, new RequireUpdateEventArgs(EReportUpdateCharts.CompareDiagnostics, false));
        }
    }
}
