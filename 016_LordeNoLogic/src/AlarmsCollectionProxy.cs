/*
 * Builds and holds one AlarmProxy per alarm of a channel, naming each from the alarm's identifier
 * or, when that is blank, from its position. Each proxy is added as a child item of this
 * container. Proxies call back here to reach the LogicSetup for measurement point lookups. Lookup
 * by id returns the first proxy with that Id, or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.DataSource.Common.Models.Setup.Channels;
using LordeNo.Localization.Setup;

namespace LordeNo.Logic
{
	public class AlarmsCollectionProxy : TransmitterItemContainerBase
	{
		#region FIELDS

		private readonly LogicSetup m_LogicSetup;
		private readonly HashSet<AlarmProxy> m_Alarms;

		#endregion

		#region CONSTRUCTION

		public AlarmsCollectionProxy( ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, LogicSetup setup, IEnumerable<IAlarm> alarms, string channelId, TransmitterUnitSelector unitSelector )
			: base( container, nameLocalizationInfo, true )
		{
			m_LogicSetup		= setup;
			m_Alarms			= new HashSet<AlarmProxy>();

			Initialize( alarms, channelId, unitSelector );
		}

		#endregion

		#region PROPERTIES

		public IEnumerable<AlarmProxy> Alarms { get { return m_Alarms; } }
		
		#endregion

		#region INTERFACE

		internal AlarmProxy GetAlarmProxy( string id )
		{
			return m_Alarms.FirstOrDefault( a =>a.Id == id );
		}

		#endregion

		#region METHODS
		
		internal LogicSetup GetLogicSetup()
		{
			return m_LogicSetup;
		}

		private void Initialize( IEnumerable<IAlarm> alarms, string channelId, TransmitterUnitSelector unitSelector )
		{
			// Example: a second alarm with a blank name is named R2; from the fifth alarm on there
			// is no fallback, so a blank name stays as it is.
			for( int i = 0; i < alarms.Count(); i++ )
			{
				var a = alarms.ToArray()[i];
				string id = a.Identifier.Name;

				if (string.IsNullOrWhiteSpace( id ))
				{
					switch (i)
					{
						case 0:
							id = AlarmIds.R1.Name;
							break;
						case 1:
							id = AlarmIds.R2.Name;
							break;
						case 2:
							id = AlarmIds.R3.Name;
							break;
						case 3:
							id = AlarmIds.R4.Name;
							break;
					}
				}

				LocalizationInfo nameLocalizationInfo = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelContainer, channelId, id);
				// The proxy receives this collection so it can later reach the LogicSetup through
				// GetLogicSetup.
				var alarmProxy = new AlarmProxy(this, nameLocalizationInfo, a, id, channelId, unitSelector);
				m_Alarms.Add(alarmProxy);
				AddItem(alarmProxy);
			}
		}
		
		#endregion
	}
}
