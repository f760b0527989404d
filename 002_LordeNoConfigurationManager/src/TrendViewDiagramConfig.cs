/*
 * Holds the settings of one trend diagram and moves them to and from a TrendDiagram XML element.
 * The settings are visibility, name, size, minimum size, position, a list of series configurations
 * and one Y axis configuration. Scalars are stored as child elements read and written through
 * XmlUtilities, while series and the Y axis save and load their own sub-elements inside the same
 * element. Setters and series operations raise change notifications through the base class. The
 * Silent load and copy paths assign fields directly, and LoadFrom and Initialize add one Changed
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using GardeVik.Tools.TraceLog;

using LordeNo.Configuration.Contracts;


namespace LordeNo.Configuration.Manager
{
    public class TrendViewDiagramConfig : ConfigurationBase, ITrendViewDiagramConfig
    {
        private const string NODE_ROOT = "TrendDiagram";

        private const string NODE_ISVISIBLE = "IsVisible";

        private const string NODE_DIAGRAMNAME = "DiagramName";
        private const string NODE_DIAGRAMSIZE = "DiagramSize";
        private const string NODE_MINDIAGRAMSIZE = "MinDiagramSize";
        private const string NODE_POSITION = "Position";

        private static readonly Source s_Log = new Source("Configuration.Manager.TrendViewDiagramConfig");

        private bool m_IsVisible;
        private string m_DiagramName;
        private double m_DiagramSize;
        private double m_MinDiagramSize;
        private uint m_Position;
        /// <summary>
        /// Exposed only through the read-only Series wrapper, so changes go through AddNewSerie,
        /// DeleteSerie and ClearSeries, which raise a change.
        /// </summary>
        private List<IDiagramSeriesConfig> m_Series;

        /// <summary>
        /// Reads every TrendDiagram child of parentNode, in document order, into a new instance
        /// that shares changedCallback; no matches give an empty list.
        /// </summary>
        public static List<ITrendViewDiagramConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<ITrendViewDiagramConfig> list = new List<ITrendViewDiagramConfig>();

            XmlNodeList xmlNodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);
            foreach (XmlNode node in xmlNodeList)
            {
                var traceViewDiagramConfig = new TrendViewDiagramConfig(changedCallback);
                traceViewDiagramConfig.LoadFromInternal(node);

                list.Add(traceViewDiagramConfig);
            }

            return list;
        }

        /// <summary>
        /// Defaults are hidden, an empty name, both sizes NaN, position 0 and no series. YAxis is
        /// created here once; copy and load fill it in place rather than replacing it, so it is
        /// never null.
        /// </summary>
        public TrendViewDiagramConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_IsVisible = false;
            m_DiagramName = String.Empty;
            m_DiagramSize = double.NaN;
            m_MinDiagramSize = double.NaN;
            m_Position = 0;
            m_Series = new List<IDiagramSeriesConfig>();
            YAxis = new DiagramYAxisConfig(changedCallback);
        }

        public TrendViewDiagramConfig(ITrendViewDiagramConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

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

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);
            // Each scalar gets its own child element. A null or empty DiagramName is written as an
            // empty element and reads back as "", so null does not survive a save and load.
            XmlUtilities.AppendNode(rootNode, NODE_ISVISIBLE, IsVisible);
            XmlUtilities.AppendNode(rootNode, NODE_DIAGRAMNAME, DiagramName);
            // Sizes are written in invariant culture, so NaN becomes "NaN" and 0.5 becomes "0.5",
            // and ReadSubnode parses both back.
            XmlUtilities.AppendNode(rootNode, NODE_DIAGRAMSIZE, DiagramSize);
            XmlUtilities.AppendNode(rootNode, NODE_MINDIAGRAMSIZE, MinDiagramSize);
            XmlUtilities.AppendNode(rootNode, NODE_POSITION, Position);

            // The cast needs each entry to be a DiagramSeriesConfig, which is the type AddNewSerie
            // and InitializeSilent create.
            foreach (var diagramSerieConfig in Series)
            {
                ((DiagramSeriesConfig)diagramSerieConfig).SaveTo(rootNode);
            }

            ((DiagramYAxisConfig)YAxis).SaveTo(rootNode);
        }

        public bool IsVisible
        {
            get { return m_IsVisible; }
            set
            {
                if (m_IsVisible == value)
                {
                    return;
                }

                bool oldValue = m_IsVisible;
                m_IsVisible = value;
                Changed(NODE_ISVISIBLE, oldValue, value);
            }
        }

        public string DiagramName
        {
            get { return m_DiagramName; }
            set
            {
                // String == compares content, so null and "" count as different values and
                // switching between them raises a change.
                if (m_DiagramName == value)
                {
                    return;
                }

                string oldValue = m_DiagramName;
                m_DiagramName = value;
                Changed(NODE_DIAGRAMNAME, oldValue, value);
            }
        }

        public double DiagramSize
        {
            get { return m_DiagramSize; }
            set
            {
                // NaN never equals itself, so assigning NaN while the size is already NaN passes
                // this check and still raises a change.
                if (m_DiagramSize == value)
                {
                    return;
                }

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
                if (m_MinDiagramSize == value)
                {
                    return;
                }

                double oldValue = m_MinDiagramSize;
                m_MinDiagramSize = value;
                Changed(NODE_MINDIAGRAMSIZE, oldValue, value);
            }
        }

        public uint Position
        {
            get { return m_Position; }
            set
            {
                if (m_Position == value)
                {
                    return;
                }

                uint oldValue = m_Position;
                m_Position = value;
                Changed(NODE_POSITION, oldValue, value);
            }
        }

        public IList<IDiagramSeriesConfig> Series
        {
            get { return m_Series.AsReadOnly(); }
        }

        public IDiagramYAxisConfig YAxis { get; private set; }

        public IDiagramSeriesConfig AddNewSerie()
        {
            IDiagramSeriesConfig diagramSerieConfig = new DiagramSeriesConfig(ChangedCallback);
            m_Series.Add(diagramSerieConfig);

            Changed("AddNewSerie", null, null);

            return diagramSerieConfig;
        }

        public IDiagramSeriesConfig AddNewSerie(IDiagramSeriesConfig master)
        {
            IDiagramSeriesConfig diagramSerieConfig = new DiagramSeriesConfig(master, ChangedCallback);
            m_Series.Add(diagramSerieConfig);

            Changed("AddNewSerie", null, null);

            return diagramSerieConfig;
        }

        /// <summary>
        /// Returns false when the series is not found, and Changed is raised either way.
        /// </summary>
        public bool DeleteSerie(IDiagramSeriesConfig diagramSeriesConfig)
        {
            bool ret = m_Series.Remove(diagramSeriesConfig);

            Changed("DeleteSerie", null, null);

            return ret;
        }

        public void ClearSeries()
        {
            m_Series.Clear();

            Changed("ClearSeries", null, null);
        }

        public void Initialize(ITrendViewDiagramConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// Scalars are copied by value and series are deep-copied with this object's
        /// ChangedCallback. The existing YAxis object is overwritten in place, so references to it
        /// held elsewhere still point at the live axis.
        /// </summary>
        public void InitializeSilent(ITrendViewDiagramConfig master)
        {
            m_IsVisible = master.IsVisible;
            m_DiagramName = master.DiagramName;
            m_DiagramSize = master.DiagramSize;
            m_MinDiagramSize = master.MinDiagramSize;
            m_Position = master.Position;

            m_Series = new List<IDiagramSeriesConfig>();
            foreach (var diagramSerieConfig in master.Series)
            {
                IDiagramSeriesConfig oneSerie = new DiagramSeriesConfig(diagramSerieConfig, ChangedCallback);
                m_Series.Add(oneSerie);
            }

            ((DiagramYAxisConfig)YAxis).InitializeSilent(master.YAxis);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            // Each scalar element must exist exactly once under rootNode, or GetRequiredSubnode
            // throws ArgumentException. Fields are set through out parameters, so no per-field
            // change is raised.
            XmlUtilities.ReadSubnode(rootNode, NODE_ISVISIBLE, out m_IsVisible);

            XmlUtilities.ReadSubnode(rootNode, NODE_DIAGRAMNAME, out m_DiagramName);
            XmlUtilities.ReadSubnode(rootNode, NODE_DIAGRAMSIZE, out m_DiagramSize);
            XmlUtilities.ReadSubnode(rootNode, NODE_MINDIAGRAMSIZE, out m_MinDiagramSize);
            // Parsed as uint, so negative text such as "-1" throws OverflowException.
            XmlUtilities.ReadSubnode(rootNode, NODE_POSITION, out m_Position);

            // The series list is rebuilt from scratch, while the Y axis keeps its object and loads
            // its values from this same element.
            m_Series = DiagramSeriesConfig.LoadListFrom(rootNode, ChangedCallback);
            ((DiagramYAxisConfig)YAxis).LoadFromSilent(rootNode);
        }
    }
}
