/*
 * Holds the compare-report settings: five flags that choose which kinds of differences are shown,
 * a diagnostic active channels string, and an owned list of diagnostic report diagrams. An
 * instance starts empty, is copied from another ICompareReportConfig, or is read from a
 * CompareReport XML element, and SaveTo writes that element back. Setters and list methods report
 * each change through the base class's Changed overloads. The Silent and internal loading paths
 * fill fields directly and report nothing. Child diagrams are given this object's ChangedCallback,
 * so their edits go to the same callback.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
	public class CompareReportConfig : ConfigurationBase, ICompareReportConfig
	{
		private static readonly Source s_Log = new Source("Configuration.Manager.CompareReportConfig");

		#region XML Nodes

		/// <summary>
		/// Element names used for both reading and writing; the scalar names are also passed to
		/// Changed as the name of the changed value.
		/// </summary>
		private const string NODE_ROOT = "CompareReport";
		private const string NODE_SHOWMEASUREMENTTASKDIFFERENCES = "ShowMeasurementTaskDifferences";
		private const string NODE_SHOWPROCESSINPUTDIFFERENCES = "ShowProcessInputDifferences";
		private const string NODE_SHOWPROCESSOUTPUTDIFFERENCES = "ShowProcessOutputDifferences";
		private const string NODE_SHOWLIBRARIESDIFFERENCES = "ShowLibrariesDifferences";
		private const string NODE_SHOWDEVICESETTINGSDIFFERENCES = "ShowDeviceSettingsDifferences";
		private const string NODE_DIAGNOSTICACTIVECHANNELS = "DiagnosticActiveChannels";

		#endregion // XML Nodes

		private bool m_ShowMeasurementTaskDifferences;
		private bool m_ShowProcessInputDifferences;
		private bool m_ShowProcessOutputDifferences;
		private bool m_ShowLibrariesDifferences;
		private bool m_ShowDeviceSettingsDifferences;
		private string m_DiagnosticActiveChannels;
		/// <summary>
		/// Exposed only as a read-only view; it is changed through the Add/Delete/Clear methods and
		/// replaced wholesale by InitializeSilent and LoadFromInternal.
		/// </summary>
		private List<IDiagnosticReportDiagram> m_DiagnosticDiagrams;

		/// <summary>
		/// Builds one config per CompareReport subnode of parentNode, in the order GetSubnodes
		/// yields them, and all of them share changedCallback. Each is filled by LoadFromInternal,
		/// so no Changed is raised while loading. With no matching subnodes the result is an empty
		/// list.
		/// </summary>
		public static List<ICompareReportConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
		{
			List<ICompareReportConfig> ret = new List<ICompareReportConfig>();

			XmlNodeList subnodes = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

			foreach (XmlNode subnode in subnodes)
			{
				CompareReportConfig obj = new CompareReportConfig(changedCallback);
				obj.LoadFromInternal(subnode);
				ret.Add(obj);
			}

			return ret;
		}

		/// <summary>
		/// Defaults are all flags false, an empty channel string and an empty diagram list.
		/// </summary>
		public CompareReportConfig(Action<ChangedArgs> changedCallback)
			: base(changedCallback)
		{
            m_ShowMeasurementTaskDifferences = false;
            m_ShowProcessInputDifferences = false;
            m_ShowProcessOutputDifferences = false;
            m_ShowLibrariesDifferences = false;
            m_ShowDeviceSettingsDifferences = false;
            m_DiagnosticActiveChannels = string.Empty;
            m_DiagnosticDiagrams = new List<IDiagnosticReportDiagram>();
		}

        /// <summary>
        /// Chaining to the plain constructor means the base already holds the callback before
        /// InitializeSilent copies master's diagrams with it.
        /// </summary>
        public CompareReportConfig(ICompareReportConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
		{
			InitializeSilent(master);
		}

		/// <summary>
		/// Loads silently, then raises one parameterless Changed, so listeners hear once, after
		/// every field is in place, rather than once per field.
		/// </summary>
		public void LoadFrom(XmlNode parentNode)
		{
			LoadFromSilent(parentNode);
			Changed();
		}

		/// <summary>
		/// Unlike LoadListFrom, this demands a CompareReport child through GetRequiredSubnode and
		/// reads only that one.
		/// </summary>
		public void LoadFromSilent(XmlNode parentNode)
		{
			XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
			LoadFromInternal(rootNode);
		}

		/// <summary>
		/// Appends a new CompareReport element and writes the six scalar subnodes, then lets each
		/// diagram append its own element inside it. DiagnosticReportDiagram.LoadListFrom reads
		/// those back from the same element in LoadFromInternal.
		/// </summary>
		public void SaveTo(XmlNode parentNode)
		{
			XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

			XmlUtilities.AppendNode(rootNode, NODE_SHOWMEASUREMENTTASKDIFFERENCES, ShowMeasurementTaskDifferences);
			XmlUtilities.AppendNode(rootNode, NODE_SHOWPROCESSINPUTDIFFERENCES, ShowProcessInputDifferences);
			XmlUtilities.AppendNode(rootNode, NODE_SHOWPROCESSOUTPUTDIFFERENCES, ShowProcessOutputDifferences);
			XmlUtilities.AppendNode(rootNode, NODE_SHOWLIBRARIESDIFFERENCES, ShowLibrariesDifferences);
			XmlUtilities.AppendNode(rootNode, NODE_SHOWDEVICESETTINGSDIFFERENCES, ShowDeviceSettingsDifferences);
			XmlUtilities.AppendNode(rootNode, NODE_DIAGNOSTICACTIVECHANNELS, DiagnosticActiveChannels);

			foreach (IDiagnosticReportDiagram diagnosticReportDiagram in DiagnosticDiagrams)
			{
				var diagnosticReportDiagramSaveConfig = diagnosticReportDiagram as DiagnosticReportDiagram;
				diagnosticReportDiagramSaveConfig.SaveTo(rootNode);
			}
		}

		public bool ShowMeasurementTaskDifferences
		{
			get { return m_ShowMeasurementTaskDifferences; }
			set
			{
				// An equal value returns early, so Changed fires only on a real change and carries
				// the node name with old and new values; the other setters follow the same
				// pattern.
				if (m_ShowMeasurementTaskDifferences == value)
					return;
				bool oldVal = m_ShowMeasurementTaskDifferences;
				m_ShowMeasurementTaskDifferences = value;
				Changed(NODE_SHOWMEASUREMENTTASKDIFFERENCES, oldVal, value);
			}
		}

		public bool ShowProcessInputDifferences
		{
			get { return m_ShowProcessInputDifferences; }
			set
			{
				if (m_ShowProcessInputDifferences == value)
					return;
				bool oldVal = m_ShowProcessInputDifferences;
				m_ShowProcessInputDifferences = value;
				Changed(NODE_SHOWPROCESSINPUTDIFFERENCES, oldVal, value);
			}
		}

		public bool ShowProcessOutputDifferences
		{
			get { return m_ShowProcessOutputDifferences; }
			set
			{
				if (m_ShowProcessOutputDifferences == value)
					return;
				bool oldVal = m_ShowProcessOutputDifferences;
				m_ShowProcessOutputDifferences = value;
				Changed(NODE_SHOWPROCESSOUTPUTDIFFERENCES, oldVal, value);
			}
		}

		public bool ShowLibrariesDifferences
		{
			get { return m_ShowLibrariesDifferences; }
			set
			{
				if (m_ShowLibrariesDifferences == value)
					return;
				bool oldVal = m_ShowLibrariesDifferences;
				m_ShowLibrariesDifferences = value;
				Changed(NODE_SHOWLIBRARIESDIFFERENCES, oldVal, value);
			}
		}

		public bool ShowDeviceSettingsDifferences
		{
			get { return m_ShowDeviceSettingsDifferences; }
			set
			{
				if (m_ShowDeviceSettingsDifferences == value)
					return;
				bool oldVal = m_ShowDeviceSettingsDifferences;
				m_ShowDeviceSettingsDifferences = value;
				Changed(NODE_SHOWDEVICESETTINGSDIFFERENCES, oldVal, value);
			}
		}

		public string DiagnosticActiveChannels
		{
			get { return m_DiagnosticActiveChannels; }
			set
			{
				// String == compares contents, so assigning an equal string raises nothing, while
				// null and string.Empty count as different.
				if (m_DiagnosticActiveChannels == value)
					return;
				string oldVal = m_DiagnosticActiveChannels;
				m_DiagnosticActiveChannels = value;
				Changed(NODE_DIAGNOSTICACTIVECHANNELS, oldVal, value);
			}
		}

		public IList<IDiagnosticReportDiagram> DiagnosticDiagrams
		{
			// AsReadOnly wraps the current list, so callers cannot add to it; a view taken before
			// InitializeSilent or a load keeps showing the old list, since both replace the field.
			get { return m_DiagnosticDiagrams.AsReadOnly(); }
		}

		public IDiagnosticReportDiagram AddNewDiagnosticDiagram()
		{
			IDiagnosticReportDiagram item = new DiagnosticReportDiagram(ChangedCallback);

			m_DiagnosticDiagrams.Add(item);

			// List changes report the method name with null old and new values.
			Changed("AddNewDiagnosticDiagram", null, null);
			return item;
		}

		public IDiagnosticReportDiagram AddNewDiagnosticDiagram(IDiagnosticReportDiagram master)
		{
			IDiagnosticReportDiagram item = new DiagnosticReportDiagram(master, ChangedCallback);

			m_DiagnosticDiagrams.Add(item);

			Changed("AddNewDiagnosticDiagram", null, null);
			return item;
		}

		public bool DeleteDiagnosticDiagram(IDiagnosticReportDiagram diagnosticReportDiagram)
		{
			// Changed is raised whether or not the item was in the list; the return value tells
			// the caller whether it was removed.
			bool result = m_DiagnosticDiagrams.Remove(diagnosticReportDiagram);

			Changed("DeleteDiagnosticDiagram", null, null);
			return result;
		}

		public void ClearDiagnosticDiagrams()
		{
			m_DiagnosticDiagrams.Clear();
			Changed("ClearDiagnosticDiagrams", null, null);
		}

		public void Initialize(ICompareReportConfig master)
		{
			InitializeSilent(master);
			Changed();
		}

		/// <summary>
		/// Copies master's values without raising Changed. Each diagram is rebuilt through the
		/// DiagnosticReportDiagram copy constructor with this object's callback, instead of sharing
		/// master's instances.
		/// </summary>
		public void InitializeSilent(ICompareReportConfig master)
		{
			m_ShowMeasurementTaskDifferences = master.ShowMeasurementTaskDifferences;
			m_ShowProcessInputDifferences = master.ShowProcessInputDifferences;
			m_ShowProcessOutputDifferences = master.ShowProcessOutputDifferences;
			m_ShowLibrariesDifferences = master.ShowLibrariesDifferences;
			m_ShowDeviceSettingsDifferences = master.ShowDeviceSettingsDifferences;
			m_DiagnosticActiveChannels = master.DiagnosticActiveChannels;
			m_DiagnosticDiagrams = new List<IDiagnosticReportDiagram>();
			foreach (var config in master.DiagnosticDiagrams)
			{
				var diagnosticReportDiagramConfig = new DiagnosticReportDiagram(config, ChangedCallback);
				m_DiagnosticDiagrams.Add(diagnosticReportDiagramConfig);
			}
		}

		/// <summary>
		/// Overwrites every field from subnodes of rootNode without calling Changed, and replaces
		/// the diagram list with a freshly loaded one.
		/// </summary>
		private void LoadFromInternal(XmlNode rootNode)
		{
			XmlUtilities.ReadSubnode(rootNode, NODE_SHOWMEASUREMENTTASKDIFFERENCES, out m_ShowMeasurementTaskDifferences);
			XmlUtilities.ReadSubnode(rootNode, NODE_SHOWPROCESSINPUTDIFFERENCES, out m_ShowProcessInputDifferences);
			XmlUtilities.ReadSubnode(rootNode, NODE_SHOWPROCESSOUTPUTDIFFERENCES, out m_ShowProcessOutputDifferences);
			XmlUtilities.ReadSubnode(rootNode, NODE_SHOWLIBRARIESDIFFERENCES, out m_ShowLibrariesDifferences);
			XmlUtilities.ReadSubnode(rootNode, NODE_SHOWDEVICESETTINGSDIFFERENCES, out m_ShowDeviceSettingsDifferences);
			XmlUtilities.ReadSubnode(rootNode, NODE_DIAGNOSTICACTIVECHANNELS, out m_DiagnosticActiveChannels);

			m_DiagnosticDiagrams = DiagnosticReportDiagram.LoadListFrom(rootNode, ChangedCallback);
		}
	}
}
