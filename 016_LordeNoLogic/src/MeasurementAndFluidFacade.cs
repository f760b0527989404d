/*
 * Exposes the physical channels of a measurement point as one group of measurement and fluid
 * settings, built over the proxy collection held by the base container. Initialize creates the
 * child facades in dependency order: three per-channel value facades, then the measure facade,
 * whose primary measure result feeds the fluid facade, which in turn feeds the selected-fluid
 * object, and finally the working point facade. When channels are added or removed later, each
 * channel proxy is split up and handed to the measure, fluid and working point facades. AddRules
 * adds relevance rules for wave injector type, transducer location and heating/cooling type before
 * the base rules.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.MediaLibraries;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Calculation;
using ILogicDeviceDescription = LordeNo.Contracts.Logic.ILogicDeviceDescription;
using ILogicMeasurementAndFluid = LordeNo.Contracts.Logic.ILogicMeasurementAndFluid;

namespace LordeNo.Logic
{
    public class MeasurementAndFluidFacade : TransmitterItemFacadeContainerBase<PhysicalChannelProxy>, ILogicMeasurementAndFluid
    {
        #region Private Read-only Fields

        /// <summary>
        /// Same object as the container passed to the base constructor, kept with its concrete type
        /// so Initialize can hand it to the child facades.
        /// </summary>
        private readonly MeasurementPoint m_MeasurementPoint;
        private readonly ILogicDeviceDescription m_DeviceDescription;

        #endregion Private Read-only Fields

        #region Private Fields

        private MeasureFacade m_MeasureFacade;
        private FluidFacade m_FluidFacade;
        /// <summary>
        /// Selected-fluid object returned by SelectedFluid; it is built on top of m_FluidFacade and
        /// the device's fluid list.
        /// </summary>
        private Fluid m_Fluid;
        private WorkingPointFacade m_WorkingPointFacade;
        private TransmitterValueCollectionFacade<PhysicalChannelProxy, ETransducerLocation> m_TransducerLocation;
        private TransmitterValueCollectionFacade<PhysicalChannelProxy, EHeatingCoolingType> m_HeatingCoolingType;
        private TransmitterValueCollectionFacade<PhysicalChannelProxy, EExtendedWaveInjectorType> m_WaveInjectorType;

        #endregion Private Fields

        public MeasurementAndFluidFacade(MeasurementPoint container, LocalizationInfo nameLocalizationInfo,
            ILogicDeviceDescription deviceDescription, IEnumerable<PhysicalChannelProxy> proxies)
            : base(container, proxies, nameLocalizationInfo)
        {
            // Both fields must be set before Initialize runs, because Initialize passes the
            // measurement point to every child facade and reads the device's fluid list.
            m_MeasurementPoint = container;
            m_DeviceDescription = deviceDescription;
            Initialize();
        }

        #region Abstract Class Implementation

        public override void RemoveChildProxies(PhysicalChannelProxy proxy)
        {
            // The measure facade takes the whole channel proxy, while the fluid and working point
            // facades take the matching sub-proxies, the same split Initialize uses when building
            // them from the proxy collection.
            m_MeasureFacade.RemoveProxy(proxy);
            m_FluidFacade.RemoveProxy(proxy.Fluid);
            m_WorkingPointFacade.RemoveProxy(proxy.WorkingPoint);
        }

        public override void AddChildProxies(PhysicalChannelProxy proxy)
        {
            m_MeasureFacade.AddProxy(proxy);
            m_FluidFacade.AddProxy(proxy.Fluid);
            m_WorkingPointFacade.AddProxy(proxy.WorkingPoint);
        }

        #endregion Abstract Class Implementation

        internal void UpdateMediaList()
        {
            // The refresh of the available media goes to the selected-fluid object, not to the
            // fluid facade.
            m_Fluid.UpdateMediaList();
        }

        internal FluidFacade FluidFacade
        {
            get { return m_FluidFacade; }
        }

        #region ILogicMeasurement Members

        public ILogicChannelMeasure Measure
        {
            get { return m_MeasureFacade; }
        }

        public ITransmitterValue<ETransducerLocation> TransducerLocation
        {
            get { return m_TransducerLocation; }
        }

        public ITransmitterValue<EHeatingCoolingType> HeatingCoolingType
        {
            get { return m_HeatingCoolingType; }
        }

        public ITransmitterValue<EExtendedWaveInjectorType> WaveInjectorType
        {
            get { return m_WaveInjectorType; }
        }

        #endregion ILogicMeasurement Members

        #region ILogicFluid Members

        public ILogicSelectedFluid SelectedFluid
        {
            get { return m_Fluid; }
        }

        public ILogicWorkingPoint WorkingPoint
        {
            get { return m_WorkingPointFacade; }
        }

        /// <summary>
        /// Resolves a display name by medium category. For example, an Other fluid whose
        /// OtherFluid.Id is 0 yields the OtherMedium text, a space and 1, so the shown number is
        /// one higher than the Id.
        /// </summary>
        public string GetFluidName(ILogicSelectableFluid fluid)
        {
            // A null fluid is named with the setup text for a new other medium rather than being
            // treated as an error.
            if (fluid == null)
                return Localizator.GetText(ECategory.Setup, "SetupViewNewOtherMedium");

            if (fluid.Category == EMediumCategory.Other)
                return string.Format("{0} {1}",
                    Localizator.GetText(ECategory.Common, "OtherMedium"), fluid.OtherFluid.Id + 1);

            if (fluid.Category == EMediumCategory.Known)
                return Localizator.GetMedium(fluid.DescriptorAndHash.Descriptor);

            // The user-defined name is read only from the concrete LogicSelectableFluid type; any
            // other implementation of a User fluid falls through to the generic unknown text at
            // the end.
            if (fluid.Category == EMediumCategory.User)
            {
                var logicSelectableFluid = fluid as LogicSelectableFluid;
                if (logicSelectableFluid != null)
                    return logicSelectableFluid.UserFluidName;
            }

            // Only an Unknown fluid with exactly this descriptor is shown as Setup.None; every
            // other Unknown fluid gets the unknown-fluid text.
            if (fluid.Category == EMediumCategory.Unknown && fluid.DescriptorAndHash.Descriptor == 10000)
                return Setup.None;

            return Localizator.GetText(ECategory.Common, "ChannelFluidUnknown");
        }

        #endregion ILogicFluid Members

        #region ILogicRulesSourceProvider Members

        public override void AddRules()
        {
            // This facade's own rules are registered before those of the base class.
            AddAllRules();
            base.AddRules();
        }

        #endregion ILogicRulesSourceProvider Members

        #region Initialize

        private void Initialize()
        {
            // Each value facade reads one property from every channel proxy through its selector,
            // so a single value stands for all channels of the measurement point.
            m_TransducerLocation =
                new TransmitterValueCollectionFacade<PhysicalChannelProxy, ETransducerLocation>(this, ProxyCollection,
                p => p.TransducerLocation);

            m_HeatingCoolingType =
                new TransmitterValueCollectionFacade<PhysicalChannelProxy, EHeatingCoolingType>(this, ProxyCollection,
                    p => p.HeatingCoolingType);

            m_WaveInjectorType =
                new TransmitterValueCollectionFacade<PhysicalChannelProxy, EExtendedWaveInjectorType>(this, ProxyCollection,
                    p => p.WaveInjectorType);

            AddItem(m_TransducerLocation);
            AddItem(m_HeatingCoolingType);
            AddItem(m_WaveInjectorType);

            var label = new LocalizationInfo(() => Setup.CommonMeasurement);
            // Must be created before the fluid facade, which receives its PrimaryMeasureResult.
            m_MeasureFacade = new MeasureFacade(this, label, m_MeasurementPoint, ProxyCollection);
            AddItem(m_MeasureFacade);


            var fluidProxies = ProxyCollection.Select(p => p.Fluid);
            var nameLi = new LocalizationInfo(() => Setup.ChannelFluid);
            m_FluidFacade = new FluidFacade(this, nameLi, fluidProxies, m_MeasurementPoint, m_MeasureFacade.PrimaryMeasureResult);
            AddItem(m_FluidFacade);

            // Depends on m_FluidFacade, so it has to be built after it; it also takes the fluid
            // list from the device description.
            m_Fluid = new Fluid(this, m_MeasurementPoint, m_FluidFacade, m_DeviceDescription.Fluids);
            AddItem(m_Fluid);


            var workingPointProxies = ProxyCollection.Select(p => p.WorkingPoint);
            var wpLabel = new LocalizationInfo(() => Setup.WorkingPoint);
            m_WorkingPointFacade = new WorkingPointFacade(this, wpLabel, m_MeasurementPoint, workingPointProxies);
            AddItem(m_WorkingPointFacade);
        }

        private void AddAllRules()
        {
            // The wave injector type is relevant only when the device description reports a wave
            // injector as equipped; the condition is evaluated once as a constant rather than
            // tracked.
            Rule.IfConstantlyTrue(m_DeviceDescription.MiscEquipment.IsWaveInjectorEquipped.Value)
                .SetRelevant(m_WaveInjectorType);
            // Transducer location and heating/cooling type apply only while the primary measure
            // result is relevant and equals ThermalFlow.
            Rule.IfRelevantAndEquals(Measure.PrimaryMeasureResult, EPrimaryResultId.ThermalFlow)
                .SetRelevant(TransducerLocation, HeatingCoolingType);
        }

        #endregion Initialize
    }
}
