namespace LordeNo.UI.Common
{
    /// <summary>
    /// Grow by in % used on X axis.
    /// </summary>
    public static class SurfaceConstants
    {
        /// <summary>
        /// The grow in percents (2.5%).
        /// </summary>
        public static readonly double AxisGrowBy = 0.025;
    }
}
