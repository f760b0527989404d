#region Using Directives

using System;
using System.Linq;
using System.Collections.Generic;

using LordeNo.Contracts.DataSource;

#endregion

namespace LordeNo.Logic
{
    /// <summary>
    /// Represents real internal measurement point pair. 
    /// First is Transmitter`s internal continuous voltage channel, second it's internal calculation channel responsible for getting actual measuring values.
    /// RawMeasurementPoint collections is an equivalent for logic measurement task 
    /// </summary>
    public class RawMeasurementPoint
    {
        #region Ctor

        /// <summary>
        /// Ctor
        /// </summary>
        internal RawMeasurementPoint(IEnumerable<PhysicalChannelProxy> physicalChannels, 
                                     CalculationChannelProxy calculationChannel)
        {
            // The channels are copied into an array so later changes to the caller's sequence do
            // not affect this point, and so Type can read the first element repeatedly.
            PhysicalChannels = physicalChannels.ToArray();
            CalculationChannel = calculationChannel;

            // Every physical channel must share the first channel's type, because Type reports
            // only the first one. An empty collection passes this check but makes Type throw.
            if (PhysicalChannels.Any(pc => pc.Type != PhysicalChannels.First().Type))
                throw new ArgumentException("Physical channels must be of same type", "physicalChannels");
        }

        #endregion

        /// <summary>
        /// Type of the device's raw measurement task
        /// </summary>
        internal EPhysicalChannelType Type
        {
            // Depends on the constructor check that all channels have the same type; throws if the
            // point was built with no physical channels.
            get { return PhysicalChannels.First().Type; }
        }

        /// <summary>
        /// Physical channels collection
        /// </summary>
        internal PhysicalChannelProxy[] PhysicalChannels { get; private set; }

        /// <summary>
        /// Measurement result producer
        /// </summary>
        internal CalculationChannelProxy CalculationChannel { get; private set; }
    }
}
