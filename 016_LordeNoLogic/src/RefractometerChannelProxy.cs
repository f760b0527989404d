/*
 * Wraps a refractometer channel in the physical channel proxy hierarchy. Every constructor
 * argument is passed unchanged to PhysicalChannelProxy, and the class adds no items of its own;
 * its only behaviour is reporting the Refractometer channel type.
 */
using System;
using LordeNo.Contracts.DataSource;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    public class RefractometerChannelProxy : PhysicalChannelProxy
    {
        public RefractometerChannelProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IRefractometerChannel physicalChannel, ILogicDefinitions logicDefinitions, IGlobalSetups globalSetups, ILogicGlobalUnits globalUnits, IDeviceDescription deviceDescription, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, physicalChannel, logicDefinitions, globalSetups, globalUnits, deviceDescription, unitSelector)
        { }

        /// <summary>
        /// Each channel subclass returns its own constant here, which is how callers tell channel
        /// kinds apart.
        /// </summary>
        public override EPhysicalChannelType Type { get { return EPhysicalChannelType.Refractometer; } }
    }
}
