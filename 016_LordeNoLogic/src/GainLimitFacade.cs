/*
 * Exposes gain limit settings, a Usage and a Value, as single values backed by every
 * GainLimitProxy in one shared collection. Value is made relevant only for automatic
 * in-measurement usage.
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
    public class GainLimitFacade : TransmitterItemContainerBase, ILogicGainLimit
    {
        private readonly ObservableCollection<GainLimitProxy> m_Proxies;
        private readonly TransmitterValueCollectionFacade<GainLimitProxy, EUsage> m_Usage;
        private readonly TransmitterValueCollectionFacade<GainLimitProxy> m_Value;

        public GainLimitFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<GainLimitProxy> proxies) 
            : base(container, nameLocalizationInfo, true)
        {
            // Both value facades get this same collection, so AddProxy and RemoveProxy reach them
            // through it rather than one by one.
            m_Proxies = new ObservableCollection<GainLimitProxy>(proxies);

            m_Usage = new TransmitterValueCollectionFacade<GainLimitProxy, EUsage>(this, m_Proxies, p => p.Usage);
            // Only Value has a UnitDecorator, which passes each unit through AddDecimalPlaces with
            // -2.
            m_Value = new TransmitterValueCollectionFacade<GainLimitProxy>(this, m_Proxies, p => p.Value) { UnitDecorator = u => UnitDecorator.AddDecimalPlaces(u, -2) };

            AddItem(m_Usage);
            AddItem(m_Value);
        }

        public ITransmitterValue<EUsage> Usage { get { return m_Usage; } }
        public ITransmitterValue Value { get { return m_Value; } }

        /// <summary>
        /// This facade's own rule is registered before base.AddRules runs.
        /// </summary>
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

        internal void AddProxy(GainLimitProxy proxy)
        {
            m_Proxies.Add(proxy);
        }

        internal void RemoveProxy(GainLimitProxy proxy)
        {
            m_Proxies.Remove(proxy);
        }

        private void AddAllRules()
        {
            // Value is relevant only while Usage is relevant and equals InMeasurementAutomatic.
            // With Usage off or on any other setting, Value is hidden.
            Rule.IfRelevantAndEquals(Usage, EUsage.InMeasurementAutomatic).SetRelevant(Value);
        }
    }
}
