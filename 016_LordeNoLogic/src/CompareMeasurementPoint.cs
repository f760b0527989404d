/*
 * Wraps one measurement point together with the name of its measurement task, plus a compare flag
 * that a UI can toggle and watch through the CompareChanged event.
 */
using System;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Logic.Setup.MeasurementTask;

namespace LordeNo.Logic
{
    public class CompareMeasurementPoint : ICompareMeasurementPoint
    {
        bool m_IsCompare;

        public CompareMeasurementPoint(ILogicMeasurementPoint measurementPoint, string measurementTaskName)
        {
            // The flag already defaults to false, so this assignment hits the early return and
            // raises no event.
            IsCompare = false;
            MeasurementPoint = measurementPoint;
            MeasurementPointName = measurementPoint.LocalizedName;
            MeasurementTaskName = measurementTaskName;
        }

        public string MeasurementPointName { get; private set; }
        public string MeasurementTaskName { get; private set; }

        public bool IsCompare
        {
            get
            {
                return m_IsCompare;
            }

            set
            {
                // The event fires only on a real change, so setting the same value twice raises
                // nothing.
                if (value == m_IsCompare)
                {
                    return;
                }

                m_IsCompare = value;
                if (CompareChanged != null)
                {
                    // Listeners receive null instead of EventArgs.Empty.
                    CompareChanged(this, null);
                }
            }
        }

        public event EventHandler CompareChanged;

        internal ILogicMeasurementPoint MeasurementPoint { get; private set; }
    }
}
