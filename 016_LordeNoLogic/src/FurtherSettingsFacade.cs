/*
 * Groups a measurement point's further settings into three child facades: measurement performance,
 * field calibration and miscellaneous. Each FurtherSettingsProxy carries one sub-proxy per child,
 * so the constructor splits the proxy list into three projections. Later, AddProxy and RemoveProxy
 * forward each sub-proxy to its child. DestroyItems clears the own proxy list before
 * base.DestroyItems runs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Common;

namespace LordeNo.Logic
{
    public class FurtherSettingsFacade : TransmitterItemContainerBase, ILogicFurtherSettings
    {
        /// <summary>
        /// Holds the whole proxies, while each child only ever receives its own part of them.
        /// </summary>
        private readonly ObservableCollection<FurtherSettingsProxy> m_Proxies;

        private readonly MeasurementPerformanceFacade m_MeasurementPerformance;
        private readonly FieldCalibrationFacade m_FieldCalibration;
        private readonly MiscellaneousFacade m_Miscellaneous;
       
        public FurtherSettingsFacade(UltraSonicMeasurementPoint container, LocalizationInfo nameLocalizationInfo, 
            IEnumerable<FurtherSettingsProxy> proxies, ILogicMeasure measureSettings, ITransmitterValue<EFluidType> fluidType)
            : base(container, nameLocalizationInfo, true)
        {
            m_Proxies = new ObservableCollection<FurtherSettingsProxy>(proxies);

            // These Select queries are deferred, so they read m_Proxies when a child enumerates
            // them, not here. A child that copies them at construction holds only the proxies
            // present then, which is why AddProxy forwards new ones explicitly.
            var performanceProxies = m_Proxies.Select(p => p.Performance);
            var fieldCalibrationProxies = m_Proxies.Select(p => p.FieldCalibration);
            var miscellaneousProxies = m_Proxies.Select(p => p.Miscellaneous);

            // Field calibration needs the point's measurement-and-fluid and pipe facades, taken
            // from the container. The performance child instead gets the measure settings and
            // fluid type passed into this constructor.
            var measurementAndFluidFacade = container.MeasurementAndFluidFacade;
            var pipeFacade = container.PipeFacade;

            m_MeasurementPerformance = new MeasurementPerformanceFacade(this, 
                Localization.MeasurementPointParameterContainerPerformance, performanceProxies, measureSettings, fluidType);
            m_FieldCalibration = new FieldCalibrationFacade(this, 
                Localization.MeasurementPointParameterContainerFieldCalibration, fieldCalibrationProxies, measurementAndFluidFacade, pipeFacade);
            m_Miscellaneous = new MiscellaneousFacade(this,
                Localization.MeasurementPointParameterContainerMiscellanious, miscellaneousProxies);

            AddItem(m_MeasurementPerformance);
            AddItem(m_FieldCalibration);
            AddItem(m_Miscellaneous);
        }

        public ILogicMeasurementPerformance Performance { get { return m_MeasurementPerformance; } }
        public ILogicFieldCalibration FieldCalibration { get { return m_FieldCalibration; } }
        public ILogicMiscellaneous Miscellaneous { get { return m_Miscellaneous; } }

        public override void DestroyItems()
        {
            Helpers.ClearProxyCollection(m_Proxies);
            base.DestroyItems();
        }

        internal void AddProxy(FurtherSettingsProxy proxy)
        {
            m_Proxies.Add(proxy);

            m_MeasurementPerformance.AddProxy(proxy.Performance);
            m_FieldCalibration.AddProxy(proxy.FieldCalibration);
            m_Miscellaneous.AddProxy(proxy.Miscellaneous);
        }

        /// <summary>
        /// Children drop their sub-proxies before the whole proxy leaves m_Proxies, the reverse of
        /// the order AddProxy uses.
        /// </summary>
        internal void RemoveProxy(FurtherSettingsProxy proxy)
        {
            m_MeasurementPerformance.RemoveProxy(proxy.Performance);
            m_FieldCalibration.RemoveProxy(proxy.FieldCalibration);
            m_Miscellaneous.RemoveProxy(proxy.Miscellaneous);

            m_Proxies.Remove(proxy);
        }
    }
}
