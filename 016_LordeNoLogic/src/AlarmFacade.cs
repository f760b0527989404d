/*
 * Presents one alarm as a single editable item whose settings are backed by a collection of alarm
 * proxies. Initialize builds one value facade per alarm setting from the shared proxy collection,
 * using a selector to pick that setting from each proxy. It then registers each facade as a child
 * item, so the base container handles it along with other items. AddProxy and RemoveProxy change
 * the collection that every facade was built with. DestroyItems empties it through Helpers before
 * the base tears down the items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Definitions;
using LordeNo.Localization;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Logic
{
    public partial class AlarmFacade : TransmitterItemContainerBase, ILogicAlarm, IEditState
    {
        /// <summary>
        /// Set once in the constructor, before Initialize runs, because each facade built there is
        /// handed this same instance.
        /// </summary>
        private readonly ObservableCollection<AlarmProxy> m_Proxies;
        private readonly string m_AlarmId;
        private TransmitterValueCollectionFacade<AlarmProxy, bool> m_IsEnabled;
        private TransmitterValueCollectionFacade<AlarmProxy, EAlarmSourceValueType> m_SourceCategory;
        private TransmitterValueCollectionFacade<AlarmProxy, EChannelAlarmSourceRid> m_SourceItemRid;
        private TransmitterValueCollectionFacade<AlarmProxy, EAlarmFunction> m_Function;
        private TransmitterValueCollectionFacade<AlarmProxy, EAlarmMode> m_Mode;
        private TransmitterValueCollectionFacade<AlarmProxy> m_Trigger;
        private TransmitterValueCollectionFacade<AlarmProxy> m_Hysterese;
        private TransmitterValueCollectionFacade<AlarmProxy> m_WindowCenter;
        private TransmitterValueCollectionFacade<AlarmProxy> m_WindowWidth;
        private TransmitterValueCollectionFacade<AlarmProxy> m_HoldInterval;
        private TransmitterValueCollectionFacade<AlarmProxy> m_GlitchInterval;
        private TransmitterValueCollectionFacade<AlarmProxy> m_FailDelay;

        /// <summary>
        /// The constructor copies the proxies into a new ObservableCollection, so later changes to
        /// the caller's sequence have no effect here. Initialize must run after m_Proxies is
        /// assigned, since it passes that field to every facade.
        /// </summary>
        internal AlarmFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<AlarmProxy> proxies, string alarmId)
            : base(container, nameLocalizationInfo, true)
        {
            m_Proxies = new ObservableCollection<AlarmProxy>(proxies);
            m_AlarmId = alarmId;
            Initialize();
        }

        public string Id { get { return m_AlarmId; } }

        public ITransmitterValue<bool> IsEnabled { get { return m_IsEnabled; } }

        public ITransmitterValue<EAlarmSourceValueType> SourceCategory { get { return m_SourceCategory; } }

        public ITransmitterValue<EChannelAlarmSourceRid> SourceItemId { get { return m_SourceItemRid; } }

        public ITransmitterValue<EAlarmFunction> Function { get { return m_Function; } }

        public ITransmitterValue<EAlarmMode> Mode { get { return m_Mode; } }

        public ITransmitterValue Trigger { get { return m_Trigger; } }

        public ITransmitterValue Hysterese { get { return m_Hysterese; } }

        public ITransmitterValue WindowCenter { get { return m_WindowCenter; } }

        public ITransmitterValue WindowWidth { get { return m_WindowWidth; } }

        public ITransmitterValue HoldInterval { get { return m_HoldInterval; } }

        public ITransmitterValue GlitchInterval { get { return m_GlitchInterval; } }

        public ITransmitterValue FailDelay { get { return m_FailDelay; } }

        public override void AddRules()
        {
            // The rules from AddAllRules are added before the base class adds its own.
            AddAllRules();
            base.AddRules();
        }

        public override void DestroyItems()
        {
            // The proxies are cleared before base.DestroyItems runs on the registered value
            // facades.
            Helpers.ClearProxyCollection(m_Proxies);

            base.DestroyItems();
        }

        /// <summary>
        /// Changes the proxy collection that every value facade of this alarm was given.
        /// AlarmsCollectionFacade calls this for each of its alarms when a new collection proxy
        /// arrives.
        /// </summary>
        internal void AddProxy(AlarmProxy proxy)
        {
            m_Proxies.Add(proxy);
        }

        internal void RemoveProxy(AlarmProxy proxy)
        {
            m_Proxies.Remove(proxy);
        }

        private void Initialize()
        {
            // Each facade gets this container, the shared proxy list and a lambda that reads one
            // setting from a proxy. The last seven use the untyped form, with no value type
            // argument.
            m_IsEnabled = new TransmitterValueCollectionFacade<AlarmProxy, bool>(this, m_Proxies, (p) => { return p.IsEnabled; });
            m_SourceCategory = new TransmitterValueCollectionFacade<AlarmProxy, EAlarmSourceValueType>(this, m_Proxies, (p) => { return p.SourceCategory; });
            m_SourceItemRid = new TransmitterValueCollectionFacade<AlarmProxy, EChannelAlarmSourceRid>(this, m_Proxies, (p) => { return p.SourceItemId; });
            m_Function = new TransmitterValueCollectionFacade<AlarmProxy, EAlarmFunction>(this, m_Proxies, (p) => { return p.Function; });
            m_Mode = new TransmitterValueCollectionFacade<AlarmProxy, EAlarmMode>(this, m_Proxies, (p) => { return p.Mode; });
            m_Trigger = new TransmitterValueCollectionFacade<AlarmProxy>(this, m_Proxies, (p) => { return p.Trigger; });
            m_Hysterese = new TransmitterValueCollectionFacade<AlarmProxy>(this, m_Proxies, (p) => { return p.Hysterese; });
            m_WindowCenter = new TransmitterValueCollectionFacade<AlarmProxy>(this, m_Proxies, (p) => { return p.WindowCenter; });
            m_WindowWidth = new TransmitterValueCollectionFacade<AlarmProxy>(this, m_Proxies, (p) => { return p.WindowWidth; });
            m_HoldInterval = new TransmitterValueCollectionFacade<AlarmProxy>(this, m_Proxies, (p) => { return p.HoldInterval; });
            m_GlitchInterval = new TransmitterValueCollectionFacade<AlarmProxy>(this, m_Proxies, (p) => { return p.GlitchInterval; });
            m_FailDelay = new TransmitterValueCollectionFacade<AlarmProxy>(this, m_Proxies, (p) => { return p.FailDelay; });

            // Registering the facades as child items lets the base container include them in its
            // handling of items.
            AddItem(m_IsEnabled);
            AddItem(m_SourceCategory);
            AddItem(m_SourceItemRid);
            AddItem(m_Function);
            AddItem(m_Mode);
            AddItem(m_Trigger);
            AddItem(m_Hysterese);
            AddItem(m_WindowCenter);
            AddItem(m_WindowWidth);
            AddItem(m_HoldInterval);
            AddItem(m_GlitchInterval);
            AddItem(m_FailDelay);
        }

        /// <summary>
        /// Turns the enum value into its member name and asks ColConversions for the matching GPP
        /// id. It returns true only when that id is GPP.Bits.
        /// </summary>
        private static bool IsBitSource(ITransmitterValue<EChannelAlarmSourceRid> item)
        {
            GPP gppId = ColConversions.GetGPPIdFromRID(Enum.GetName(typeof(EChannelAlarmSourceRid), item.Value));
            return gppId == GPP.Bits;
        }                
    }
}
