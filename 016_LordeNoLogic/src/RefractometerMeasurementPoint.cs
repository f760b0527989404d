/*
 * A refractometer measurement point: it takes only refractometer channel proxies and reports the
 * refractometer type. All channel, facade and compare handling is left to the base.
 */
using System.Collections.Generic;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    public class RefractometerMeasurementPoint : MeasurementPoint, ILogicRefractometerMeasurementPoint
    {
        /// <summary>
        /// The narrower sequence type lets only refractometer channel proxies reach the base
        /// constructor.
        /// </summary>
        public RefractometerMeasurementPoint(MeasurementTask measurementTask, ILogicDeviceDescription deviceDescription, ILogicProcessInputs processInputs,
            IEnumerable<RefractometerChannelProxy> physicalChannels,
            CalculationChannelProxy calculationChannelProxy, int measurementTaskIndex)
            : base(measurementTask, deviceDescription, processInputs, physicalChannels, calculationChannelProxy, measurementTaskIndex)
        {
        }

        public override EPhysicalChannelType Type
        {
            get { return EPhysicalChannelType.Refractometer; }
        }
    }
}
