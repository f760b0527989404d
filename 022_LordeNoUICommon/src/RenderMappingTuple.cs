namespace LordeNo.UI.Common
{
    using SciChart.Charting.Visuals.RenderableSeries;

    /// <summary>
    /// Stores combination between the <see cref="RenderableSeries"/> and the <see cref="DataSetRenderable"/>
    /// </summary>
    public class RenderMappingTuple
    {
        /// <summary>
        /// Gets the Render series.
        /// </summary>
        public FastLineRenderableSeries RenderSeries { get; private set; }

        /// <summary>
        /// Gets the Render series gaps.
        /// </summary>
        public XyScatterRenderableSeries RenderSeriesGaps { get; private set; }

        /// <summary>
        /// Gets or sets the Name of the DataSet
        /// </summary>
        public string DataSet { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RenderMappingTuple"/> class.
        /// </summary>
        /// <param name="renderSeries">The render series.</param>
        /// <param name="renderSeriesGaps">The render series gaps.</param>
        /// <param name="dataSet">The data set.</param>
        public RenderMappingTuple(FastLineRenderableSeries renderSeries, XyScatterRenderableSeries renderSeriesGaps, string dataSet)
        {
            // The series pair is fixed once constructed; only the data set name can be changed
            // afterwards.
            this.RenderSeries = renderSeries;
            this.RenderSeriesGaps = renderSeriesGaps;
            // The name is stored as given, so null or duplicate names are not rejected here.
            this.DataSet = dataSet;
        }
    }
}
