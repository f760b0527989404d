/*
 * Groups four limit settings for a set of FieldCalibrationLimitsProxy objects: gain limit, maximum
 * velocity limit, flow velocity low cut and thermal low cut. The constructor projects each proxy's
 * part for every setting, gives each child facade its localized name and registers the children as
 * items. AddProxy and RemoveProxy forward each part to the matching child, adding the whole proxy
 * first and removing it last, as FieldCalibrationFacade does.
 */
#region Using Directives

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

#endregion

namespace LordeNo.Logic
{
    /// <summary>
    /// The field calibration limits facade
    /// </summary>
    public class FieldCalibrationLimitsFacade : TransmitterItemContainerBase, ILogicFieldCalibrationLimits
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of <see cref="FieldCalibrationLimitsFacade"/>
        /// </summary>
        /// <param name="container">The optional parennt container. May be null</param>
        /// <param name="nameLocalizationInfo">The localization info of the name</param>
        /// <param name="proxies">The proxies</param>
        public FieldCalibrationLimitsFacade(
            ITransmitterItemContainer container,
            LocalizationInfo nameLocalizationInfo,
            IEnumerable<FieldCalibrationLimitsProxy> proxies)
            : base(container, nameLocalizationInfo, true)
        {
            // Copies the proxies into the collection that DestroyItems clears and that AddProxy
            // and RemoveProxy change.
            m_Proxies = new ObservableCollection<FieldCalibrationLimitsProxy>(proxies);

            // These projections are built over the proxies argument rather than m_Proxies, and
            // they are not run here. What each child gets therefore depends on the proxies
            // sequence at the time the child enumerates it. When FieldCalibrationFacade is the
            // caller, that argument is itself a lazy query over its own m_Proxies.
            var gainLimit = proxies.Select(p => p.GainLimit);
            var flowVelocityLimit = proxies.Select(p => p.MaxVelocityLimit);
            var flowVelocityLowCut = proxies.Select(p => p.FlowVelocityLowCut);
            var thermalLowCut = proxies.Select(p => p.ThermalLowCut);

            // Each name is passed as a lambda over the Setup resources, so reading the text is
            // deferred to whenever the LocalizationInfo invokes it.
            var gainLimitInfo = new LocalizationInfo(() => Setup.FieldCalibrationGainLimit);
            var maxVelocityInfo = new LocalizationInfo(() => Setup.FieldCalibrationMaxVelocityLimit);
            var flowVelocityLowInfo = new LocalizationInfo(() => Setup.FieldCalibrationFlowVelocityLowCut);
            var thermalLowInfo = new LocalizationInfo(() => Setup.FieldCalibrationThermalLowCut);

            m_GainLimit = new GainLimitFacade(this, gainLimitInfo, gainLimit);
            // The max velocity child receives the MaxVelocityLimit parts, held here in the
            // flowVelocityLimit variable.
            m_MaxVelocityLimit = new MaxVelocityLimitFacade(this, maxVelocityInfo, flowVelocityLimit);
            m_FlowVelocityLowCut = new FlowVelocityLowCutFacade(this, flowVelocityLowInfo, flowVelocityLowCut);
            m_ThermalLowCut = new ThermalLowCutFacade(this, thermalLowInfo, thermalLowCut);

            AddItem(m_GainLimit);
            AddItem(m_MaxVelocityLimit);
            AddItem(m_FlowVelocityLowCut);
            AddItem(m_ThermalLowCut);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The gain limit setting
        /// </summary>
        public ILogicGainLimit GainLimit { get { return m_GainLimit; }  }

        /// <summary>
        /// The flow velocity limit setting
        /// </summary>
        public ILogicMaxVelocityLimit MaxVelocityLimit { get { return m_MaxVelocityLimit; } }

        /// <summary>
        /// The flow velocity low cut section
        /// </summary>
        public ILogicFlowVelocityLowCut FlowVelocityLowCut { get { return m_FlowVelocityLowCut; } }

        /// <summary>
        /// The thermal low cut section
        /// </summary>
        public ILogicThermalLowCut ThermalLowCut { get { return m_ThermalLowCut; } }

        #endregion

        #region Methods

        /// <summary>
        /// Free the managed resources
        /// </summary>
        public override void DestroyItems()
        {
            // Only this facade's collection is passed here; FlowVelocityLowCutFacade, for example,
            // clears its own collection in its own DestroyItems override.
            Helpers.ClearProxyCollection(m_Proxies);

            base.DestroyItems();
        }


        /// <summary>
        /// The whole proxy is added here first, and then each of its four parts goes to the
        /// matching child; FlowVelocityLowCutFacade.AddProxy, for example, adds its part to the
        /// collection its value facades share.
        /// </summary>
        internal void AddProxy(FieldCalibrationLimitsProxy proxy)
        {
            m_Proxies.Add(proxy);

            m_GainLimit.AddProxy(proxy.GainLimit);
            m_MaxVelocityLimit.AddProxy(proxy.MaxVelocityLimit);
            m_FlowVelocityLowCut.AddProxy(proxy.FlowVelocityLowCut);
            m_ThermalLowCut.AddProxy(proxy.ThermalLowCut);
        }

        internal void RemoveProxy(FieldCalibrationLimitsProxy proxy)
        {
            // Parts leave the children before the whole proxy leaves this collection, the reverse
            // of AddProxy.
            m_GainLimit.RemoveProxy(proxy.GainLimit);
            m_MaxVelocityLimit.RemoveProxy(proxy.MaxVelocityLimit);
            m_FlowVelocityLowCut.RemoveProxy(proxy.FlowVelocityLowCut);
            m_ThermalLowCut.RemoveProxy(proxy.ThermalLowCut);

            m_Proxies.Remove(proxy);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds whole limit proxies, while the four children hold only their parts.
        /// </summary>
        private readonly ObservableCollection<FieldCalibrationLimitsProxy> m_Proxies;

        private readonly GainLimitFacade m_GainLimit;
        private readonly MaxVelocityLimitFacade m_MaxVelocityLimit;
        private readonly FlowVelocityLowCutFacade m_FlowVelocityLowCut;
        private readonly ThermalLowCutFacade m_ThermalLowCut;

        #endregion
    }
}
