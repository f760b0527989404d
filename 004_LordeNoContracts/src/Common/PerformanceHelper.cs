/*
 * Times spans with one static stopwatch shared by all callers. Start zeroes and runs it;
 * StopAndMeasureMs stops it and returns the elapsed milliseconds.
 */
using System.Diagnostics;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Contracts.Common
{
    public static class PerformanceHelper
    {
        private static readonly Stopwatch s_Watch = new Stopwatch();

        public static void Start()
        {
            s_Watch.Restart(); // Stop() + Reset() & Start()
        }

        public static long StopAndMeasureMs()
        {
            s_Watch.Stop();
            return s_Watch.ElapsedMilliseconds;
        }
    }
}
