/*
 * Holds report header text (station, company, meter name, location tag and technician) plus a
 * double ComputedSOS, and maps them to a HeaderDetails XML element. LeastRecentlyUsedHeaderDetails
 * uses this class as its item type: it fills its list with LoadListFrom, saves each item with
 * SaveTo, and copies items with the master constructor. Setters report each real change with the
 * element name and old and new values. InitializeSilent and the Silent loaders assign fields
 * directly, and their non-silent forms follow with one Changed().
 */
using System;
using System.Collections.Generic;
using System.Xml;
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
	public class HeaderDetails : ConfigurationBase
		, IHeaderDetails
	{
		private static readonly Source s_Log = new Source( "Configuration.Manager.HeaderDetails" );


		private const string NODE_ROOT = "HeaderDetails";
		private const string NODE_STATIONNAME = "StationName";
		private const string NODE_COMPANY = "Company";
		private const string NODE_METERNAME = "MeterName";
		private const string NODE_LOCATIONTAG = "LocationTag";
		private const string NODE_COMPUTEDSOS = "ComputedSOS";
		private const string NODE_TECHNICIAN = "Technician";

		private string m_StationName;
		private string m_Company;
		private string m_MeterName;
		private string m_LocationTag;
		private double m_ComputedSOS;
		private string m_Technician;
		

		/// <summary>
		/// LeastRecentlyUsedHeaderDetails fills its list through this method. Every HeaderDetails
		/// element directly under the node becomes one object sharing the callback, read without
		/// raising changes.
		/// </summary>
		public static List<IHeaderDetails> LoadListFrom(
				XmlNode parentNode, Action<ChangedArgs> changedCallback )
		{
			List<IHeaderDetails> info = new List<IHeaderDetails>();

			XmlNodeList nodes = XmlUtilities.GetSubnodes( parentNode, NODE_ROOT );
			foreach( XmlNode node in nodes )
			{
				HeaderDetails item = new HeaderDetails( changedCallback );
				item.LoadFromInternal( node );
				info.Add( item );
			}
			return info;
		}

		public HeaderDetails( Action<ChangedArgs> changedCallback )
			: base( changedCallback )
		{
			m_StationName = string.Empty;
			m_Company = string.Empty;
			m_MeterName = string.Empty;
			m_LocationTag = string.Empty;
			// NaN marks ComputedSOS as unset, keeping it distinct from any number a loader or
			// setter supplies.
			m_ComputedSOS = double.NaN;
			m_Technician = string.Empty;
		}

		/// <summary>
		/// LeastRecentlyUsedHeaderDetails uses this constructor for its clones and for
		/// AddNewHeaderInfo(master). Defaults come first, then master's six values overwrite them,
		/// with no change raised.
		/// </summary>
		public HeaderDetails( 
				IHeaderDetails master,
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

		/// <summary>
		/// LeastRecentlyUsedHeaderDetails calls this once per item on the same parent, producing
		/// the sibling HeaderDetails elements its loader reads back.
		/// </summary>
		public void SaveTo( XmlNode parentNode )
		{
			XmlElement rootNode = XmlUtilities.AppendNode( parentNode, NODE_ROOT );
			XmlUtilities.AppendNode( rootNode, NODE_STATIONNAME, StationName );
			XmlUtilities.AppendNode( rootNode, NODE_COMPANY, Company );
			XmlUtilities.AppendNode( rootNode, NODE_METERNAME, MeterName );
			XmlUtilities.AppendNode( rootNode, NODE_LOCATIONTAG, LocationTag );
			XmlUtilities.AppendNode( rootNode, NODE_COMPUTEDSOS, ComputedSOS );
			XmlUtilities.AppendNode( rootNode, NODE_TECHNICIAN, Technician );
		}


		public string StationName
		{
			get { return m_StationName; }
			set
			{
				if( m_StationName == value )
				{
					return;
				}
				var originalValue = m_StationName;
				m_StationName = value;
				Changed( NODE_STATIONNAME, originalValue, value );
			}
		}

		public string Company
		{
			get { return m_Company; }
			set
			{
				if( m_Company == value )
				{
					return;
				}
				var originalValue = m_Company;
				m_Company = value;
				Changed( NODE_COMPANY, originalValue, value );
			}
		}

		public string MeterName
		{
			get { return m_MeterName; }
			set
			{
				if( m_MeterName == value )
				{
					return;
				}
				var originalValue = m_MeterName;
				m_MeterName = value;
				Changed( NODE_METERNAME, originalValue, value );
			}
		}

		public string LocationTag
		{
			get { return m_LocationTag; }
			set
			{
				if( m_LocationTag == value )
				{
					return;
				}
				var originalValue = m_LocationTag;
				m_LocationTag = value;
				Changed( NODE_LOCATIONTAG, originalValue, value );
			}
		}

		public double ComputedSOS
		{
			get { return m_ComputedSOS; }
			set
			{
				// NaN never equals itself under ==, so assigning NaN while ComputedSOS is already
				// NaN still reaches Changed. Other equal values return early.
				if( m_ComputedSOS == value )
				{
					return;
				}
				var originalValue = m_ComputedSOS;
				m_ComputedSOS = value;
				Changed( NODE_COMPUTEDSOS, originalValue, value );
			}
		}

		public string Technician
		{
			get { return m_Technician; }
			set
			{
				if( m_Technician == value )
				{
					return;
				}
				var originalValue = m_Technician;
				m_Technician = value;
				Changed( NODE_TECHNICIAN, originalValue, value );
			}
		}

		public void Initialize( IHeaderDetails master )
		{
			InitializeSilent( master );
			Changed();
		}

		/// <summary>
		/// Fields are copied directly, so cloning a header is never reported as a change;
		/// Initialize adds a single Changed() when one is wanted.
		/// </summary>
		public void InitializeSilent( IHeaderDetails master )
		{
			m_StationName = master.StationName;
			m_Company = master.Company;
			m_MeterName = master.MeterName;
			m_LocationTag = master.LocationTag;
			m_ComputedSOS = master.ComputedSOS;
			m_Technician = master.Technician;
		}


		/// <summary>
		/// The out parameters fill the backing fields without going through the setters, so a load
		/// alone never calls the callback.
		/// </summary>
		private void LoadFromInternal( XmlNode rootNode )
		{
			XmlUtilities.ReadSubnode( rootNode, NODE_STATIONNAME, out m_StationName );
			XmlUtilities.ReadSubnode( rootNode, NODE_COMPANY, out m_Company );
			XmlUtilities.ReadSubnode( rootNode, NODE_METERNAME, out m_MeterName );
			XmlUtilities.ReadSubnode( rootNode, NODE_LOCATIONTAG, out m_LocationTag );
			XmlUtilities.ReadSubnode( rootNode, NODE_COMPUTEDSOS, out m_ComputedSOS );
			XmlUtilities.ReadSubnode( rootNode, NODE_TECHNICIAN, out m_Technician );
		}

	}


}
