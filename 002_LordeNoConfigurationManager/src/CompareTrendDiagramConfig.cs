/*
 * Holds the settings of one diagram in the diagnostics compare-trend view: whether it is shown,
 * the Quality flag, a column id and two sizes. There is no LoadFromSilent here; the static
 * LoadListFrom builds a list with one object per DiagnosticTrendDiagram element. SaveTo appends
 * one such element, so each entry of a list writes its own sibling element. Setters report real
 * changes, while loading and silent copying set the fields directly.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One diagram of the diagnostics compare-trend view.
    /// </summary>
    public class CompareTrendDiagramConfig : ConfigurationBase, ICompareTrendDiagramConfig
    {
        private const string NODE_ROOT = "DiagnosticTrendDiagram";

        private const string NODE_SHOW = "Show";
        private const string NODE_QUALITY = "Quality";
        private const string NODE_COLID = "ColId";
        private const string NODE_DIAGRAMSIZE = "DiagramSize";
        private const string NODE_MINDIAGRAMSIZE = "MinDiagramSize";

        private bool m_Show;
        private bool m_Quality;
        private uint m_ColId;
        private double m_DiagramSize;
        private double m_MinDiagramSize;

        /// <summary>
        /// Creates a fresh object per matching subnode, in the order GetSubnodes yields them, and
        /// fills it through LoadFromInternal, so nothing is reported while loading. Each object
        /// gets the given callback for later edits.
        /// </summary>
        public static List<ICompareTrendDiagramConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<ICompareTrendDiagramConfig> list = new List<ICompareTrendDiagramConfig>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                // A new object per node keeps entries independent, so an edit to one diagram is
                // reported with that object as sender.
                CompareTrendDiagramConfig config = new CompareTrendDiagramConfig(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        public CompareTrendDiagramConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_Show = false;
            m_Quality = false;
            m_ColId = 0;
            m_DiagramSize = double.NaN;
            m_MinDiagramSize = double.NaN;
        }

        /// <summary>
        /// Builds a detached object with the given callback and copies the master's fields
        /// silently.
        /// </summary>
        public CompareTrendDiagramConfig(ICompareTrendDiagramConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(rootNode, NODE_SHOW, Show);
            XmlUtilities.AppendNode(rootNode, NODE_QUALITY, Quality);
            XmlUtilities.AppendNode(rootNode, NODE_COLID, ColId);
            XmlUtilities.AppendNode(rootNode, NODE_DIAGRAMSIZE, DiagramSize);
            XmlUtilities.AppendNode(rootNode, NODE_MINDIAGRAMSIZE, MinDiagramSize);
        }

        public bool Show
        {
            get { return m_Show; }
            set
            {
                if (m_Show == value) return;
                bool oldValue = m_Show;
                m_Show = value;
                Changed(NODE_SHOW, oldValue, value);
            }
        }

        public bool Quality
        {
            get { return m_Quality; }
            set
            {
                if (m_Quality == value) return;
                bool oldValue = m_Quality;
                m_Quality = value;
                Changed(NODE_QUALITY, oldValue, value);
            }
        }

        public uint ColId
        {
            get { return m_ColId; }
            set
            {
                if (m_ColId == value) return;
                uint oldValue = m_ColId;
                m_ColId = value;
                Changed(NODE_COLID, oldValue, value);
            }
        }

        public double DiagramSize
        {
            get { return m_DiagramSize; }
            set
            {
                // A NaN size never equals anything, itself included, so assigning NaN while the
                // size is NaN still reports a change; any other repeated value returns early.
                if (m_DiagramSize == value) return;
                double oldValue = m_DiagramSize;
                m_DiagramSize = value;
                Changed(NODE_DIAGRAMSIZE, oldValue, value);
            }
        }

        public double MinDiagramSize
        {
            get { return m_MinDiagramSize; }
            set
            {
                if (m_MinDiagramSize == value) return;
                double oldValue = m_MinDiagramSize;
                m_MinDiagramSize = value;
                Changed(NODE_MINDIAGRAMSIZE, oldValue, value);
            }
        }

        public void Initialize(ICompareTrendDiagramConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(ICompareTrendDiagramConfig master)
        {
            // Copies all five fields without the setters, so InitializeSilent reports nothing and
            // Initialize sends a single whole-object change afterwards.
            m_Show = master.Show;
            m_Quality = master.Quality;
            m_ColId = master.ColId;
            m_DiagramSize = master.DiagramSize;
            m_MinDiagramSize = master.MinDiagramSize;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            // Each value is read straight into its field; this runs only for objects that
            // LoadListFrom has just created.
            XmlUtilities.ReadSubnode(rootNode, NODE_SHOW, out m_Show);
            XmlUtilities.ReadSubnode(rootNode, NODE_QUALITY, out m_Quality);
            XmlUtilities.ReadSubnode(rootNode, NODE_COLID, out m_ColId);
            XmlUtilities.ReadSubnode(rootNode, NODE_DIAGRAMSIZE, out m_DiagramSize);
            XmlUtilities.ReadSubnode(rootNode, NODE_MINDIAGRAMSIZE, out m_MinDiagramSize);
        }
    }
}
