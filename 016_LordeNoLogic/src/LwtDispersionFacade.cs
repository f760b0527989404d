/*
 * Exposes LWT dispersion settings as a Usage choice and a Factor, each spanning every
 * LwtDispersionProxy in one shared collection. The same facade also serves as
 * IFurtherSettingsUsageFactorValue.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Common;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class LwtDispersionFacade : TransmitterItemContainerBase, ILogicLwtDispersion, IFurtherSettingsUsageFactorValue
    {
        private readonly ObservableCollection<LwtDispersionProxy> m_Proxies;
        private readonly TransmitterValueCollectionFacade<LwtDispersionProxy, EUsage> m_Usage;
        private readonly TransmitterValueCollectionFacade<LwtDispersionProxy> m_Factor;

        public LwtDispersionFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<LwtDispersionProxy> proxies)
            : base(container, nameLocalizationInfo, true)
        {
            // Both value facades read the collection owned here, so AddProxy and RemoveProxy need
            // to touch only it.
            m_Proxies = new ObservableCollection<LwtDispersionProxy>(proxies);

            m_Usage = new TransmitterValueCollectionFacade<LwtDispersionProxy, EUsage>(this, m_Proxies, p => p.Usage);
            m_Factor = new TransmitterValueCollectionFacade<LwtDispersionProxy>(this, m_Proxies, p => p.Factor);

            AddItem(m_Usage);
            AddItem(m_Factor);
        }

        public ITransmitterValue<EUsage> Usage { get { return m_Usage; } }
        public ITransmitterValue Factor { get { return m_Factor; } }

        /// <summary>
        /// The own rule is registered before base.AddRules, in the same order as the other facades.
        /// </summary>
        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        /// <summary>
        /// Clears the proxy collection first, then lets base.DestroyItems handle the added items.
        /// </summary>
        public override void DestroyItems()
        {
            Helpers.ClearProxyCollection(m_Proxies);
            base.DestroyItems();
        }

        internal void AddProxy(LwtDispersionProxy proxy)
        {
            m_Proxies.Add(proxy);
        }

        internal void RemoveProxy(LwtDispersionProxy proxy)
        {
            m_Proxies.Remove(proxy);
        }

        private void AddAllRules()
        {
            // Factor is relevant only while Usage is relevant and set to InMeasurementAutomatic.
            // Usage itself carries no rule here.
            Rule.IfRelevantAndEquals(Usage, EUsage.InMeasurementAutomatic).SetRelevant(Factor);
        }
    }
}
