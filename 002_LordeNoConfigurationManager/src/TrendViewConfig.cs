/*
 * Holds the stored state of a trend view and moves it to and from a LordeNoTrendView XML element
 * that carries a Version attribute. That state is an ordered list of diagram configurations plus
 * two expansion flags. Loading goes through LoadFromInternal, which checks the version first, then
 * reads the flags, then rebuilds the diagram list from the TrendDiagram children. Saving writes
 * the version, the diagrams and then the flags. Setters and list operations report through the
 * base class Changed calls. The Silent load and copy methods assign fields directly, and their
 * non-silent wrappers add a single Changed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using GardeVik.Tools.TraceLog;

using LordeNo.Configuration.Contracts;


namespace LordeNo.Configuration.Manager
{
    public class TrendViewConfig : ConfigurationBase, ITrendViewConfig
    {
        private const string NODE_ROOT = "LordeNoTrendView";
        private const string ATTR_VERSION = "Version";

        private const string NODE_ISINSPECTIONEXPANDED = "IsInspectionExpanded";
        private const string NODE_ISCONFIGURATIONEXPANDED = "IsConfigurationExpanded";

        private static readonly Source s_Log = new Source("Configuration.Manager.TrendViewConfig");
        /// <summary>
        /// Format version written on save and compared on load: files with a higher version are
        /// rejected, and lower ones are read with a warning.
        /// </summary>
        private static readonly Version TheVersion = new Version(1, 35, 4);

        /// <summary>
        /// Outside code sees this list only through the read-only TrendViewDiagramConfigs wrapper,
        /// so adds, removals and clears must go through the methods below, which raise a change.
        /// </summary>
        private List<ITrendViewDiagramConfig> m_TrendViewDiagramConfigs;

        private bool m_IsInspectionExpanded;
        private bool m_IsConfigurationExpanded;

        /// <summary>
        /// Reads every LordeNoTrendView child of parentNode into a new instance that shares
        /// changedCallback. Zero matches give an empty list, and unlike LoadFromSilent any number
        /// of matches is accepted.
        /// </summary>
        public static List<ITrendViewConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<ITrendViewConfig> list = new List<ITrendViewConfig>();

            XmlNodeList xmlNodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);
            foreach (XmlNode node in xmlNodeList)
            {
                var trendViewConfig = new TrendViewConfig(changedCallback);
                trendViewConfig.LoadFromInternal(node);

                list.Add(trendViewConfig);
            }

            return list;
        }

        public TrendViewConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_TrendViewDiagramConfigs = new List<ITrendViewDiagramConfig>();

            m_IsInspectionExpanded = false;
            m_IsConfigurationExpanded = false;
        }

        public TrendViewConfig(ITrendViewConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        /// <summary>
        /// Loads without per-field notifications, then raises one Changed after all fields are in
        /// place.
        /// </summary>
        public void LoadFrom(XmlNode parentNode)
        {
            LoadFromSilent(parentNode);
            Changed();
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            // Throws ArgumentException unless parentNode has exactly one LordeNoTrendView child;
            // two such children fail with "found 2".
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(rootNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);
            // Written as an attribute such as Version="1.35.4", which LoadFromInternal reads back
            // before anything else.
            XmlUtilities.AppendAttribute(rootNode, ATTR_VERSION, TheVersion.ToString());

            // The cast holds because each diagram in the list is created as a
            // TrendViewDiagramConfig, either in this class or by
            // TrendViewDiagramConfig.LoadListFrom.
            foreach (var traceViewDiagramConfig in TrendViewDiagramConfigs)
            {
                ((TrendViewDiagramConfig)traceViewDiagramConfig).SaveTo(rootNode);
            }

            // The flags come after the diagrams, but reading looks them up by name, so loading
            // does not depend on this order.
            XmlUtilities.AppendNode(rootNode, NODE_ISINSPECTIONEXPANDED, IsInspectionExpanded);
            XmlUtilities.AppendNode(rootNode, NODE_ISCONFIGURATIONEXPANDED, IsConfigurationExpanded);
        }

        public IList<ITrendViewDiagramConfig> TrendViewDiagramConfigs
        {
            // AsReadOnly wraps the current list object, so a wrapper taken before InitializeSilent
            // or a load replaces the list still shows the old one.
            get { return m_TrendViewDiagramConfigs.AsReadOnly(); }
        }

        public bool IsInspectionExpanded
        {
            get { return m_IsInspectionExpanded; }
            set
            {
                if (m_IsInspectionExpanded == value)
                {
                    return;
                }

                bool oldValue = m_IsInspectionExpanded;
                m_IsInspectionExpanded = value;
                Changed(NODE_ISINSPECTIONEXPANDED, oldValue, value);
            }
        }

        public bool IsConfigurationExpanded
        {
            get { return m_IsConfigurationExpanded; }
            set
            {
                if (m_IsConfigurationExpanded == value)
                {
                    return;
                }

                bool oldValue = m_IsConfigurationExpanded;
                m_IsConfigurationExpanded = value;
                Changed(NODE_ISCONFIGURATIONEXPANDED, oldValue, value);
            }
        }

        /// <summary>
        /// The new diagram reports its own edits through this object's ChangedCallback; the add
        /// itself is reported under the method name with null old and new values.
        /// </summary>
        public ITrendViewDiagramConfig AddNewTrendViewDiagramConfig()
        {
            ITrendViewDiagramConfig traceViewDiagramConfig = new TrendViewDiagramConfig(ChangedCallback);
            m_TrendViewDiagramConfigs.Add(traceViewDiagramConfig);

            Changed("AddNewTrendViewDiagramConfig", null, null);

            return traceViewDiagramConfig;
        }

        public ITrendViewDiagramConfig AddNewTrendViewDiagramConfig(ITrendViewDiagramConfig master)
        {
            ITrendViewDiagramConfig traceViewDiagramConfig = new TrendViewDiagramConfig(master, ChangedCallback);
            m_TrendViewDiagramConfigs.Add(traceViewDiagramConfig);

            Changed("AddNewTrendViewDiagramConfig", null, null);

            return traceViewDiagramConfig;
        }

        /// <summary>
        /// Returns false when the item is not in the list, and Changed is raised in that case too.
        /// </summary>
        public bool DeleteTrendViewDiagramConfig(ITrendViewDiagramConfig trendViewDiagramConfig)
        {
            bool ret = m_TrendViewDiagramConfigs.Remove(trendViewDiagramConfig);

            Changed("DeleteTrendViewDiagramConfig", null, null);

            return ret;
        }

        public void ClearTrendViewDiagramConfigs()
        {
            m_TrendViewDiagramConfigs.Clear();

            Changed("ClearTrendViewDiagramConfigs", null, null);
        }

        public void Initialize(ITrendViewConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// Deep copy: each diagram of master is cloned with this object's ChangedCallback, so later
        /// edits on the copies report here and not to master's owner.
        /// </summary>
        public void InitializeSilent(ITrendViewConfig master)
        {
            m_TrendViewDiagramConfigs = new List<ITrendViewDiagramConfig>();
            foreach (var traceViewDiagramConfig in master.TrendViewDiagramConfigs)
            {
                var diagramConfig = new TrendViewDiagramConfig(traceViewDiagramConfig, ChangedCallback);
                m_TrendViewDiagramConfigs.Add(diagramConfig);
            }

            m_IsInspectionExpanded = master.IsInspectionExpanded;
            m_IsConfigurationExpanded = master.IsConfigurationExpanded;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            // Parses text such as "1.35.3" and compares components left to right, so 1.35.3 counts
            // as older and 1.36.0 as newer than 1.35.4.
            Version actualVersion = new Version(rootNode.Attributes[ATTR_VERSION].Value);

            // A newer file is logged and rejected with IOException before any field is assigned,
            // so the object keeps its previous state.
            if (actualVersion > TheVersion)
            {
                string txt = string.Format("Load - Version {0} in XML is newer than expected version {1}, give up",
                    actualVersion.ToString(), TheVersion.ToString());
                s_Log.LogError(txt);
                throw new System.IO.IOException(txt);
            }
            if (actualVersion < TheVersion)
            {
                string txt = string.Format("Load - Version {0} in XML is older than expected Version {1}.",
                    actualVersion.ToString(), TheVersion.ToString());
                s_Log.LogWarning(txt);
            }

            // Out parameters fill the fields directly and bypass the setters, so no per-field
            // change is raised; a missing flag element makes GetRequiredSubnode throw
            // ArgumentException.
            XmlUtilities.ReadSubnode(rootNode, NODE_ISINSPECTIONEXPANDED, out m_IsInspectionExpanded);
            XmlUtilities.ReadSubnode(rootNode, NODE_ISCONFIGURATIONEXPANDED, out m_IsConfigurationExpanded);

            // Replaces the list with freshly loaded diagrams; an element with no TrendDiagram
            // children yields an empty list.
            m_TrendViewDiagramConfigs = TrendViewDiagramConfig.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
