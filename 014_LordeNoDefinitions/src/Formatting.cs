using LordeNo.Contracts.Common;

namespace LordeNo.Definitions
{
    /// <summary>
    /// Contains helper constants used for formatting
    /// </summary>
    public static class Formatting
    {
        /// <summary>
        /// These are the symmetric lower and upper bounds of the formatting range.
        /// </summary>
        public static readonly double MinValue = -10000.0;
        public static readonly double MaxValue = 10000.0;
    }
}
