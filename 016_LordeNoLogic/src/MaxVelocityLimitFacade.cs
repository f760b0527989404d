/*
 * Exposes maximum velocity limit settings, a Usage plus positive and negative limit values, as
 * single values spanning every MaxVelocityLimitProxy. Unlike the gain limit and LWT dispersion
 * facades, relevance here is keyed to EUsage.On rather than InMeasurementAutomatic.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Common;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class MaxVelocityLimitFacade : TransmitterItemContainerBase, ILogicMaxVelocityLimit, IUsagePosiveNegativeValues
    {
        /// <summary>
        /// All three value facades share this collection, so changing it through AddProxy or
        /// RemoveProxy updates each of them.
        /// </summary>
        private readonly ObservableCollection<MaxVelocityLimitProxy> m_Proxies;
        private readonly TransmitterValueCollectionFacade<MaxVelocityLimitProxy, EUsage> m_Usage;
        private readonly TransmitterValueCollectionFacade<MaxVelocityLimitProxy> m_PositiveValues;
        private readonly TransmitterValueCollectionFacade<MaxVelocityLimitProxy> m_NegativeValues;

        public MaxVelocityLimitFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<MaxVelocityLimitProxy> proxies) 
            : base(container, nameLocalizationInfo, true)
        {
            m_Proxies = new ObservableCollection<MaxVelocityLimitProxy>(proxies);

            // Usage reads each proxy's Usage typed as EUsage, while the two limit facades use the
            // untyped form.
            m_Usage = new TransmitterValueCollectionFacade<MaxVelocityLimitProxy, EUsage>(this, m_Proxies, p => p.Usage);
            m_PositiveValues = new TransmitterValueCollectionFacade<MaxVelocityLimitProxy>(this, m_Proxies, p => p.PositiveValues);
            m_NegativeValues = new TransmitterValueCollectionFacade<MaxVelocityLimitProxy>(this, m_Proxies, p => p.NegativeValues);

            AddItem(m_Usage);
            AddItem(m_PositiveValues);
            AddItem(m_NegativeValues);
        }

        public ITransmitterValue<EUsage> Usage { get { return m_Usage; } }
        public ITransmitterValue PositiveValues { get { return m_PositiveValues; } }
        public ITransmitterValue NegativeValues { get { return m_NegativeValues; } }

        /// <summary>
        /// The On rule is added first, then the base rules.
        /// </summary>
        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        /// <summary>
        /// The proxy collection is cleared before base.DestroyItems runs.
        /// </summary>
        public override void DestroyItems()
        {
            Helpers.ClearProxyCollection(m_Proxies);
            base.DestroyItems();
        }

        internal void AddProxy(MaxVelocityLimitProxy proxy)
        {
            m_Proxies.Add(proxy);
        }

        internal void RemoveProxy(MaxVelocityLimitProxy proxy)
        {
            m_Proxies.Remove(proxy);
        }

        private void AddAllRules()
        {
            // Both limits are relevant only while Usage is relevant and equals On; for any other
            // usage both are hidden together, never one without the other.
            Rule.IfRelevantAndEquals(Usage, EUsage.On).SetRelevant(PositiveValues, NegativeValues);
        }
    }
}
