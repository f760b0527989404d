namespace LordeNo.UI.Common
{
    using System.Collections.Generic;

    using SciChart.Charting.Numerics.TickProviders;
    using SciChart.Charting.Visuals.Axes;

    /// <summary>
    /// Provides custom ticks for y axis in the digital mode.
    /// </summary>
    public class DigitalAxisTickProvider : ITickProvider
    {
        /// <summary>
        /// Gets or Sets the Axis
        /// </summary>
        private IAxisCore m_Axis;

        /// <summary>
        /// Gets the major tics - return only the zero tick when the height is lower then X (not avail to show both ticks).
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <returns>The list of ticks.</returns>
        public IList<double> GetMajorTicks(IAxisParams axis)
        {
            // The axis comes from Init, not from the parameter, so Init must run before ticks are
            // requested or this dereferences null; a non-IAxis axis also ends up null here.
            var myAxis = this.m_Axis as IAxis;
            // Below 40 pixels of height both labels do not fit, so only the zero tick is shown.
            if (myAxis.ActualHeight < 40)
            {
                return new double[] { 0.0 };
            }

            // A digital signal only takes the values 0 and 1, so these are the only major ticks.
            return new double[] { 0.0, 1.0 };
        }

        /// <summary>
        /// Gets the minor tics.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <returns>The list of ticks.</returns>
        public IList<double> GetMinorTicks(IAxisParams axis)
        {
            // No minor ticks are drawn between the two digital levels.
            return new double[] { };
        }

        /// <summary>
        /// Initializes the specified axis object.
        /// </summary>
        /// <param name="axis">The axis.</param>
        public void Init(IAxisCore axis)
        {
            this.m_Axis = axis;
        }
    }
}
