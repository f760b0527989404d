/*
 * Describes one disturbance: a text description, a channel string, a flag for being in front of
 * the measuring point, and a distance to it. These values map to a Disturbance XML element.
 * LoadListFrom builds one object per matching element under a parent, and LoadFrom and
 * LoadFromSilent read a single required element; all of them read through LoadFromInternal. SaveTo
 * writes the same child names back. Setters report real changes individually, while the silent
 * paths write fields directly and the non-silent ones raise one Changed() at the end.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
	public class Disturbance : ConfigurationBase
		, IDisturbance
	{
		private static readonly Source s_Log = new Source( "Configuration.Manager.Disturbance" );


		private const string NODE_ROOT = "Disturbance";
		private const string NODE_DESCRIPTION = "Description";
		private const string NODE_ISINFRONTOFMEASURINGPOINT = "IsInFrontOfMeasuringPoint";
		private const string NODE_CHANNELS = "Channels";
		private const string NODE_DISTANCETOMEASURINGPOINT = "DistanceToMeasuringPoint";

		private string m_Description;
		private bool m_IsInFrontOfMeasuringPoint;
		private string m_Channels;
		private double m_DistanceToMeasuringPoint;
		

		/// <summary>
		/// Each matching element becomes an object wired to changedCallback, filled from the
		/// element itself with no change notification.
		/// </summary>
		public static List<IDisturbance> LoadListFrom(
				XmlNode parentNode, Action<ChangedArgs> changedCallback )
		{
			List<IDisturbance> info = new List<IDisturbance>();

			XmlNodeList nodes = XmlUtilities.GetSubnodes( parentNode, NODE_ROOT );
			foreach( XmlNode node in nodes )
			{
				Disturbance item = new Disturbance( changedCallback );
				item.LoadFromInternal( node );
				info.Add( item );
			}
			return info;
		}

		public Disturbance( Action<ChangedArgs> changedCallback )
			: base( changedCallback )
		{
			m_Description = string.Empty;
			m_IsInFrontOfMeasuringPoint = false;
			m_Channels = string.Empty;
			// The distance starts as NaN, so an unset distance stays distinct from a real value of
			// zero.
			m_DistanceToMeasuringPoint = double.NaN;
		}

		/// <summary>
		/// Defaults are set by the chained constructor and then replaced by master's four values,
		/// without calling the callback.
		/// </summary>
		public Disturbance( 
				IDisturbance master,
				Action<ChangedArgs> changedCallback )
			: this( changedCallback )
		{
			InitializeSilent( master );
		}


		/// <summary>
		/// One Changed() after the silent load stands for all four fields.
		/// </summary>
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
			XmlUtilities.AppendNode( rootNode, NODE_DESCRIPTION, Description );
			XmlUtilities.AppendNode( rootNode, NODE_ISINFRONTOFMEASURINGPOINT, IsInFrontOfMeasuringPoint );
			XmlUtilities.AppendNode( rootNode, NODE_CHANNELS, Channels );
			XmlUtilities.AppendNode( rootNode, NODE_DISTANCETOMEASURINGPOINT, DistanceToMeasuringPoint );
		}


		public string Description
		{
			get { return m_Description; }
			set
			{
				if( m_Description == value )
				{
					return;
				}
				var originalValue = m_Description;
				m_Description = value;
				Changed( NODE_DESCRIPTION, originalValue, value );
			}
		}

		public bool IsInFrontOfMeasuringPoint
		{
			get { return m_IsInFrontOfMeasuringPoint; }
			set
			{
				if( m_IsInFrontOfMeasuringPoint == value )
				{
					return;
				}
				var originalValue = m_IsInFrontOfMeasuringPoint;
				m_IsInFrontOfMeasuringPoint = value;
				Changed( NODE_ISINFRONTOFMEASURINGPOINT, originalValue, value );
			}
		}

		public string Channels
		{
			get { return m_Channels; }
			set
			{
				if( m_Channels == value )
				{
					return;
				}
				var originalValue = m_Channels;
				m_Channels = value;
				Changed( NODE_CHANNELS, originalValue, value );
			}
		}

		public double DistanceToMeasuringPoint
		{
			get { return m_DistanceToMeasuringPoint; }
			set
			{
				// NaN never equals itself under ==, so assigning NaN while the value is already
				// NaN passes this check and still calls Changed. Any other equal value returns
				// early.
				if( m_DistanceToMeasuringPoint == value )
				{
					return;
				}
				var originalValue = m_DistanceToMeasuringPoint;
				m_DistanceToMeasuringPoint = value;
				Changed( NODE_DISTANCETOMEASURINGPOINT, originalValue, value );
			}
		}

		public void Initialize( IDisturbance master )
		{
			InitializeSilent( master );
			Changed();
		}

		public void InitializeSilent( IDisturbance master )
		{
			m_Description = master.Description;
			m_IsInFrontOfMeasuringPoint = master.IsInFrontOfMeasuringPoint;
			m_Channels = master.Channels;
			m_DistanceToMeasuringPoint = master.DistanceToMeasuringPoint;
		}


		/// <summary>
		/// Reads by element name into the backing fields through out parameters, so the setters and
		/// their notifications are skipped.
		/// </summary>
		private void LoadFromInternal( XmlNode rootNode )
		{
			XmlUtilities.ReadSubnode( rootNode, NODE_DESCRIPTION, out m_Description );
			XmlUtilities.ReadSubnode( rootNode, NODE_ISINFRONTOFMEASURINGPOINT, out m_IsInFrontOfMeasuringPoint );
			XmlUtilities.ReadSubnode( rootNode, NODE_CHANNELS, out m_Channels );
			XmlUtilities.ReadSubnode( rootNode, NODE_DISTANCETOMEASURINGPOINT, out m_DistanceToMeasuringPoint );
		}

	}


}
