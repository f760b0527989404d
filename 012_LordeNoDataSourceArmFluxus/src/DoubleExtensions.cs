namespace LordeNo.DataSource.ArmFluxus
{
    internal static class DoubleExtensions
    {
        /// <summary>
        /// True when the value lies between min and max, both included.
        /// </summary>
        public static bool InRange(this double value, double min, double max)
        {
            return value >= min && value <= max;
        }
    }
}
