/*
 * Specializes a measurement point for ultrasonic channels by adding two child facades. The
 * pipe-and-transducers facade covers the ultrasonic channel proxies. The further-settings facade
 * covers each proxy's further-settings part together with the global measure and the fluid types.
 * AddNewSensor and RemovePhysicalChannel keep both facades in step with sensors added and removed
 * through the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;

namespace LordeNo.Logic
{
    public class UltraSonicMeasurementPoint : MeasurementPoint, ILogicUltraSonicMeasurementPoint
    {
        private readonly PipeAndTransducersFacade m_PipeAndTransducers;
        private readonly FurtherSettingsFacade m_FurtherSettings;

        public UltraSonicMeasurementPoint(MeasurementTask measurementTask, ILogicDeviceDescription deviceDescription, ILogicProcessInputs processInputs, UltraSonicChannelProxy[] ultrasonicChannelProxies, CalculationChannelProxy calculationChannelProxy, int measurementTaskIndex)
            : base(measurementTask, deviceDescription, processInputs, ultrasonicChannelProxies, calculationChannelProxy, measurementTaskIndex)
        {
            m_PipeAndTransducers = new PipeAndTransducersFacade(this, Localization.MeasurementPointParameterContainerPipeAndTransducer, deviceDescription, ultrasonicChannelProxies);
            AddItem(m_PipeAndTransducers);
            // The further-settings facade also reads the fluid types from the base's fluid facade
            // and the global measure setting.
            IEnumerable<FurtherSettingsProxy> proxies = ultrasonicChannelProxies.Select(p => p.FurtherSettings);
            TransmitterValueCollectionFacade<FluidProxy, EFluidType> fluidTypes = MeasurementAndFluidFacade.FluidFacade.FluidType;
            m_FurtherSettings = new FurtherSettingsFacade(this, Localization.MeasurementPointFurtherSettings, proxies, GlobalSettings.MeasureSettings.Measure, fluidTypes);
            AddItem(m_FurtherSettings);
        }

        public ILogicPipeAndTransducers PipeAndTransducers
        {
            get
            {
                return m_PipeAndTransducers;
            }
        }

        public ILogicFurtherSettings FurtherSettings
        {
            get
            {
                return m_FurtherSettings;
            }
        }

        internal PipeFacade PipeFacade
        {
            get
            {
                // Returns null when the pipe is not a PipeFacade, since the as-cast does not
                // throw.
                return m_PipeAndTransducers.Pipe as PipeFacade;
            }
        }

        public override EPhysicalChannelType Type
        {
            get
            {
                return EPhysicalChannelType.Ultrasonic;
            }
        }

        internal override EAddSensorOperationResult AddNewSensor(PhysicalChannelProxy physicalChannel, Func<AddSensorConflicts, EAddSensorConflictResolution> conflictCallback)
        {
            // The cast throws InvalidCastException for a channel that is not an
            // UltraSonicChannelProxy. Both facades receive the proxy before the base call, so they
            // already hold it while the base operation runs.
            UltraSonicChannelProxy proxy = (UltraSonicChannelProxy)physicalChannel;
            m_PipeAndTransducers.AddProxy(proxy);
            m_FurtherSettings.AddProxy(proxy.FurtherSettings);
            EAddSensorOperationResult result = base.AddNewSensor(physicalChannel, conflictCallback);
            // A sensor the base class did not add leaves both facades again.
            if (result != EAddSensorOperationResult.Success)
            {
                m_PipeAndTransducers.RemoveProxy(proxy);
                m_FurtherSettings.RemoveProxy(proxy.FurtherSettings);
            }
            return result;
        }

        protected override void RemovePhysicalChannel(PhysicalChannelProxy physicalChannel)
        {
            // Proxies leave both facades before the base class removes the channel, mirroring the
            // order in AddNewSensor.
            UltraSonicChannelProxy proxy = (UltraSonicChannelProxy)physicalChannel;
            m_PipeAndTransducers.RemoveProxy(proxy);
            m_FurtherSettings.RemoveProxy(proxy.FurtherSettings);
            base.RemovePhysicalChannel(physicalChannel);
        }
    }
}
