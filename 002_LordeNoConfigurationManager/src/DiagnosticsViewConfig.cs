using System;
using System.Collections.Generic;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;
using System.Xml;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Implementation of IDiagnosticsViewConfig
    /// </summary>
    public class DiagnosticsViewConfig : ConfigurationBase, IDiagnosticsViewConfig
    {
        // ======
        // Fields
        private static readonly Source s_Log = new Source("Configuration.Manager.DiagnosticsViewConfig");

        // xml nodes
        private const string NODE_ROOT = "DiagnosticsView";
        // --------
        private const string NODE_SELECTEDTAB = "SelectedTab";
        /// <summary>
        /// Int32.MinValue marks a tab that was never selected or loaded; it is saved as is when
        /// unchanged.
        /// </summary>
        private int m_SelectedTab;


        /// <summary>
        /// static method to load a list of configurations from XmlNode
        /// </summary>
        /// <param name="parentNode">parent xml node</param>
        /// <param name="changedCallback">callback of configuration changed event</param>
        public new static List<IDiagnosticsViewConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            // Matching nodes are loaded silently into independent objects; no match gives an empty
            // list.
            List<IDiagnosticsViewConfig> returnList = new List<IDiagnosticsViewConfig>();
            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);
            foreach (XmlNode xmlNode in nodeList)
            {
                DiagnosticsViewConfig l_conf = new DiagnosticsViewConfig(changedCallback);
                l_conf.LoadFromInternal(xmlNode);
                returnList.Add(l_conf);
            }
            return returnList;
        }


        /// <summary>
        /// constructor creating empty object
        /// </summary>
        /// <param name="changedCallback">callback of configuration changed event</param>
        public DiagnosticsViewConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            // initialize fields
            m_SelectedTab = Int32.MinValue;
            // Both child configs share this object's callback, so their changes reach the same
            // listeners.
            DiagnosticsViewTableConfig = new DiagnosticsViewTableConfig(changedCallback);
            DiagnosticsViewCompareTrendConfig = new DiagnosticsViewCompareTrendConfig(changedCallback);
        }


        /// <summary>
        /// constructor copying from master
        /// </summary>
        /// <param name="master">configuration to be copied</param>
        /// <param name="changedCallback">callback of configuration changed event</param>
        public DiagnosticsViewConfig(IDiagnosticsViewConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            // The chained constructor has already created both children, which InitializeSilent
            // then fills in place.
            InitializeSilent(master);
        }


        /// <summary>
        /// load from xml and fire confguration changed event
        /// </summary>
        /// <param name="parentNode">parent xml node</param>
        public void LoadFrom(XmlNode parentNode)
        {
            LoadFromSilent(parentNode);
            // Children are loaded silently too, so the whole tree raises this single event.
            Changed();
        }


        /// <summary>
        /// load from xml
        /// </summary>
        /// <param name="parentNode">parent xml node</param>
        public void LoadFromSilent(XmlNode parentNode)
        {
            // The DiagnosticsView element is required; the child elements below it are looked up
            // the same way by the children.
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(rootNode);
        }


        /// <summary>
        /// save configuration as XmlElement to given parent node
        /// </summary>
        /// <param name="parentNode">xml parent node (that will be used when creating own XmlElement)</param>
        public void SaveTo(XmlNode parentNode)
        {
            // create an own node
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            // add subnodes (leafs)
            XmlUtilities.AppendNode(rootNode, NODE_SELECTEDTAB, SelectedTab);

            // save subitems of type IDiagnosticsViewTableConfig
            ((DiagnosticsViewTableConfig)DiagnosticsViewTableConfig).SaveTo(rootNode);

            // save subitems of type IDiagnosticsViewCompareTrendConfig
            ((DiagnosticsViewCompareTrendConfig)DiagnosticsViewCompareTrendConfig).SaveTo(rootNode);
        }

        /// <summary>
        /// gets or sets the SelectedTab value, fires 'Changed' event upon modification
        /// </summary>
        /// <value>index of the selected tab</value>
        public int SelectedTab
        {
            get { return m_SelectedTab; }
            set
            {
                // An unchanged index raises no event.
                if (m_SelectedTab == value) return;
                var oldValue = m_SelectedTab;
                m_SelectedTab = value;
                Changed(NODE_SELECTEDTAB, oldValue, value);
            }
        }


        /// <summary>
        /// Gets IDiagnosticsViewTableConfig
        /// </summary>
        public IDiagnosticsViewTableConfig DiagnosticsViewTableConfig { get; private set; }

        
        /// <summary>
        /// Gets IDiagnosticsViewCompareTrendConfig
        /// </summary>
        public IDiagnosticsViewCompareTrendConfig DiagnosticsViewCompareTrendConfig { get; private set; }


        /// <summary>
        /// Initialize via master and fire configuration changed event
        /// </summary>
        /// <param name="master">configuration to be copied</param>
        public void Initialize(IDiagnosticsViewConfig master)
        {
            InitializeSilent(master);
            Changed();
        }


        /// <summary>
        /// Initialize via master - silent, without firing configuration changed event
        /// </summary>
        /// <param name="master">configuration to be copied</param>
        public void InitializeSilent(IDiagnosticsViewConfig master)
        {
            // Children are copied into their existing instances, so references to
            // DiagnosticsViewTableConfig and DiagnosticsViewCompareTrendConfig stay valid.
            m_SelectedTab = master.SelectedTab;
            ((DiagnosticsViewTableConfig)DiagnosticsViewTableConfig).InitializeSilent(master.DiagnosticsViewTableConfig);
            ((DiagnosticsViewCompareTrendConfig)DiagnosticsViewCompareTrendConfig).InitializeSilent(master.DiagnosticsViewCompareTrendConfig);
        }


        /// <summary>
        /// loads internal from given node
        /// </summary>
        /// <param name="rootNode">root node</param>
        private void LoadFromInternal(XmlNode rootNode)
        {
            // set all fields according subnodes of root node (if node not exist, a default value is set)
            XmlUtilities.ReadSubnode(rootNode, NODE_SELECTEDTAB, out m_SelectedTab);

            ((DiagnosticsViewTableConfig)DiagnosticsViewTableConfig).LoadFromSilent(rootNode);
            ((DiagnosticsViewCompareTrendConfig)DiagnosticsViewCompareTrendConfig).LoadFromSilent(rootNode);
        }
    }
}
