/*
 * Holds the settings of one measurement view tab: its name, the expanded state of four sections,
 * and an owned list of measurement diagram configs. Of the three classes shown, it alone versions
 * its XML. SaveTo stamps the LordeNoMeasurementViewTab element with a Version attribute.
 * LoadFromInternal refuses a newer version with an IOException, accepts an older one with a logged
 * warning, then reads fields and diagrams without raising Changed. Loading, copying and saving
 * otherwise follow the silent-then-notify pattern, and diagrams receive this tab's
 * ChangedCallback.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
	public class SingleMeasurementTabConfig : ConfigurationBase, ISingleMeasurementTabConfig
	{
		private static readonly Source s_Log = new Source("Configuration.Manager.SingleMeasurementTabConfig");
		/// <summary>
		/// The version written into each tab element and compared against on load; a file carrying
		/// a higher version is refused.
		/// </summary>
		private static readonly Version TheVersion = new Version(1, 35, 4);

		#region XML Nodes

		private const string NODE_ROOT = "LordeNoMeasurementViewTab";
		private const string ATTR_VERSION = "Version";
		private const string NODE_TABNAME = "TabName";
		private const string NODE_ISINSPECTIONEXPANDED = "IsInspectionExpanded";
		private const string NODE_ISDIAGNOSTICSEXPANDED = "IsDiagnosticsExpanded";
		private const string NODE_ISCONFIGURATIONEXPANDED = "IsConfigurationExpanded";
		private const string NODE_ISEXPORTEXPANDED = "IsExportExpanded";

		#endregion // XML Nodes

		private string m_TabName;
		private List<ISingleMeasurementDiagramConfig> m_Diagrams;
		private bool m_IsInspectionExpanded;
		private bool m_IsDiagnosticsExpanded;
		private bool m_IsConfigurationExpanded;
		private bool m_IsExportExpanded;

		/// <summary>
		/// Each tab is version-checked in LoadFromInternal, so a single tab with a newer version
		/// throws and no list is returned.
		/// </summary>
		public static List<ISingleMeasurementTabConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
		{
			List<ISingleMeasurementTabConfig> ret = new List<ISingleMeasurementTabConfig>();

			XmlNodeList subnodes = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

			foreach (XmlNode subnode in subnodes)
			{
				SingleMeasurementTabConfig obj = new SingleMeasurementTabConfig(changedCallback);
				obj.LoadFromInternal(subnode);
				ret.Add(obj);
			}

			return ret;
		}

		public SingleMeasurementTabConfig(Action<ChangedArgs> changedCallback)
			: base(changedCallback)
		{
			m_TabName = string.Empty;
			m_Diagrams = new List<ISingleMeasurementDiagramConfig>();
			m_IsInspectionExpanded = false;
			m_IsDiagnosticsExpanded = false;
			m_IsConfigurationExpanded = false;
			m_IsExportExpanded = false;
		}

		/// <summary>
		/// Chains to the plain constructor so the callback is in the base before diagrams are
		/// copied.
		/// </summary>
		public SingleMeasurementTabConfig(ISingleMeasurementTabConfig master, Action<ChangedArgs> changedCallback)
			: this(changedCallback)
		{
			InitializeSilent(master);
		}

		/// <summary>
		/// One parameterless Changed after the whole silent load, including its version check.
		/// </summary>
		public void LoadFrom(XmlNode parentNode)
		{
			LoadFromSilent(parentNode);
			Changed();
		}

		public void LoadFromSilent(XmlNode parentNode)
		{
			XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
			LoadFromInternal(rootNode);
		}

		/// <summary>
		/// Writes the version attribute first, then the name, one element per diagram, and the four
		/// expanded flags.
		/// </summary>
		public void SaveTo(XmlNode parentNode)
		{
			XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

			XmlUtilities.AppendAttribute(rootNode, ATTR_VERSION, TheVersion.ToString());

			XmlUtilities.AppendNode(rootNode, NODE_TABNAME, TabName);

			foreach (ISingleMeasurementDiagramConfig singleMeasurementDiagramConfig in Diagrams)
			{
				var singleMeasurementDiagramSaveConfig = singleMeasurementDiagramConfig as SingleMeasurementDiagramConfig;
				singleMeasurementDiagramSaveConfig.SaveTo(rootNode);
			}

			XmlUtilities.AppendNode(rootNode, NODE_ISINSPECTIONEXPANDED, IsInspectionExpanded);
			XmlUtilities.AppendNode(rootNode, NODE_ISDIAGNOSTICSEXPANDED, IsDiagnosticsExpanded);
			XmlUtilities.AppendNode(rootNode, NODE_ISCONFIGURATIONEXPANDED, IsConfigurationExpanded);
			XmlUtilities.AppendNode(rootNode, NODE_ISEXPORTEXPANDED, IsExportExpanded);
		}

		public string TabName
		{
			get { return m_TabName; }
			set
			{
				// String == compares contents; null and string.Empty count as different names.
				if (m_TabName == value)
					return;
				string oldVal = m_TabName;
				m_TabName = value;
				Changed(NODE_TABNAME, oldVal, value);
			}
		}

		public IList<ISingleMeasurementDiagramConfig> Diagrams
		{
			// A read-only wrapper over the current list; InitializeSilent and loading replace the
			// list, so an earlier wrapper keeps the old one.
			get { return m_Diagrams.AsReadOnly(); }
		}

		public bool IsInspectionExpanded
		{
			get { return m_IsInspectionExpanded; }
			set
			{
				if (m_IsInspectionExpanded == value)
					return;
				bool oldVal = m_IsInspectionExpanded;
				m_IsInspectionExpanded = value;
				Changed(NODE_ISINSPECTIONEXPANDED, oldVal, value);
			}
		}

		public bool IsDiagnosticsExpanded
		{
			get { return m_IsDiagnosticsExpanded; }
			set
			{
				if (m_IsDiagnosticsExpanded == value)
					return;
				bool oldVal = m_IsDiagnosticsExpanded;
				m_IsDiagnosticsExpanded = value;
				Changed(NODE_ISDIAGNOSTICSEXPANDED, oldVal, value);
			}
		}

		public bool IsConfigurationExpanded
		{
			get { return m_IsConfigurationExpanded; }
			set
			{
				if (m_IsConfigurationExpanded == value)
					return;
				bool oldVal = m_IsConfigurationExpanded;
				m_IsConfigurationExpanded = value;
				Changed(NODE_ISCONFIGURATIONEXPANDED, oldVal, value);
			}
		}

		public bool IsExportExpanded
		{
			get { return m_IsExportExpanded; }
			set
			{
				if (m_IsExportExpanded == value)
					return;
				bool oldVal = m_IsExportExpanded;
				m_IsExportExpanded = value;
				Changed(NODE_ISEXPORTEXPANDED, oldVal, value);
			}
		}

		public ISingleMeasurementDiagramConfig AddNewDiagram()
		{
			// The new diagram gets this tab's ChangedCallback, so its own edits reach the same
			// callback.
			ISingleMeasurementDiagramConfig item = new SingleMeasurementDiagramConfig(ChangedCallback);

			m_Diagrams.Add(item);

			Changed("AddNewDiagram", null, null);
			return item;
		}

		public ISingleMeasurementDiagramConfig AddNewDiagram(ISingleMeasurementDiagramConfig master)
		{
			ISingleMeasurementDiagramConfig item = new SingleMeasurementDiagramConfig(master, ChangedCallback);

			m_Diagrams.Add(item);

			Changed("AddNewDiagram", null, null);
			return item;
		}

		public bool DeleteDiagram(ISingleMeasurementDiagramConfig singleMeasurementDiagramConfig)
		{
			// Changed is raised whether or not the diagram was found; the bool reports the
			// removal.
			bool result = m_Diagrams.Remove(singleMeasurementDiagramConfig);

			Changed("DeleteDiagram", null, null);
			return result;
		}

		public void ClearDiagrams()
		{
			m_Diagrams.Clear();
			Changed("ClearDiagrams", null, null);
		}

		public void Initialize(ISingleMeasurementTabConfig master)
		{
			InitializeSilent(master);
			Changed();
		}

		/// <summary>
		/// Copies master's name and flags and rebuilds each diagram through the
		/// SingleMeasurementDiagramConfig copy constructor, which copies its series and axes in
		/// turn; nothing is notified.
		/// </summary>
		public void InitializeSilent(ISingleMeasurementTabConfig master)
		{
			m_TabName = master.TabName;
			m_Diagrams = new List<ISingleMeasurementDiagramConfig>();
			foreach (var config in master.Diagrams)
			{
				var allDifferencesSingleMeasurementDiagramConfig = new SingleMeasurementDiagramConfig(config, ChangedCallback);
				m_Diagrams.Add(allDifferencesSingleMeasurementDiagramConfig);
			}
			m_IsInspectionExpanded = master.IsInspectionExpanded;
			m_IsDiagnosticsExpanded = master.IsDiagnosticsExpanded;
			m_IsConfigurationExpanded = master.IsConfigurationExpanded;
			m_IsExportExpanded = master.IsExportExpanded;
		}

		private void LoadFromInternal(XmlNode rootNode)
		{
			// The Version attribute must be present and parse as a Version: if it is absent, the
			// indexer yields null and reading Value throws, and text the Version constructor
			// cannot parse throws too.
			var readVersion = new Version(rootNode.Attributes[ATTR_VERSION].Value);
			// Versions compare component by component. With TheVersion 1.35.4, a file saying 1.36
			// has minor 36 > 35, so it is logged as an error and refused before any field is read.
			if (readVersion > TheVersion)
			{
				string msg = string.Format("Load - Version {0} in XML is newer than expected version {1}, give up",
					readVersion.ToString(), TheVersion.ToString());
				s_Log.LogError(msg);
				throw new System.IO.IOException(msg);
			}
			// An older version, such as 1.34.0, only logs a warning, and the same reads follow
			// with no conversion.
			if (readVersion < TheVersion)
			{
				string msg = string.Format("Load - Version {0} in XML is older than expected Version {1}.",
					readVersion.ToString(), TheVersion.ToString());
				s_Log.LogWarning(msg);
			}

			XmlUtilities.ReadSubnode(rootNode, NODE_TABNAME, out m_TabName);
			XmlUtilities.ReadSubnode(rootNode, NODE_ISINSPECTIONEXPANDED, out m_IsInspectionExpanded);
			XmlUtilities.ReadSubnode(rootNode, NODE_ISDIAGNOSTICSEXPANDED, out m_IsDiagnosticsExpanded);
			XmlUtilities.ReadSubnode(rootNode, NODE_ISCONFIGURATIONEXPANDED, out m_IsConfigurationExpanded);
			XmlUtilities.ReadSubnode(rootNode, NODE_ISEXPORTEXPANDED, out m_IsExportExpanded);

			// Diagrams come from MeasurementDiagram children of the tab element, each loaded
			// silently with this tab's callback.
			m_Diagrams = SingleMeasurementDiagramConfig.LoadListFrom(rootNode, ChangedCallback);
		}
	}
}
