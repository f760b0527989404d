using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;
using System;
using System.Collections.Generic;
using System.Xml;

namespace LordeNo.Configuration.Manager
{
	/// <summary>Configuration parameters for the performance settings.</summary>
	public class PerformanceConfig : ConfigurationBase, IPerformanceConfig
	{
		#region [Constants]

		/// <summary>Source for tracing messages.</summary>
		private static readonly Source  s_Log = new Source("Configuration.Manager.PerformanceConfig");

		/// <summary>Name of this configuration in the xml configuration file.</summary>
		private const string NODE_ROOT					= "Performance";

		private const string    NODE_USEHIGHRENDERPERFORMANCE   = "UseHighRenderPerformance";
        /// <summary>
        /// Unlike the other constants this one has no NODE_ prefix, but it is used the same way, as
        /// an element name and a change key.
        /// </summary>
        private const string DRAWMINORTICKSANDLINES = "DrawMinorTicksAndLines";
        private const string    NODE_USEANTIALIASING            = "UseAntialiasing";
        private const string NODE_SHOWMEASUREMENTSERIESGAPS = "ShowMeasurementSeriesGaps";

		#endregion // [Constants]

		#region [Variables]

		// Private variable declarations

        private bool m_UseHighRenderPerformance;
        private bool m_DrawMinorTicksAndLines;
        private bool m_UseAntialiasing;
        private bool m_ShowMeasurementSeriesGaps;

		#endregion // [Variables]

		#region [Contructors, Destructor]

		/// <summary>Default constructor.</summary>
		public PerformanceConfig(Action<ChangedArgs> changedCallback) :
			base(changedCallback)
		{
			// Every rendering option starts off until it is loaded or copied.
			m_UseHighRenderPerformance    = false;
            m_DrawMinorTicksAndLines = false;
            m_UseAntialiasing = false;
            m_ShowMeasurementSeriesGaps = false;
		}

		/// <summary>Initialize from the specified configuration.</summary>
		public PerformanceConfig(IPerformanceConfig master, Action<ChangedArgs> changedCallback) : this(changedCallback)
		{
			// Silent copy so construction raises no notifications.
			InitializeSilent(master);
		}

		#endregion // [Constructors, Destructor]

		#region [Load, Init, Save]

		/// <summary>Load configuration fields from the specified configuration xml node.</summary>
		/// <param name="parentNode">Reference to the parent xml configuration node that holds these values.</param>
		public void LoadFrom(XmlNode parentNode)
		{
			LoadFromSilent(parentNode);
			Changed();
		}

		/// <summary>Load configuration fields from the specified configuration xml node.</summary>
		/// <param name="parentNode">Reference to the parent xml configuration node that holds these values.</param>
		public void LoadFromSilent(XmlNode parentNode)
		{
			// Fails when the Performance element is missing, before any field is read.
			XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);

			LoadFromInternal(rootNode);
		}

		/// <summary>Store configuration fields to the specified configuration xml node.</summary>
		/// <param name="parentNode">Reference to the parent xml configuration node that will hold these values.</param>
		public void SaveTo(XmlNode parentNode)
		{
            // Appends a new element on every call; repeated saves into one parent create
            // duplicates.
            XmlElement elmSelf              =   XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(elmSelf, NODE_USEHIGHRENDERPERFORMANCE,          UseHighRenderPerformance);
            // Element name matches the one read in LoadFromInternal, so a round trip keeps the
            // value.
            XmlUtilities.AppendNode(elmSelf, DRAWMINORTICKSANDLINES, DrawMinorTicksAndLines);
            XmlUtilities.AppendNode(elmSelf, NODE_USEANTIALIASING,            UseAntialiasing);
            XmlUtilities.AppendNode(elmSelf, NODE_SHOWMEASUREMENTSERIESGAPS, ShowMeasurementSeriesGaps);
		}

		/// <summary>Load a list of configurations from the specified configuration xml node.</summary>
		/// <param name="parentNode">Reference to the parent xml configuration node that holds these values.</param>
		public static List<IPerformanceConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
		{
			List<IPerformanceConfig> lstSelf    =   new List<IPerformanceConfig>();
			var subnodes					    =   XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

			foreach (XmlNode node in subnodes)
			{
				PerformanceConfig self      =   new PerformanceConfig(changedCallback);

				// Reads the Performance node itself rather than searching below it.
				self.LoadFromInternal(node);
				lstSelf.Add(self);
			}

			return lstSelf;
		}

		#endregion // [Load, Init, Save]

		#region [Properties]

		public bool UseHighRenderPerformance {
			get { return m_UseHighRenderPerformance; }
			set 
			{
				// Equal values are ignored so the callback fires only on a real change.
				if (m_UseHighRenderPerformance == value) return;

				bool
					oldValue = m_UseHighRenderPerformance;

				m_UseHighRenderPerformance = value;

				Changed(NODE_USEHIGHRENDERPERFORMANCE, oldValue, value);
			}
		}

		public bool DrawMinorTicksAndLines {
			get { return m_DrawMinorTicksAndLines; }
			set 
			{
				if (m_DrawMinorTicksAndLines == value) return;

                bool
					oldValue = m_DrawMinorTicksAndLines;

				m_DrawMinorTicksAndLines = value;

				// Reports under the same key used for the XML element.
				Changed(DRAWMINORTICKSANDLINES, oldValue, value);
			}
		}

		public bool UseAntialiasing {
			get { return m_UseAntialiasing; }
			set 
			{
				if (m_UseAntialiasing == value) return;

                bool
					oldValue = m_UseAntialiasing;

				m_UseAntialiasing = value;

				Changed(NODE_USEANTIALIASING, oldValue, value);
			}
		}

        public bool ShowMeasurementSeriesGaps
        {
            get { return m_ShowMeasurementSeriesGaps; }
            set
            {
                if (m_ShowMeasurementSeriesGaps == value) return;

                bool
                    oldValue = m_ShowMeasurementSeriesGaps;

                m_ShowMeasurementSeriesGaps = value;

                Changed(NODE_SHOWMEASUREMENTSERIESGAPS, oldValue, value);
            }
        }

        #endregion // [Properties]

		#region [Methods]

		/// <summary>Initialize from the specified configuration.</summary>
		public void Initialize(IPerformanceConfig master)
		{
			InitializeSilent(master);
			Changed();
		}

		/// <summary>Initialize from the specified configuration.</summary>
		public void InitializeSilent(IPerformanceConfig master)
		{
            // Direct field copies raise no notifications; Initialize adds one Changed afterward.
            m_UseHighRenderPerformance	= master.UseHighRenderPerformance;
            m_DrawMinorTicksAndLines		= master.DrawMinorTicksAndLines;
            m_UseAntialiasing		    = master.UseAntialiasing;
            m_ShowMeasurementSeriesGaps		    = master.ShowMeasurementSeriesGaps;
		}

		/// <summary>Loads the members from the specified xml node.</summary>
		private void LoadFromInternal(XmlNode rootNode)
		{
			// Elements are looked up by name, so their order in the file does not matter.
			XmlUtilities.ReadSubnode(rootNode, NODE_USEHIGHRENDERPERFORMANCE, out m_UseHighRenderPerformance);
            XmlUtilities.ReadSubnode(rootNode, DRAWMINORTICKSANDLINES, out m_DrawMinorTicksAndLines);
            XmlUtilities.ReadSubnode(rootNode, NODE_USEANTIALIASING, out m_UseAntialiasing);
            XmlUtilities.ReadSubnode(rootNode, NODE_SHOWMEASUREMENTSERIESGAPS, out m_ShowMeasurementSeriesGaps);
		}

		#endregion // [Methods]
	}
}
