/*
 * Holds a logger column, a channel string and a row count, and maps them to child elements of a
 * DiagramPageDiagram XML element. LoadListFrom reads every such element under a parent, and
 * LoadFrom and LoadFromSilent read one required element. SaveTo writes the three values under the
 * names that LoadFromInternal reads. Setters report each real change with the element name and
 * both values; the Silent methods assign fields directly, and Initialize and LoadFrom add one
 * Changed() afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
	public class DiagramPageDiagram : ConfigurationBase
		, IDiagramPageDiagram
	{
		private static readonly Source s_Log = new Source( "Configuration.Manager.DiagramPageDiagram" );


		private const string NODE_ROOT = "DiagramPageDiagram";
		private const string NODE_LOGGERCOL = "LoggerCol";
		private const string NODE_CHANNELS = "Channels";
		private const string NODE_ROWS = "Rows";

		private UInt32 m_LoggerCol;
		private string m_Channels;
		private UInt32 m_Rows;
		

		/// <summary>
		/// Each object shares changedCallback and is read straight from its own element, with no
		/// change raised while the list is built.
		/// </summary>
		public static List<IDiagramPageDiagram> LoadListFrom(
				XmlNode parentNode, Action<ChangedArgs> changedCallback )
		{
			List<IDiagramPageDiagram> info = new List<IDiagramPageDiagram>();

			XmlNodeList nodes = XmlUtilities.GetSubnodes( parentNode, NODE_ROOT );
			foreach( XmlNode node in nodes )
			{
				DiagramPageDiagram item = new DiagramPageDiagram( changedCallback );
				item.LoadFromInternal( node );
				info.Add( item );
			}
			return info;
		}

		public DiagramPageDiagram( Action<ChangedArgs> changedCallback )
			: base( changedCallback )
		{
			m_LoggerCol = 0;
			// Channels starts as an empty string, not null; the setter's == check treats null and
			// empty as different, so assigning null to a new object counts as a change.
			m_Channels = string.Empty;
			m_Rows = 0;
		}

		public DiagramPageDiagram( 
				IDiagramPageDiagram master,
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
			XmlUtilities.AppendNode( rootNode, NODE_LOGGERCOL, LoggerCol );
			XmlUtilities.AppendNode( rootNode, NODE_CHANNELS, Channels );
			XmlUtilities.AppendNode( rootNode, NODE_ROWS, Rows );
		}


		public UInt32 LoggerCol
		{
			get { return m_LoggerCol; }
			set
			{
				if( m_LoggerCol == value )
				{
					return;
				}
				var originalValue = m_LoggerCol;
				m_LoggerCol = value;
				Changed( NODE_LOGGERCOL, originalValue, value );
			}
		}

		public string Channels
		{
			get { return m_Channels; }
			set
			{
				// String == compares contents, so assigning an equal string built elsewhere
				// returns here without a change.
				if( m_Channels == value )
				{
					return;
				}
				var originalValue = m_Channels;
				m_Channels = value;
				Changed( NODE_CHANNELS, originalValue, value );
			}
		}

		public UInt32 Rows
		{
			get { return m_Rows; }
			set
			{
				if( m_Rows == value )
				{
					return;
				}
				var originalValue = m_Rows;
				m_Rows = value;
				Changed( NODE_ROWS, originalValue, value );
			}
		}

		public void Initialize( IDiagramPageDiagram master )
		{
			InitializeSilent( master );
			Changed();
		}

		/// <summary>
		/// Strings are immutable, so sharing master's Channels reference keeps this copy unaffected
		/// by later assignments on master.
		/// </summary>
		public void InitializeSilent( IDiagramPageDiagram master )
		{
			m_LoggerCol = master.LoggerCol;
			m_Channels = master.Channels;
			m_Rows = master.Rows;
		}


		private void LoadFromInternal( XmlNode rootNode )
		{
			XmlUtilities.ReadSubnode( rootNode, NODE_LOGGERCOL, out m_LoggerCol );
			XmlUtilities.ReadSubnode( rootNode, NODE_CHANNELS, out m_Channels );
			XmlUtilities.ReadSubnode( rootNode, NODE_ROWS, out m_Rows );
		}

	}


}
