namespace LordeNo.UI.Common
{
    using System.Collections.Generic;

    using SciChart.Charting.Numerics.TickProviders;
    using SciChart.Charting.Visuals.Axes;

    /// <summary>
    /// Provides custom ticks for x axis in diagnostic mode - each box plot has own tick.
    /// </summary>
    public class DiagnosticsXAxisTickProvider : NumericTickProvider
    {
        /// <summary>
        /// Gets or sets the sets count.
        /// </summary>
        public int SetCount { get; set; }

        /// <summary>
        /// Gets the major tics.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <returns>The list of ticks.</returns>
        public override IList<double> GetMajorTicks(IAxisParams axis)
        {
            // Ticks sit on whole numbers, one per box plot, so box plot i is drawn at x = i.
            var minT = 0;
            var maxT = this.SetCount - 1;

            // With SetCount 3 this yields ticks 0, 1, 2; with SetCount 0 the count is 0 and an
            // empty array is returned, and a negative SetCount makes the array size negative and
            // throws.
            var divisionCount = maxT - minT + 1;
            var t = new double[divisionCount];
            for (int i = 0; i < divisionCount; i++)
            {
                t[i] = i;
            }

            return t;
        }

        /// <summary>
        /// Gets the minor tics.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <returns>The list of ticks.</returns>
        public override IList<double> GetMinorTicks(IAxisParams axis)
        {
            // Minor ticks fall halfway between box plots to mark the borders around each one.
            var minT = -0.5;
            var maxT = this.SetCount - 0.5;

            // With SetCount 3 the span is -0.5 to 2.5, so 4 ticks are placed at -0.5, 0.5, 1.5 and
            // 2.5.
            var divisionCount = (int)(maxT - minT) + 1;
            var t = new double[divisionCount];
            for (int i = 0; i < divisionCount; i++)
            {
                t[i] = minT + i;
            }

            return t;
        }
    }
}
