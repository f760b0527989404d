/*
 * Holds five display settings for a diagnostic report diagram (a flag choosing the primary
 * measurement result over a column id, a column id, a row count, and table and diagram show flags)
 * and maps them to a DiagnosticReportDiagram XML element. LoadListFrom reads every such element
 * under a parent, while LoadFrom and LoadFromSilent read one required element; both paths go
 * through LoadFromInternal. SaveTo writes the same child names that LoadFromInternal reads.
 * Setters report each real change to the callback, while the Silent methods write fields directly
 * and their non-silent forms add one Changed() afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
	public class DiagnosticReportDiagram : ConfigurationBase
		, IDiagnosticReportDiagram
	{
		private static readonly Source s_Log = new Source( "Configuration.Manager.DiagnosticReportDiagram" );


		/// <summary>
		/// SaveTo, LoadFromInternal and the setters' Changed calls all use these names, so renaming
		/// one changes both the XML format and the name reported to the callback.
		/// </summary>
		private const string NODE_ROOT = "DiagnosticReportDiagram";
		private const string NODE_SHOWPRIMARYMEASUREMENTRESULTNOTCOLID = "ShowPrimaryMeasurementResultNotColId";
		private const string NODE_COLID = "ColId";
		private const string NODE_ROWS = "Rows";
		private const string NODE_SHOWTABLE = "ShowTable";
		private const string NODE_SHOWDIAGRAM = "ShowDiagram";

		private bool m_ShowPrimaryMeasurementResultNotColId;
		private UInt32 m_ColId;
		private UInt32 m_Rows;
		private bool m_ShowTable;
		private bool m_ShowDiagram;
		

		/// <summary>
		/// Creates one object per matching element directly under parentNode, each given
		/// changedCallback. LoadFromInternal receives the element itself, not its parent, and no
		/// change is raised while the list is built.
		/// </summary>
		public static List<IDiagnosticReportDiagram> LoadListFrom(
				XmlNode parentNode, Action<ChangedArgs> changedCallback )
		{
			List<IDiagnosticReportDiagram> info = new List<IDiagnosticReportDiagram>();

			XmlNodeList nodes = XmlUtilities.GetSubnodes( parentNode, NODE_ROOT );
			foreach( XmlNode node in nodes )
			{
				DiagnosticReportDiagram item = new DiagnosticReportDiagram( changedCallback );
				item.LoadFromInternal( node );
				info.Add( item );
			}
			return info;
		}

		/// <summary>
		/// With these defaults, a fresh object saves false and zero values until a setter or loader
		/// changes them.
		/// </summary>
		public DiagnosticReportDiagram( Action<ChangedArgs> changedCallback )
			: base( changedCallback )
		{
			m_ShowPrimaryMeasurementResultNotColId = false;
			m_ColId = 0;
			m_Rows = 0;
			m_ShowTable = false;
			m_ShowDiagram = false;
		}

		/// <summary>
		/// The chained constructor sets the defaults first, then master's values overwrite them
		/// without raising a change, so making a copy is not reported as an edit.
		/// </summary>
		public DiagnosticReportDiagram( 
				IDiagnosticReportDiagram master,
				Action<ChangedArgs> changedCallback )
			: this( changedCallback )
		{
			InitializeSilent( master );
		}


		/// <summary>
		/// Loads silently, then raises one change for the whole reload instead of one per field.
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
			XmlUtilities.AppendNode( rootNode, NODE_SHOWPRIMARYMEASUREMENTRESULTNOTCOLID, ShowPrimaryMeasurementResultNotColId );
			XmlUtilities.AppendNode( rootNode, NODE_COLID, ColId );
			XmlUtilities.AppendNode( rootNode, NODE_ROWS, Rows );
			XmlUtilities.AppendNode( rootNode, NODE_SHOWTABLE, ShowTable );
			XmlUtilities.AppendNode( rootNode, NODE_SHOWDIAGRAM, ShowDiagram );
		}


		public bool ShowPrimaryMeasurementResultNotColId
		{
			get { return m_ShowPrimaryMeasurementResultNotColId; }
			set
			{
				// Equal values return here, so the callback sees only real edits; every setter
				// below uses the same guard.
				if( m_ShowPrimaryMeasurementResultNotColId == value )
				{
					return;
				}
				var originalValue = m_ShowPrimaryMeasurementResultNotColId;
				m_ShowPrimaryMeasurementResultNotColId = value;
				Changed( NODE_SHOWPRIMARYMEASUREMENTRESULTNOTCOLID, originalValue, value );
			}
		}

		public UInt32 ColId
		{
			get { return m_ColId; }
			set
			{
				if( m_ColId == value )
				{
					return;
				}
				var originalValue = m_ColId;
				m_ColId = value;
				Changed( NODE_COLID, originalValue, value );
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

		public bool ShowTable
		{
			get { return m_ShowTable; }
			set
			{
				if( m_ShowTable == value )
				{
					return;
				}
				var originalValue = m_ShowTable;
				m_ShowTable = value;
				Changed( NODE_SHOWTABLE, originalValue, value );
			}
		}

		public bool ShowDiagram
		{
			get { return m_ShowDiagram; }
			set
			{
				if( m_ShowDiagram == value )
				{
					return;
				}
				var originalValue = m_ShowDiagram;
				m_ShowDiagram = value;
				Changed( NODE_SHOWDIAGRAM, originalValue, value );
			}
		}

		public void Initialize( IDiagnosticReportDiagram master )
		{
			InitializeSilent( master );
			Changed();
		}

		/// <summary>
		/// Assigns backing fields rather than properties, so no per-field change is reported;
		/// callers that want a notification use Initialize.
		/// </summary>
		public void InitializeSilent( IDiagnosticReportDiagram master )
		{
			m_ShowPrimaryMeasurementResultNotColId = master.ShowPrimaryMeasurementResultNotColId;
			m_ColId = master.ColId;
			m_Rows = master.Rows;
			m_ShowTable = master.ShowTable;
			m_ShowDiagram = master.ShowDiagram;
		}


		/// <summary>
		/// The out parameters write straight into the backing fields and bypass the setters, so
		/// loading alone never calls the callback.
		/// </summary>
		private void LoadFromInternal( XmlNode rootNode )
		{
			XmlUtilities.ReadSubnode( rootNode, NODE_SHOWPRIMARYMEASUREMENTRESULTNOTCOLID, out m_ShowPrimaryMeasurementResultNotColId );
			XmlUtilities.ReadSubnode( rootNode, NODE_COLID, out m_ColId );
			XmlUtilities.ReadSubnode( rootNode, NODE_ROWS, out m_Rows );
			XmlUtilities.ReadSubnode( rootNode, NODE_SHOWTABLE, out m_ShowTable );
			XmlUtilities.ReadSubnode( rootNode, NODE_SHOWDIAGRAM, out m_ShowDiagram );
		}

	}


}
