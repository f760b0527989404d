/*
 * Holds the settings of one measurement diagram: visibility, a size and a minimum size, whether
 * axes configuration is selected, and two owned lists of series and Y-axis configs. LoadListFrom
 * and LoadFromInternal fill the fields silently from a MeasurementDiagram element. LoadFrom and
 * Initialize add one Changed call afterwards. SaveTo writes the element back, with each series and
 * axis appending its own child. Setters and list methods report every change through the base
 * class, and children get this diagram's ChangedCallback.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
	public class SingleMeasurementDiagramConfig : ConfigurationBase, ISingleMeasurementDiagramConfig
	{
		private static readonly Source s_Log = new Source("Configuration.Manager.SingleMeasurementDiagramConfig");

		#region XML Nodes

		private const string NODE_ROOT = "MeasurementDiagram";
		private const string NODE_ISVISIBLE = "IsVisible";
		private const string NODE_DIAGRAMSIZE = "DiagramSize";
		private const string NODE_MINDIAGRAMSIZE = "MinDiagramSize";
		private const string NODE_ISAXESCONFIGURATIONSELECTED = "IsAxesConfigurationSelected";

		#endregion // XML Nodes

		private bool m_IsVisible;
		private double m_DiagramSize;
		private double m_MinDiagramSize;
		private List<IDiagramSeriesConfig> m_Series;
		private List<IDiagramYAxisConfig> m_YAxes;
		private bool m_IsAxesConfigurationSelected;

		/// <summary>
		/// Returns one silently loaded diagram per MeasurementDiagram subnode, all sharing
		/// changedCallback; with no such subnodes the list is empty.
		/// </summary>
		public static List<ISingleMeasurementDiagramConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
		{
			List<ISingleMeasurementDiagramConfig> ret = new List<ISingleMeasurementDiagramConfig>();

			XmlNodeList subnodes = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

			foreach (XmlNode subnode in subnodes)
			{
				SingleMeasurementDiagramConfig obj = new SingleMeasurementDiagramConfig(changedCallback);
				obj.LoadFromInternal(subnode);
				ret.Add(obj);
			}

			return ret;
		}

		/// <summary>
		/// Both sizes start as double.NaN, not zero.
		/// </summary>
		public SingleMeasurementDiagramConfig(Action<ChangedArgs> changedCallback)
			: base(changedCallback)
		{
			m_IsVisible = false;
			m_DiagramSize = double.NaN;
			m_MinDiagramSize = double.NaN;
			m_Series = new List<IDiagramSeriesConfig>();
			m_YAxes = new List<IDiagramYAxisConfig>();
			m_IsAxesConfigurationSelected = false;
		}

		/// <summary>
		/// The plain constructor runs first, so the base holds the callback before InitializeSilent
		/// builds copied series and axes with it.
		/// </summary>
		public SingleMeasurementDiagramConfig(ISingleMeasurementDiagramConfig master, Action<ChangedArgs> changedCallback)
			: this(changedCallback)
		{
			InitializeSilent(master);
		}

		/// <summary>
		/// One parameterless Changed after the whole silent load, not one per field.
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
		/// Writes IsVisible and both sizes, then one element per series and one per Y-axis, and
		/// IsAxesConfigurationSelected last. Series and axes are read back from this same element
		/// by the LoadListFrom of DiagramSeriesConfig and DiagramYAxisConfig.
		/// </summary>
		public void SaveTo(XmlNode parentNode)
		{
			XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

			XmlUtilities.AppendNode(rootNode, NODE_ISVISIBLE, IsVisible);
			XmlUtilities.AppendNode(rootNode, NODE_DIAGRAMSIZE, DiagramSize);
			XmlUtilities.AppendNode(rootNode, NODE_MINDIAGRAMSIZE, MinDiagramSize);

			foreach (IDiagramSeriesConfig singleMeasurementDiagramConfig in Series)
			{
				var singleMeasurementDiagramSaveConfig = singleMeasurementDiagramConfig as DiagramSeriesConfig;
				singleMeasurementDiagramSaveConfig.SaveTo(rootNode);
			}

			foreach (IDiagramYAxisConfig diagramYAxisConfig in YAxes)
			{
				var diagramYAxisSaveConfig = diagramYAxisConfig as DiagramYAxisConfig;
				diagramYAxisSaveConfig.SaveTo(rootNode);
			}

			XmlUtilities.AppendNode(rootNode, NODE_ISAXESCONFIGURATIONSELECTED, IsAxesConfigurationSelected);
		}

		public bool IsVisible
		{
			get { return m_IsVisible; }
			set
			{
				if (m_IsVisible == value)
					return;
				bool oldVal = m_IsVisible;
				m_IsVisible = value;
				Changed(NODE_ISVISIBLE, oldVal, value);
			}
		}

		public double DiagramSize
		{
			get { return m_DiagramSize; }
			set
			{
				// NaN == NaN is false, so assigning NaN while the size is already NaN passes this
				// check; for example, a fresh diagram given DiagramSize = double.NaN still raises
				// Changed with NaN as both old and new value.
				if (m_DiagramSize == value)
					return;
				double oldVal = m_DiagramSize;
				m_DiagramSize = value;
				Changed(NODE_DIAGRAMSIZE, oldVal, value);
			}
		}

		public double MinDiagramSize
		{
			get { return m_MinDiagramSize; }
			set
			{
				if (m_MinDiagramSize == value)
					return;
				double oldVal = m_MinDiagramSize;
				m_MinDiagramSize = value;
				Changed(NODE_MINDIAGRAMSIZE, oldVal, value);
			}
		}

		public IList<IDiagramSeriesConfig> Series
		{
			// A read-only wrapper over the current list; a wrapper taken before InitializeSilent
			// or a load keeps showing the replaced list.
			get { return m_Series.AsReadOnly(); }
		}

		public IList<IDiagramYAxisConfig> YAxes
		{
			get { return m_YAxes.AsReadOnly(); }
		}

		public bool IsAxesConfigurationSelected
		{
			get { return m_IsAxesConfigurationSelected; }
			set
			{
				if (m_IsAxesConfigurationSelected == value)
					return;
				bool oldVal = m_IsAxesConfigurationSelected;
				m_IsAxesConfigurationSelected = value;
				Changed(NODE_ISAXESCONFIGURATIONSELECTED, oldVal, value);
			}
		}

		/// <summary>
		/// The new series gets this diagram's ChangedCallback, and the addition is reported under
		/// AddNewSerie with null values.
		/// </summary>
		public IDiagramSeriesConfig AddNewSerie()
		{
			IDiagramSeriesConfig item = new DiagramSeriesConfig(ChangedCallback);

			m_Series.Add(item);

			Changed("AddNewSerie", null, null);
			return item;
		}

		public IDiagramSeriesConfig AddNewSerie(IDiagramSeriesConfig master)
		{
			IDiagramSeriesConfig item = new DiagramSeriesConfig(master, ChangedCallback);

			m_Series.Add(item);

			Changed("AddNewSerie", null, null);
			return item;
		}

		/// <summary>
		/// Changed is raised even when the series was not in the list; the bool says whether it was
		/// removed.
		/// </summary>
		public bool DeleteSerie(IDiagramSeriesConfig diagramSeriesConfig)
		{
			bool result = m_Series.Remove(diagramSeriesConfig);

			Changed("DeleteSerie", null, null);
			return result;
		}

		public void ClearSeries()
		{
			m_Series.Clear();
			Changed("ClearSeries", null, null);
		}

		/// <summary>
		/// Y-axis handling mirrors the series methods, with its own names passed to Changed.
		/// </summary>
		public IDiagramYAxisConfig AddNewYAxe()
		{
			IDiagramYAxisConfig item = new DiagramYAxisConfig(ChangedCallback);

			m_YAxes.Add(item);

			Changed("AddNewYAxe", null, null);
			return item;
		}

		public IDiagramYAxisConfig AddNewYAxe(IDiagramYAxisConfig master)
		{
			IDiagramYAxisConfig item = new DiagramYAxisConfig(master, ChangedCallback);

			m_YAxes.Add(item);

			Changed("AddNewYAxe", null, null);
			return item;
		}

		public bool DeleteYAxe(IDiagramYAxisConfig diagramYAxisConfig)
		{
			bool result = m_YAxes.Remove(diagramYAxisConfig);

			Changed("DeleteYAxe", null, null);
			return result;
		}

		public void ClearYAxes()
		{
			m_YAxes.Clear();
			Changed("ClearYAxes", null, null);
		}

		public void Initialize(ISingleMeasurementDiagramConfig master)
		{
			InitializeSilent(master);
			Changed();
		}

		/// <summary>
		/// Copies master's scalars and rebuilds each series and axis through its copy constructor
		/// with this diagram's callback, raising no Changed.
		/// </summary>
		public void InitializeSilent(ISingleMeasurementDiagramConfig master)
		{
			m_IsVisible = master.IsVisible;
			m_DiagramSize = master.DiagramSize;
			m_MinDiagramSize = master.MinDiagramSize;
			m_Series = new List<IDiagramSeriesConfig>();
			foreach (var config in master.Series)
			{
				var diagramSeriesConfig = new DiagramSeriesConfig(config, ChangedCallback);
				m_Series.Add(diagramSeriesConfig);
			}
			m_YAxes = new List<IDiagramYAxisConfig>();
			foreach (var config in master.YAxes)
			{
				var diagramYAxisConfig = new DiagramYAxisConfig(config, ChangedCallback);
				m_YAxes.Add(diagramYAxisConfig);
			}
			m_IsAxesConfigurationSelected = master.IsAxesConfigurationSelected;
		}

		/// <summary>
		/// Reads all four scalars first, then replaces both lists with freshly loaded ones, without
		/// notifying.
		/// </summary>
		private void LoadFromInternal(XmlNode rootNode)
		{
			XmlUtilities.ReadSubnode(rootNode, NODE_ISVISIBLE, out m_IsVisible);
			XmlUtilities.ReadSubnode(rootNode, NODE_DIAGRAMSIZE, out m_DiagramSize);
			XmlUtilities.ReadSubnode(rootNode, NODE_MINDIAGRAMSIZE, out m_MinDiagramSize);
			XmlUtilities.ReadSubnode(rootNode, NODE_ISAXESCONFIGURATIONSELECTED, out m_IsAxesConfigurationSelected);

			m_Series = DiagramSeriesConfig.LoadListFrom(rootNode, ChangedCallback);
			m_YAxes = DiagramYAxisConfig.LoadListFrom(rootNode, ChangedCallback);
		}
	}
}
