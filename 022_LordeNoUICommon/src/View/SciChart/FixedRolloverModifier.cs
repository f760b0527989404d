namespace LordeNo.UI.Common.View.SciChart
{
    using System.Windows;

    using global::SciChart.Charting.ChartModifiers;
    using global::SciChart.Core.Extensions;

    /// <summary>
    /// Because in horizontal orientation the category x axis cannot be better divided the shift by 0.5 is needed.
    /// </summary>
    internal class FixedRolloverModifier : RolloverModifier
    {
        /// <summary>
        /// Define the modifier state for mouse hovering.
        /// </summary>
        /// <param name="point">Mouse hovering point in control space coordinates.</param>
        /// <returns>True if the mouse hovers over valid point.</returns>
        protected override bool IsEnabledAt(Point point)
        {
            // NAN is used on diagnostic diagrams
            if (point.X.IsNaN() || point.Y.IsNaN())
            {
                // Points with NaN coordinates carry no valid data, so the tooltip is suppressed.
                return false;
            }

            // Any point right of zero is accepted without the base check.
            if (point.X > 0)
            {
                return true;
            }

            // Points at or left of zero fall back to the base rule.
            return base.IsEnabledAt(point);
        }
    }
}
