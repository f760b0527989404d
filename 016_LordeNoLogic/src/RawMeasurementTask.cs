#region Using Directives

using System.Collections.Generic;

#endregion

namespace LordeNo.Logic
{
    /// <summary>
    /// Represents software abstraction for Transmitter measurement. 
    /// It delegates all measurement issues to the Transmitter
    /// </summary>
    public class RawMeasurementTask
    {
        /// <summary>
        /// A hash set, so adding the same calculation channel twice keeps a single entry;
        /// enumeration order is not guaranteed to follow insertion order.
        /// </summary>
        private readonly HashSet<CalculationChannelProxy> m_CalculationChannels;

        /// <summary>
        /// Ctor
        /// </summary>
        internal RawMeasurementTask(IEnumerable<RawMeasurementPoint> rawMeasurementPoints, IEnumerable<CalculationChannelProxy> calculationChannels)
        {
            // The sequence is stored as given, without a copy, so a lazy or mutable source is
            // evaluated again on each enumeration.
            RawMeasurementPoints = rawMeasurementPoints;
            // Duplicate channels in the initial sequence collapse to one entry here.
            m_CalculationChannels = new HashSet<CalculationChannelProxy>(calculationChannels);
        }

        /// <summary>
        /// Loop of measurement points that completely defines the task
        /// </summary>
        internal IEnumerable<RawMeasurementPoint> RawMeasurementPoints { get; private set; }

        /// <summary>
        /// Calculation channel engine collection
        /// </summary>
        internal IEnumerable<CalculationChannelProxy> CalculationChannels
        {
            get { return m_CalculationChannels; }
        }

        /// <summary>
        /// Method for adding another calculation channel to the task. A channel that is already part of the task is not added twice
        /// </summary>
        /// <param name="calculationChannel"></param>
        internal void AddCalculationChannel(CalculationChannelProxy calculationChannel)
        {
            m_CalculationChannels.Add(calculationChannel);
        }
    }
}
