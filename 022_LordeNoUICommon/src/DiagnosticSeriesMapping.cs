namespace LordeNo.UI.Common
{
    using SciChart.Charting.Visuals.RenderableSeries;

    /// <summary>
    /// Stores combination between the XyDataSeries and the DiagnosticBoxPlotRenderableSeries
    /// </summary>
    internal class DiagnosticSeriesMapping
    {
        /// <summary>
        /// Gets the View Model item.
        /// </summary>
        public DiagramEntryDiagnosticViewModel EntryVM { get; private set; }

        /// <summary>
        /// Gets the Render series.
        /// </summary>
        public DiagnosticsBoxPlotRenderableSeries RenderSeries { get; private set; }

        /// <summary>
        /// Gets the Render series gaps.
        /// </summary>
        public XyScatterRenderableSeries RenderSeriesGaps { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticSeriesMapping"/> class.
        /// </summary>
        /// <param name="entryVM">The entry VM.</param>
        /// <param name="renderSeries">The render series.</param>
        /// <param name="renderSeriesGaps">The render series gaps.</param>
        public DiagnosticSeriesMapping(DiagramEntryDiagnosticViewModel entryVM, DiagnosticsBoxPlotRenderableSeries renderSeries, XyScatterRenderableSeries renderSeriesGaps)
        {
            // All three references are stored as given and cannot be replaced later, so one
            // mapping always ties a single diagnostic entry to the same box plot and gap series.
            this.EntryVM = entryVM;
            this.RenderSeries = renderSeries;
            this.RenderSeriesGaps = renderSeriesGaps;
        }
    }
}
