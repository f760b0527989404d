namespace LordeNo.UI.Common
{
    using System.Collections.Generic;

    using SciChart.Charting.Visuals.RenderableSeries;

    /// <summary>
    /// Stores combination between the <see cref="RenderableSeries"/> and the <see cref="DataSetRenderable"/> as <see cref="RenderMappingTuple"/>, based on
    /// the <see cref="RenderableSeriesViewModel"/>. May contains several combinations for incoming, outgoing or diagnostics data sets.
    /// </summary>
    public class RenderSeriesMapping
    {
        /// <summary>
        /// Internal data list.
        /// </summary>
        private List<RenderMappingTuple> m_Tuple;

        /// <summary>
        /// Gets the data.
        /// </summary>
        public IEnumerable<RenderMappingTuple> Tuple
        {
            // The returned sequence is the live internal list, so entries added later through Add
            // show up in any enumeration that is still in progress or repeated.
            get { return this.m_Tuple; }
        }

        /// <summary>
        /// Gets the VM for the render visual data.
        /// </summary>
        public RenderableSeriesViewModel RenderSeriesVM { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RenderSeriesMapping"/> class.
        /// </summary>
        /// <param name="renderSeriesVM">The render series view model.</param>
        public RenderSeriesMapping(RenderableSeriesViewModel renderSeriesVM)
        {
            // Only the view model is set here; the list starts empty and is filled one combination
            // at a time through Add.
            this.RenderSeriesVM = renderSeriesVM;
            this.m_Tuple = new List<RenderMappingTuple>();
        }

        /// <summary>
        /// Adds the specified render series.
        /// </summary>
        /// <param name="renderSeries">The render series.</param>
        /// <param name="renderSeriesGaps">The render series gaps.</param>
        /// <param name="dataSet">The data set.</param>
        public void Add(FastLineRenderableSeries renderSeries, XyScatterRenderableSeries renderSeriesGaps, string dataSet)
        {
            // Every call appends a new tuple even when the same data set name is already stored,
            // so duplicates and null series are kept as given.
            var item = new RenderMappingTuple(renderSeries, renderSeriesGaps, dataSet);
            this.m_Tuple.Add(item);
        }
    }
}
