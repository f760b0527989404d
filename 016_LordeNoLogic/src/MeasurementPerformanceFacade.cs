/*
 * Groups the measurement performance settings into four child facades: pipe signal detection,
 * NoiseTrek, modes and HPI batch detection. Each MeasurementPerformanceProxy holds one sub-proxy
 * per child. The constructor hands each child a projection of the proxy list, and AddProxy and
 * RemoveProxy forward the sub-proxies later. Modes also depends on NoiseTrek and on
 * measureSettings.IsFastFoodModeEnabled, while HPI batch detection depends on the fluid type
 * passed in.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Common;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class MeasurementPerformanceFacade : TransmitterItemContainerBase, ILogicMeasurementPerformance
    {
        private readonly ObservableCollection<MeasurementPerformanceProxy> m_Proxies;

        private readonly PipeSignalDetectionFacade m_PipeSignalDetection;
        private readonly HpiBatchDetectionFacade m_HpiBatchDetection;
        private readonly NoiseTrekFacade m_NoiseTrek;
        private readonly ModesFacade m_Modes;
        
        public MeasurementPerformanceFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, 
            IEnumerable<MeasurementPerformanceProxy> proxies, ILogicMeasure measureSettings, 
            ITransmitterValue<EFluidType> fluidType)
            : base(container, nameLocalizationInfo, true)
        {
            m_Proxies = new ObservableCollection<MeasurementPerformanceProxy>(proxies);

            // These are deferred Select queries over m_Proxies. HpiBatchDetectionFacade copies its
            // query into its own collection at construction, so later changes must be pushed
            // through AddProxy.
            var pipeSignalDetectionProxies = m_Proxies.Select(p => p.PipeSignalDetection);
            var noiseTrekProxies = m_Proxies.Select(p => p.NoiseTrek);
            var modesProxies = m_Proxies.Select(p => p.Modes);
            var hpiBatchDetectionProxies = m_Proxies.Select(p => p.HpiBatchDetection);

            // Each child's name is given as a lambda returning a Setup string, unlike the
            // LocalizationInfo the parent passes in for this facade.
            var pipeSignalDetectionInfo = new LocalizationInfo(() => Setup.MeasurementPerformancePipeSignalDetection);
            var noiseTrekInfo = new LocalizationInfo(() => Setup.CommonNoiseTrek);
            var modesInfo = new LocalizationInfo(() => Setup.CommonModes);
            var hpiBatchDetectionInfo = new LocalizationInfo(() => Setup.HpiBatchDetection);

            m_PipeSignalDetection = new PipeSignalDetectionFacade(this, pipeSignalDetectionInfo, pipeSignalDetectionProxies);
            // NoiseTrek must be created before Modes, which receives m_NoiseTrek in its
            // constructor. Swapping these lines would pass null.
            m_NoiseTrek = new NoiseTrekFacade(this, noiseTrekInfo, noiseTrekProxies);
            m_Modes = new ModesFacade(this, modesInfo, modesProxies, measureSettings.IsFastFoodModeEnabled, m_NoiseTrek);
            m_HpiBatchDetection = new HpiBatchDetectionFacade(this, hpiBatchDetectionInfo, hpiBatchDetectionProxies, fluidType);

            AddItem(m_PipeSignalDetection);
            AddItem(m_NoiseTrek);
            AddItem(m_Modes);
            AddItem(m_HpiBatchDetection);
        }

        public ILogicPipeSignalDetection PipeSignalDetection { get { return m_PipeSignalDetection; } }
        public ILogicModes Modes { get { return m_Modes; } }
        public ILogicNoiseTrek NoiseTrek { get { return m_NoiseTrek; } }
        public ILogicHpiBatchDetection HpiBatchDetection { get { return m_HpiBatchDetection; } }

        public override void DestroyItems()
        {
            Helpers.ClearProxyCollection(m_Proxies);
            base.DestroyItems();
        }

        internal void AddProxy(MeasurementPerformanceProxy proxy)
        {
            m_Proxies.Add(proxy);

            m_PipeSignalDetection.AddProxy(proxy.PipeSignalDetection);
            m_NoiseTrek.AddProxy(proxy.NoiseTrek);
            m_Modes.AddProxy(proxy.Modes);
            m_HpiBatchDetection.AddProxy(proxy.HpiBatchDetection);
        }

        /// <summary>
        /// Children are detached in the reverse of AddProxy's order, ending with the own
        /// collection. This means Modes is detached before the NoiseTrek it was built with.
        /// </summary>
        internal void RemoveProxy(MeasurementPerformanceProxy proxy)
        {
            m_HpiBatchDetection.RemoveProxy(proxy.HpiBatchDetection);
            m_Modes.RemoveProxy(proxy.Modes);
            m_NoiseTrek.RemoveProxy(proxy.NoiseTrek);
            m_PipeSignalDetection.RemoveProxy(proxy.PipeSignalDetection);

            m_Proxies.Remove(proxy);
        }
    }
}
