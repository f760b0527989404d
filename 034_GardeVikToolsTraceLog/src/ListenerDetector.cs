/*
 * Ties logging to this object's lifetime: construction sets ShouldOutput and calls
 * Output.OutputStart, and finalization clears it and calls Output.OutputStop.
 */
namespace GardeVik.Tools.TraceLog
{
    internal class ListenerDetector
    {
        private bool m_ShouldOutput;

        internal bool ShouldOutput
        {
            get { return m_ShouldOutput; }
        }

        internal ListenerDetector()
        {
            m_ShouldOutput = true;

            Output.OutputStart();
        }

        ~ListenerDetector()
        {
            m_ShouldOutput = false;

            Output.OutputStop();
        }
    }
}
