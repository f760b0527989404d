/*
 * Groups the field-calibration settings of a set of FieldCalibrationProxy objects into five child
 * facades: profile correction, velocity calibrations, limits, multipoint calibration and analytics
 * correction. The constructor copies the proxies and projects each proxy's matching part into a
 * sequence for each child. It then creates the children with this facade as parent and registers
 * them as items. AddProxy and RemoveProxy keep the children's proxy collections in step with this
 * facade's own collection by routing each part of a proxy to the matching child.
 */
#region Using Directives

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models.Setup.Facades.FurtherSettings;

#endregion

namespace LordeNo.Logic
{
    /// <summary>
    /// The field calibration facade
    /// </summary>
    public class FieldCalibrationFacade : TransmitterItemContainerBase, ILogicFieldCalibration
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of <see cref="FieldCalibrationFacade"/>
        /// </summary>
        /// <param name="container">The optional parennt container. May be null</param>
        /// <param name="nameLocalizationInfo">The localization info of the name</param>
        /// <param name="measurementAndFluidFacade">The measurement and fluid facade</param>
        /// <param name="pipeFacade">The pipe facade</param>
        /// <param name="proxies">The proxies</param>
        public FieldCalibrationFacade(
            ITransmitterItemContainer container,
            LocalizationInfo nameLocalizationInfo,
            IEnumerable<FieldCalibrationProxy> proxies,
            MeasurementAndFluidFacade measurementAndFluidFacade,
            PipeFacade pipeFacade)
            : base(container, nameLocalizationInfo, true)
        {
            // The copied collection is the source of all the projections below; a null proxies
            // argument makes the ObservableCollection constructor throw.
            m_Proxies = new ObservableCollection<FieldCalibrationProxy>(proxies);

            // Three projections stay lazy LINQ queries over m_Proxies that run only when
            // enumerated, while velocity calibrations and analytics corrections are materialized
            // with ToArray here. CalibrationProfileCorrectionFacade copies its sequence into its
            // own collection when built, so later changes reach it only through AddProxy and
            // RemoveProxy.
            var profileCorrections = m_Proxies.Select(p => p.ProfileCorrection);
            var velocityCalibrations = m_Proxies.Select(p => p.VelocityCalibrations).ToArray();
            var limits = m_Proxies.Select(p => p.Limits);
            var multipointCalibration = m_Proxies.Select(p => p.MultiPointCalibration);
            var analyticsCorrections = m_Proxies.Select(p => p.AnalyticsCorrection).ToArray();

            // With three proxies, the profile correction facade starts with their three
            // ProfileCorrection parts, in the same order.
            m_ProfileCorrection = new CalibrationProfileCorrectionFacade(
                this, Localization.FieldCalibrationParameterContainerProfileCorrection, profileCorrections);

            m_VelocityCalibrations = new VelocityCalibrationsFacade(
                this, Localization.FieldCalibrationParameterContainerVelocityCalibration, velocityCalibrations);

            m_Limits = new FieldCalibrationLimitsFacade(
                this, Localization.FieldCalibrationParameterContainerLimits, limits);

            // The multipoint and analytics children also receive the pipe facade and the
            // measurement and fluid data; reading FluidFacade throws NullReferenceException if
            // measurementAndFluidFacade is null.
            m_MultiPointCalibration = new MultiPointCalibrationFacade(
                this, Localization.FieldCalibrationParameterContainerMultipoint, multipointCalibration, pipeFacade, measurementAndFluidFacade.FluidFacade);

            m_AnalyticsCorrection = new AnalyticsCorrectionFacade(
                this, Localization.FieldCalibrationParameterContainerAnalytics, analyticsCorrections, measurementAndFluidFacade);

            // Each child already received this container as its parent in its constructor; AddItem
            // also registers it among this container's items.
            AddItem(m_ProfileCorrection);
            AddItem(m_VelocityCalibrations);
            AddItem(m_Limits);
            AddItem(m_MultiPointCalibration);
            AddItem(m_AnalyticsCorrection);
        }
        #endregion

        #region Properties
        
        /// <summary>
        /// The profile correction
        /// </summary>
        public ILogicProfileCorrection ProfileCorrection { get { return m_ProfileCorrection; }}

        /// <summary>
        /// The velocity calibration
        /// </summary>
        public ILogicVelocityCalibrations VelocityCalibrations { get { return m_VelocityCalibrations; } }

        /// <summary>
        /// Field calibration limits section
        /// </summary>
        public ILogicFieldCalibrationLimits Limits { get { return m_Limits; }}

        /// <summary>
        /// Multi point calibration section
        /// </summary>
        public ILogicMultiPointCalibration MultiPointCalibration { get { return m_MultiPointCalibration; }}

        /// <summary>
        /// Analytics calibration section
        /// </summary>
        public ILogicAnalyticsCorrection AnalyticsCorrection{get { return m_AnalyticsCorrection; }}

        #endregion

        #region Methods

        /// <summary>
        /// Free the managed resources
        /// </summary>
        public override void DestroyItems()
        {
            // Only this facade's own collection is passed here; each child, such as
            // CalibrationProfileCorrectionFacade, clears its own collection in its own
            // DestroyItems override.
            Helpers.ClearProxyCollection(m_Proxies);

            base.DestroyItems();
        }


        /// <summary>
        /// The whole proxy joins this collection first, and then each of its five parts is handed
        /// to the matching child. Adding a proxy only here, without this method, would leave the
        /// children unaware of its parts.
        /// </summary>
        internal void AddProxy(FieldCalibrationProxy proxy)
        {
            m_Proxies.Add(proxy);
           
            m_ProfileCorrection.AddProxy(proxy.ProfileCorrection);
            m_VelocityCalibrations.AddProxy(proxy.VelocityCalibrations);
            m_Limits.AddProxy(proxy.Limits);
            m_MultiPointCalibration.AddProxy(proxy.MultiPointCalibration);
            m_AnalyticsCorrection.AddProxy(proxy.AnalyticsCorrection);
        }

        /// <summary>
        /// Runs in the reverse order of AddProxy: the parts leave the children first, and the whole
        /// proxy leaves this collection last. Removing a proxy that was never added does not throw
        /// in the collections shown, since Collection&lt;T&gt;.Remove returns false.
        /// </summary>
        internal void RemoveProxy(FieldCalibrationProxy proxy)
        {
            m_ProfileCorrection.RemoveProxy(proxy.ProfileCorrection);
            m_VelocityCalibrations.RemoveProxy(proxy.VelocityCalibrations);
            m_Limits.RemoveProxy(proxy.Limits);
            m_MultiPointCalibration.RemoveProxy(proxy.MultiPointCalibration);
            m_AnalyticsCorrection.RemoveProxy(proxy.AnalyticsCorrection);
            m_Proxies.Remove(proxy);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds the whole proxies, while the children hold only their parts, so both levels must
        /// be changed together through AddProxy and RemoveProxy.
        /// </summary>
        private readonly ObservableCollection<FieldCalibrationProxy> m_Proxies;

        private readonly CalibrationProfileCorrectionFacade m_ProfileCorrection;
        private readonly VelocityCalibrationsFacade m_VelocityCalibrations;
        private readonly FieldCalibrationLimitsFacade m_Limits;
        private readonly MultiPointCalibrationFacade m_MultiPointCalibration;
        private readonly AnalyticsCorrectionFacade m_AnalyticsCorrection;
        #endregion
    }
}
