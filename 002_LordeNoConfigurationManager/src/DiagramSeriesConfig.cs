/*
 * Holds the display settings of one diagram series and moves them to and from XML: visibility,
 * channel, logger column, axis, quality flag, line styling and symbol styling. Each public setter
 * skips a value equal to the current one. Otherwise it passes the element name, the old value and
 * the new value to the base class's Changed. The Silent methods and LoadFromInternal write the
 * fields directly and raise nothing, and their non-silent wrappers add one parameterless Changed()
 * at the end. SaveTo writes the elements in the order LoadFromInternal reads them, storing the
 * symbol as its enum name.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LordeNo.Configuration.Contracts;
using System.Windows.Media;

namespace LordeNo.Configuration.Manager
{
    public class DiagramSeriesConfig : ConfigurationBase, IDiagramSeriesConfig
    {
        private static readonly GardeVik.Tools.TraceLog.Source s_Log = new GardeVik.Tools.TraceLog.Source("Configuration.Manager.DiagramSeriesConfig");

        /// <summary>
        /// These names are the XML element names and also the property names passed to Changed, so
        /// renaming one changes both the file format and what change listeners receive.
        /// </summary>
        private const string NODE_ROOT = "Series";
        private const string NODE_SHOW = "Show";
        private const string NODE_CHANNEL = "Channel";
        private const string NODE_PROPERTYLOGGERCOLID = "PropertyLoggerColId";
        private const string NODE_AXISID = "AxisId";
        private const string NODE_QUALITY = "Quality";
        private const string NODE_LINESTROKE = "LineStroke";
        private const string NODE_LINECOLOR = "LineColor";
        private const string NODE_SYMBOL = "Symbol";
        private const string NODE_SYMBOLCOLOR = "SymbolColor";
        private const string NODE_SYMBOLSIZE = "SymbolSize";

        //==================================================
        private
        bool
        m_Show;
        private
        string
        m_Channel;
        private
        uint
        m_PropertyLoggerColId;
        private
        string
        m_AxisId;
        private
        bool
        m_Quality;
        private
        int
        m_LineStroke;
        private
        Color
        m_LineColor;
        private
        EDiagramSymbols
        m_Symbol;
        private
        Color
        m_SymbolColor;
        private
        double
        m_SymbolSize;

        //==================================================
        public
        static
        List<IDiagramSeriesConfig>
        LoadListFrom(
            XmlNode parentNode,
            Action<ChangedArgs> changedCallback)
        {
            // A new list is always returned, so a parent with no Series child gives an empty list,
            // not null.
            List<IDiagramSeriesConfig> diagramSeriesConfigList = new List<IDiagramSeriesConfig>();

            XmlNodeList diagramSeriesConfigNodeList = XmlUtilities.GetSubnodes(
                parentNode, 
                NODE_ROOT);

            foreach (XmlNode diagramSeriesConfigNode in diagramSeriesConfigNodeList)
            {
                // Every config built here shares the caller's callback. Loading goes straight
                // through LoadFromInternal, which fills the fields directly, so building the list
                // raises no change notification.
                DiagramSeriesConfig diagramSeriesConfig = new DiagramSeriesConfig(
                    changedCallback);
                diagramSeriesConfig.LoadFromInternal(diagramSeriesConfigNode);
                diagramSeriesConfigList.Add(diagramSeriesConfig);
            }
            return diagramSeriesConfigList;
        }

        //==================================================
        public
        DiagramSeriesConfig(
            Action<ChangedArgs> changedCallback) : base (changedCallback)
        {
			// These defaults hold until a load or a copy overwrites them. LineStroke starts at
			// int.MinValue and SymbolSize at NaN rather than at zero.
			m_Show = false;
			m_Channel = string.Empty;
			m_PropertyLoggerColId = 0;
			m_AxisId = string.Empty;
			m_Quality = false;
			m_LineStroke = int.MinValue;
			m_LineColor = Colors.Black;

			// Takes the first entry of Enum.GetValues, which lists members sorted by their
			// underlying value, so the default follows the enum's numbering rather than a named
			// member.
			m_Symbol = (EDiagramSymbols)Enum.GetValues(typeof(EDiagramSymbols)).GetValue(0);
			m_SymbolColor = Colors.Black;
			m_SymbolSize = double.NaN;
		}

        //==================================================
        public
        DiagramSeriesConfig(
            IDiagramSeriesConfig master,
            Action<ChangedArgs> changedCallback) : this(changedCallback)
        {
            // Chains to the callback constructor for the defaults, then overwrites all ten fields
            // from master without notifying anyone; a null master throws a NullReferenceException
            // on the first read.
            InitializeSilent(master);
        }

        //==================================================
        public
		void
		LoadFrom(
			XmlNode parentNode)
		{
			// Loading silently and then calling Changed() once reports the whole reload as a
			// single notification instead of one per field.
			LoadFromSilent(parentNode);
			Changed();
		}

        //==================================================
        public
        void
        LoadFromSilent(
            XmlNode parentNode)
        {
            // Reads from the Series child of parentNode, whereas LoadListFrom is handed the Series
            // nodes themselves; this matches SaveTo, which appends a Series element under the node
            // it is given.
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(rootNode);
        }

        //==================================================
        public
		void
		SaveTo(
			XmlNode parentNode)
		{
			XmlElement diagramSeriesConfigNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);
			XmlUtilities.AppendNode(diagramSeriesConfigNode, NODE_SHOW, this.Show);
			XmlUtilities.AppendNode(diagramSeriesConfigNode, NODE_CHANNEL, this.Channel);
			XmlUtilities.AppendNode(diagramSeriesConfigNode, NODE_PROPERTYLOGGERCOLID, this.PropertyLoggerColId);
			XmlUtilities.AppendNode(diagramSeriesConfigNode, NODE_AXISID, this.AxisId);
			XmlUtilities.AppendNode(diagramSeriesConfigNode, NODE_QUALITY, this.Quality);
			XmlUtilities.AppendNode(diagramSeriesConfigNode, NODE_LINESTROKE, this.LineStroke);
			XmlUtilities.AppendNode(diagramSeriesConfigNode, NODE_LINECOLOR, this.LineColor);

			// Stored as the member's name and parsed back by name on load, so renaming an enum
			// member makes files saved earlier fail to load.
			XmlUtilities.AppendNode(diagramSeriesConfigNode, NODE_SYMBOL, this.Symbol.ToString());
			XmlUtilities.AppendNode(diagramSeriesConfigNode, NODE_SYMBOLCOLOR, this.SymbolColor);
			XmlUtilities.AppendNode(diagramSeriesConfigNode, NODE_SYMBOLSIZE, this.SymbolSize);
		}

        //==================================================
		public
		bool
		Show
		{
			get
			{
				return m_Show;
			}
			set
			{
				// Every setter follows the same pattern: assigning the current value returns
				// early, so no Changed is raised. For the string properties, == compares contents
				// ordinally and handles null.
				if (m_Show == value)
				{
					return;
				}

				bool oldValue = m_Show;
				m_Show = value;
				Changed(NODE_SHOW, oldValue, value);
			}
		}
		
        public
		string
		Channel
		{
			get
			{
				return m_Channel;
			}
			set
			{
				if (m_Channel == value)
				{
					return;
				}

				string oldValue = m_Channel;
				m_Channel = value;
				Changed(NODE_CHANNEL, oldValue, value);
			}
		}
		
        public
		uint
		PropertyLoggerColId
		{
			get
			{
				return m_PropertyLoggerColId;
			}
			set
			{
				if (m_PropertyLoggerColId == value)
				{
					return;
				}

				uint oldValue = m_PropertyLoggerColId;
				m_PropertyLoggerColId = value;
				Changed(NODE_PROPERTYLOGGERCOLID, oldValue, value);
			}
		}
		
        public
		string
		AxisId
		{
			get
			{
				return m_AxisId;
			}
			set
			{
				if (m_AxisId == value)
				{
					return;
				}

				string oldValue = m_AxisId;
				m_AxisId = value;
				Changed(NODE_AXISID, oldValue, value);
			}
		}
		
        public
		bool
		Quality
		{
			get
			{
				return m_Quality;
			}
			set
			{
				if (m_Quality == value)
				{
					return;
				}

				bool oldValue = m_Quality;
				m_Quality = value;
				Changed(NODE_QUALITY, oldValue, value);
			}
		}
		
        public
		int
		LineStroke
		{
			get
			{
				return m_LineStroke;
			}
			set
			{
				if (m_LineStroke == value)
				{
					return;
				}

				int oldValue = m_LineStroke;
				m_LineStroke = value;
				Changed(NODE_LINESTROKE, oldValue, value);
			}
		}
		
        public
		Color
		LineColor
		{
			get
			{
				return m_LineColor;
			}
			set
			{
				if (m_LineColor == value)
				{
					return;
				}

				Color oldValue = m_LineColor;
				m_LineColor = value;
				Changed(NODE_LINECOLOR, oldValue, value);
			}
		}
		
        public
		EDiagramSymbols
		Symbol
		{
			get
			{
				return m_Symbol;
			}
			set
			{
				if (m_Symbol == value)
				{
					return;
				}

				EDiagramSymbols oldValue = m_Symbol;
				m_Symbol = value;
				Changed(NODE_SYMBOL, oldValue, value);
			}
		}
		
        public
		Color
		SymbolColor
		{
			get
			{
				return m_SymbolColor;
			}
			set
			{
				if (m_SymbolColor == value)
				{
					return;
				}

				Color oldValue = m_SymbolColor;
				m_SymbolColor = value;
				Changed(NODE_SYMBOLCOLOR, oldValue, value);
			}
		}

        public
		double
		SymbolSize
		{
			get
			{
				return m_SymbolSize;
			}
			set
			{
				// NaN never equals itself, so assigning NaN while the field already holds NaN
				// passes this guard and still raises Changed.
				if (m_SymbolSize == value)
				{
					return;
				}

				double oldValue = m_SymbolSize;
				m_SymbolSize = value;
				Changed(NODE_SYMBOLSIZE, oldValue, value);
			}
		}
		
        public
		void
		Initialize(
            IDiagramSeriesConfig master)
		{
			// Follows the same path as the copy constructor, with one Changed() at the end for the
			// whole copy.
			InitializeSilent(master);
			Changed();
		}
		
        public
		void
		InitializeSilent(
            IDiagramSeriesConfig master)
		{
			// Copies field by field and bypasses the setters, so no per-property notification is
			// raised; a null master throws before any field changes.
			m_Show = master.Show;
			m_Channel = master.Channel;
			m_PropertyLoggerColId = master.PropertyLoggerColId;
			m_AxisId = master.AxisId;
			m_Quality = master.Quality;
			m_LineStroke = master.LineStroke;
			m_LineColor = master.LineColor;
			m_Symbol = master.Symbol;
			m_SymbolColor = master.SymbolColor;
			m_SymbolSize = master.SymbolSize;
		}

        //==================================================
        private
		void
		LoadFromInternal(
			XmlNode rootNode)
		{
			// Values go into the fields through out parameters, so no notification is raised here.
			XmlUtilities.ReadSubnode(rootNode, NODE_SHOW, out m_Show);
			XmlUtilities.ReadSubnode(rootNode, NODE_CHANNEL, out m_Channel);
			XmlUtilities.ReadSubnode(rootNode, NODE_PROPERTYLOGGERCOLID, out m_PropertyLoggerColId);
			XmlUtilities.ReadSubnode(rootNode, NODE_AXISID, out m_AxisId);
			XmlUtilities.ReadSubnode(rootNode, NODE_QUALITY, out m_Quality);
			XmlUtilities.ReadSubnode(rootNode, NODE_LINESTROKE, out m_LineStroke);
			XmlUtilities.ReadSubnode(rootNode, NODE_LINECOLOR, out m_LineColor);

			string symbol;
			XmlUtilities.ReadSubnode(rootNode, NODE_SYMBOL, out symbol);
			// Enum.Parse is case-sensitive here and throws ArgumentException for text that is
			// neither a member name nor a number. That aborts the load after the fields above have
			// already been overwritten.
			m_Symbol = (EDiagramSymbols)Enum.Parse(typeof(EDiagramSymbols), symbol);

			XmlUtilities.ReadSubnode(rootNode, NODE_SYMBOLCOLOR, out m_SymbolColor);
			XmlUtilities.ReadSubnode(rootNode, NODE_SYMBOLSIZE, out m_SymbolSize);
		}
	}
}
