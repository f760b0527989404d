/*
 * Pairs a channel string with a name and maps them to a MeasuringPoint XML element with Channel
 * and Name children. LoadListFrom reads every matching element under a parent, and LoadFrom and
 * LoadFromSilent read one required element, all through LoadFromInternal. SaveTo writes the same
 * two names back. Setters notify the callback only on real changes. The Silent methods assign
 * fields directly, while Initialize and LoadFrom raise one Changed() afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
	public class MeasuringPoint : ConfigurationBase
		, IMeasuringPoint
	{
		private static readonly Source s_Log = new Source( "Configuration.Manager.MeasuringPoint" );


		private const string NODE_ROOT = "MeasuringPoint";
		private const string NODE_CHANNEL = "Channel";
		private const string NODE_NAME = "Name";

		private string m_Channel;
		private string m_Name;
		

		/// <summary>
		/// Builds one object per MeasuringPoint element under parentNode, each sharing
		/// changedCallback, without raising changes.
		/// </summary>
		public static List<IMeasuringPoint> LoadListFrom(
				XmlNode parentNode, Action<ChangedArgs> changedCallback )
		{
			List<IMeasuringPoint> info = new List<IMeasuringPoint>();

			XmlNodeList nodes = XmlUtilities.GetSubnodes( parentNode, NODE_ROOT );
			foreach( XmlNode node in nodes )
			{
				MeasuringPoint item = new MeasuringPoint( changedCallback );
				item.LoadFromInternal( node );
				info.Add( item );
			}
			return info;
		}

		public MeasuringPoint( Action<ChangedArgs> changedCallback )
			: base( changedCallback )
		{
			m_Channel = string.Empty;
			m_Name = string.Empty;
		}

		public MeasuringPoint( 
				IMeasuringPoint master,
				Action<ChangedArgs> changedCallback )
			: this( changedCallback )
		{
			InitializeSilent( master );
		}


		public void LoadFrom( XmlNode parentNode )
		{
			LoadFromSilent( parentNode );
			Changed();
		}

		public void LoadFromSilent( XmlNode parentNode )
		{
			XmlNode rootNode = XmlUtilities.GetRequiredSubnode( parentNode, NODE_ROOT );
			LoadFromInternal( rootNode );
		}

		public void SaveTo( XmlNode parentNode )
		{
			XmlElement rootNode = XmlUtilities.AppendNode( parentNode, NODE_ROOT );
			XmlUtilities.AppendNode( rootNode, NODE_CHANNEL, Channel );
			XmlUtilities.AppendNode( rootNode, NODE_NAME, Name );
		}


		public string Channel
		{
			get { return m_Channel; }
			set
			{
				// String == compares contents, so an equal value returns here and no change is
				// reported.
				if( m_Channel == value )
				{
					return;
				}
				var originalValue = m_Channel;
				m_Channel = value;
				Changed( NODE_CHANNEL, originalValue, value );
			}
		}

		public string Name
		{
			get { return m_Name; }
			set
			{
				if( m_Name == value )
				{
					return;
				}
				var originalValue = m_Name;
				m_Name = value;
				Changed( NODE_NAME, originalValue, value );
			}
		}

		public void Initialize( IMeasuringPoint master )
		{
			InitializeSilent( master );
			Changed();
		}

		/// <summary>
		/// Direct field assignment means copying from master is not reported as two separate
		/// changes.
		/// </summary>
		public void InitializeSilent( IMeasuringPoint master )
		{
			m_Channel = master.Channel;
			m_Name = master.Name;
		}


		/// <summary>
		/// The out parameters fill Channel and Name's backing fields, bypassing the setters and
		/// their notifications.
		/// </summary>
		private void LoadFromInternal( XmlNode rootNode )
		{
			XmlUtilities.ReadSubnode( rootNode, NODE_CHANNEL, out m_Channel );
			XmlUtilities.ReadSubnode( rootNode, NODE_NAME, out m_Name );
		}

	}


}
