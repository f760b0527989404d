using System;

namespace LordeNo.DataProvider
{
    public static class TimeSpanExtension
    {
        /// <summary>
        /// Multiplies the TimeSpan by multiplier.
        /// </summary>
        public static TimeSpan Multiply(this TimeSpan timeSpan, int multiplier)
        {
            // Tick products beyond long range wrap silently (unchecked by default), giving a wrong
            // span.
            return TimeSpan.FromTicks(timeSpan.Ticks * multiplier);
        }

        /// <summary>
        /// Multiplies the TimeSpan by multiplier.
        /// </summary>
        public static TimeSpan Multiply(this TimeSpan timeSpan, double multiplier)
        {
            // The cast truncates toward zero; 15 ticks times 0.5 gives 7 ticks.
            return TimeSpan.FromTicks((long)(timeSpan.Ticks * multiplier));
        }

        /// <summary>
        /// Divides the TimeSpan by divisor.
        /// </summary>
        public static TimeSpan Divide(this TimeSpan timeSpan, int divisor)
        {
            // Integer division truncates; 10 ticks divided by 3 gives 3 ticks. A divisor of zero
            // throws DivideByZeroException.
            return TimeSpan.FromTicks(timeSpan.Ticks / divisor);
        }

        /// <summary>
        /// Divides the TimeSpan by divisor.
        /// </summary>
        public static TimeSpan Divide(this TimeSpan timeSpan, double divisor)
        {
            // Dividing by 0.0 yields infinity, whose cast to long is undefined.
            return TimeSpan.FromTicks((long)(timeSpan.Ticks / divisor));
        }
    }
}
