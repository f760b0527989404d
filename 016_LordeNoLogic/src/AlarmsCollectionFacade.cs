/*
 * Builds one AlarmFacade for each id in Helpers.AlarmIds and keeps them as child items of a single
 * alarms container. Each alarm is given, from every collection proxy, the alarm proxy that matches
 * its id. AddProxy and RemoveProxy pass a collection proxy on to every alarm in the same way.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.Logic
{
    public class AlarmsCollectionFacade : TransmitterItemContainerBase, ILogicAlarms, IEditState
    {
        /// <summary>
        /// A HashSet, so the order in which Alarms enumerates may differ from the order of
        /// Helpers.AlarmIds.
        /// </summary>
        private readonly HashSet<AlarmFacade> m_Alarms;

        public AlarmsCollectionFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<AlarmsCollectionProxy> alarmProxies)
            : base(container, nameLocalizationInfo, true)
        {
            m_Alarms = new HashSet<AlarmFacade>();
            Initialize(alarmProxies);
        }

        public IEnumerable<ILogicAlarm> Alarms { get { return m_Alarms; } }

        /// <summary>
        /// For every alarm, looks up the matching alarm proxy in the given collection proxy by the
        /// alarm's Id and adds it to that alarm.
        /// </summary>
        internal void AddProxy(AlarmsCollectionProxy proxy)
        {
            foreach (AlarmFacade alarm in m_Alarms)
            {
                AlarmProxy alarmProxy = proxy.GetAlarmProxy(alarm.Id);
                alarm.AddProxy(alarmProxy);
            }
        }

        internal void RemoveProxy(AlarmsCollectionProxy proxy)
        {
            foreach (AlarmFacade alarm in m_Alarms)
            {
                AlarmProxy alarmProxy = proxy.GetAlarmProxy(alarm.Id);
                alarm.RemoveProxy(alarmProxy);
            }
        }

        private void Initialize(IEnumerable<AlarmsCollectionProxy> alarmProxies)
        {
            foreach (string alarmId in Helpers.AlarmIds)
            {
                LocalizationInfo alarmLocInfo = new LocalizationInfo(() => alarmId);
                // The Select is lazy, but the AlarmFacade constructor copies it into an
                // ObservableCollection, which enumerates it right away. Each loop pass captures
                // its own alarmId.
                AlarmFacade alarm = new AlarmFacade(this, alarmLocInfo, alarmProxies.Select((a) => { return a.GetAlarmProxy(alarmId); }), alarmId);
                m_Alarms.Add(alarm);
                AddItem(alarm);
            }
        }
    }
}
