/*
 * Presents the HPI batch detection parameters as single values spanning every
 * HpiBatchDetectionProxy: a source to watch plus four tuning values. Unlike the usage-driven
 * facades, its relevance rule hangs on a fluid type handed in from outside rather than on one of
 * its own items. As a result, the whole group appears or disappears with that fluid type. The
 * parent measurement performance facade feeds proxies in and out through AddProxy and RemoveProxy.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Common;

namespace LordeNo.Logic
{
    public class HpiBatchDetectionFacade : TransmitterItemContainerBase, ILogicHpiBatchDetection
    {
        private readonly ObservableCollection<HpiBatchDetectionProxy> m_Proxies;
        /// <summary>
        /// This is not an item of this container and is never passed to AddItem. It is kept only so
        /// AddAllRules can test it.
        /// </summary>
        private readonly ITransmitterValue<EFluidType> m_SelectedFluidType;

        private readonly TransmitterValueCollectionFacade<HpiBatchDetectionProxy, EHpiSourceType> m_Watch;
        private readonly TransmitterValueCollectionFacade<HpiBatchDetectionProxy> m_SlopeDamping;
        private readonly TransmitterValueCollectionFacade<HpiBatchDetectionProxy> m_SlopeThreshold;
        private readonly TransmitterValueCollectionFacade<HpiBatchDetectionProxy> m_GlitchInterval;
        private readonly TransmitterValueCollectionFacade<HpiBatchDetectionProxy> m_MinDuration;

        public HpiBatchDetectionFacade(MeasurementPerformanceFacade container, LocalizationInfo nameLocalizationInfo, 
            IEnumerable<HpiBatchDetectionProxy> proxies, ITransmitterValue<EFluidType> fluidType) 
            : base(container, nameLocalizationInfo, true)
        {
            // Copying enumerates the parent's deferred Select once here, so proxies added later
            // arrive only through AddProxy.
            m_Proxies = new ObservableCollection<HpiBatchDetectionProxy>(proxies);
            m_SelectedFluidType = fluidType;

            // All five facades share m_Proxies, so one change to the collection reaches each of
            // them.
            m_Watch = new TransmitterValueCollectionFacade<HpiBatchDetectionProxy, EHpiSourceType>(this, m_Proxies, p => p.Watch);
            m_SlopeDamping = new TransmitterValueCollectionFacade<HpiBatchDetectionProxy>(this, m_Proxies, p => p.SlopeDamping);
            m_SlopeThreshold = new TransmitterValueCollectionFacade<HpiBatchDetectionProxy>(this, m_Proxies, p => p.SlopeThreshold);
            m_GlitchInterval = new TransmitterValueCollectionFacade<HpiBatchDetectionProxy>(this, m_Proxies, p => p.GlitchInterval);
            m_MinDuration = new TransmitterValueCollectionFacade<HpiBatchDetectionProxy>(this, m_Proxies, p => p.MinDuration);

            AddItem(m_Watch);
            AddItem(m_SlopeDamping);
            AddItem(m_SlopeThreshold);
            AddItem(m_GlitchInterval);
            AddItem(m_MinDuration);
        }

        public ITransmitterValue<EHpiSourceType> Watch { get { return m_Watch; } }
        public ITransmitterValue SlopeDamping { get { return m_SlopeDamping; } }
        public ITransmitterValue SlopeThreshold { get { return m_SlopeThreshold; } }
        public ITransmitterValue GlitchInterval { get { return m_GlitchInterval; } }
        public ITransmitterValue MinDuration { get { return m_MinDuration; } }

        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        public override void DestroyItems()
        {
            Helpers.ClearProxyCollection(m_Proxies);
            base.DestroyItems();
        }

        internal void AddProxy(HpiBatchDetectionProxy proxy)
        {
            m_Proxies.Add(proxy);
        }

        internal void RemoveProxy(HpiBatchDetectionProxy proxy)
        {
            m_Proxies.Remove(proxy);
        }

        /// <summary>
        /// All five values are relevant only while the fluid type is relevant and equals Hpi. If
        /// the fluid type moves from Hpi to any other value, Watch through MinDuration stop being
        /// relevant at once, as one group.
        /// </summary>
        private void AddAllRules()
        {
            Rule.IfRelevantAndEquals(m_SelectedFluidType, EFluidType.Hpi)
                .SetRelevant(Watch, SlopeDamping, SlopeThreshold, GlitchInterval, MinDuration);
        }
    }
}
