using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Implementation of IDiagnosticsViewCompareTrendConfig
    /// </summary>
    public class DiagnosticsViewCompareTrendConfig : ConfigurationBase, IDiagnosticsViewCompareTrendConfig
    {
        // ======
        // Fields
        private static readonly Source s_Log = new Source("Configuration.Manager.DiagnosticsViewCompareTrendConfig");

        // xml nodes
        private const string NODE_ROOT = "DiagnosticsViewCompareTrend";
        // --------
        private const string NODE_ISINSPECTIONEXPANDED = "IsInspectionExpanded";
        /// <summary>
        /// Defaults to false in the constructor; LoadFromInternal overwrites it with whatever
        /// ReadSubnode yields, including its default when the node is absent.
        /// </summary>
        private bool m_IsInspectionExpanded;
        // --------
        private const string NODE_ISCONFIGURATIONEXPANDED = "IsConfigurationExpanded";
        private bool m_IsConfigurationExpanded;
        // --------
        private const string NODE_ACTIVECHANNELS = "ActiveChannels";
        /// <summary>
        /// Starts as string.Empty rather than null, so a fresh object compares and saves without a
        /// null channel string.
        /// </summary>
        private string m_ActiveChannels;

        /// <summary>
        /// Diagrams are owned by this object; every diagram is created with this object's
        /// ChangedCallback, so a change inside a diagram reaches the same listeners as a change
        /// here.
        /// </summary>
        private List<ICompareTrendDiagramConfig> m_Diagrams;


        /// <summary>
        /// static method to load a list of configurations from XmlNode
        /// </summary>
        /// <param name="parentNode">parent xml node</param>
        /// <param name="changedCallback">callback of configuration changed event</param>
        public new static List<IDiagnosticsViewCompareTrendConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            // Returns an empty list when the parent holds no matching nodes; every match yields
            // its own object, so duplicates produce duplicate entries.
            List<IDiagnosticsViewCompareTrendConfig> returnList = new List<IDiagnosticsViewCompareTrendConfig>();
            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);
            foreach (XmlNode xmlNode in nodeList)
            {
                DiagnosticsViewCompareTrendConfig l_conf = new DiagnosticsViewCompareTrendConfig(changedCallback);
                // LoadFromInternal is used instead of LoadFrom, so building the list fires no
                // Changed event per entry.
                l_conf.LoadFromInternal(xmlNode);
                returnList.Add(l_conf);
            }
            return returnList;
        }


        /// <summary>
        /// constructor creating empty object
        /// </summary>
        /// <param name="changedCallback">callback of configuration changed event</param>
        public DiagnosticsViewCompareTrendConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            // initialize fields
            m_IsInspectionExpanded = false;
            m_IsConfigurationExpanded = false;
            m_ActiveChannels = string.Empty;
            m_Diagrams = new List<ICompareTrendDiagramConfig>();
        }


        /// <summary>
        /// constructor copying from master
        /// </summary>
        /// <param name="master">configuration to be copied</param>
        /// <param name="changedCallback">callback of configuration changed event</param>
        public DiagnosticsViewCompareTrendConfig(IDiagnosticsViewCompareTrendConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            // Copies silently because the object is still being constructed; listeners get no
            // event for its initial state.
            InitializeSilent(master);
        }


        /// <summary>
        /// load from xml and fire confguration changed event
        /// </summary>
        /// <param name="parentNode">parent xml node</param>
        public void LoadFrom(XmlNode parentNode)
        {
            // The event fires only after every field and diagram is loaded, so listeners never see
            // a half-loaded state.
            LoadFromSilent(parentNode);
            Changed();
        }


        /// <summary>
        /// load from xml
        /// </summary>
        /// <param name="parentNode">parent xml node</param>
        public void LoadFromSilent(XmlNode parentNode)
        {
            // GetRequiredSubnode is used here, unlike the optional reads in LoadFromInternal, so
            // the root element must exist under the parent.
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
            XmlUtilities.AppendNode(rootNode, NODE_ISINSPECTIONEXPANDED, IsInspectionExpanded);
            XmlUtilities.AppendNode(rootNode, NODE_ISCONFIGURATIONEXPANDED, IsConfigurationExpanded);
            // Leaves are written in the same order LoadFromInternal reads them; diagrams follow as
            // sibling elements under the same root.
            XmlUtilities.AppendNode(rootNode, NODE_ACTIVECHANNELS, ActiveChannels);

            // save subitems of type ICompareTrendDiagramConfig
            foreach (CompareTrendDiagramConfig config in Diagrams)
            {
                // Each diagram is cast to CompareTrendDiagramConfig by the foreach; an entry of
                // another ICompareTrendDiagramConfig type would throw InvalidCastException here.
                config.SaveTo(rootNode);
            }
        }


        /// <summary>
        /// gets or sets the IsInspectionExpanded value, fires 'Changed' event upon modification
        /// </summary>
        /// <value>true or false</value>
        public bool IsInspectionExpanded
        {
            get { return m_IsInspectionExpanded; }
            set
            {
                // Setting an equal value returns early, so no event fires for a no-op assignment.
                if (m_IsInspectionExpanded == value) return;
                var oldValue = m_IsInspectionExpanded;
                m_IsInspectionExpanded = value;
                Changed(NODE_ISINSPECTIONEXPANDED, oldValue, value);
            }
        }


        /// <summary>
        /// gets or sets the IsConfigurationExpanded value, fires 'Changed' event upon modification
        /// </summary>
        /// <value>true or false</value>
        public bool IsConfigurationExpanded
        {
            get { return m_IsConfigurationExpanded; }
            set
            {
                if (m_IsConfigurationExpanded == value) return;
                var oldValue = m_IsConfigurationExpanded;
                m_IsConfigurationExpanded = value;
                Changed(NODE_ISCONFIGURATIONEXPANDED, oldValue, value);
            }
        }


        /// <summary>
        /// gets or sets the ActiveChannels value, fires 'Changed' event upon modification
        /// </summary>
        /// <value>the active channels</value>
        public string ActiveChannels 
        {
            get { return m_ActiveChannels; }
            set
            {
                // Compared with string equality, so assigning an equal string from a different
                // instance fires no event.
                if (m_ActiveChannels == value) return;
                var oldValue = m_ActiveChannels;
                m_ActiveChannels = value;
                Changed(NODE_ACTIVECHANNELS, oldValue, value);
            }
        }

        
        /// <summary>
        /// gets the collection of diagrams
        /// </summary>
        public IList<ICompareTrendDiagramConfig> Diagrams
        {
            // Callers get a read-only wrapper; changes must go through AddNewDiagram,
            // DeleteDiagram or ClearDiagrams so that each one is reported.
            get { return m_Diagrams.AsReadOnly(); }
        }


        /// <summary>
        /// adds a new diagram and fires 'Changed' event
        /// </summary>
        /// <returns>the new diagram instance</returns>
        public ICompareTrendDiagramConfig AddNewDiagram()
        {
            ICompareTrendDiagramConfig config = new CompareTrendDiagramConfig(ChangedCallback);
            m_Diagrams.Add(config);
            // Collection changes are reported with the method name as key and null old and new
            // values.
            Changed("AddNewDiagram", null, null);

            return config;
        }


        /// <summary>
        /// adds a new diagram creating a copy of a master and fires 'Changed' event
        /// </summary>
        /// <param name="master">master configuration</param>
        /// <returns>the new diagram instance</returns>
        public ICompareTrendDiagramConfig AddNewDiagram(ICompareTrendDiagramConfig master)
        {
            // The new diagram is a copy of master with this object's callback, so later edits to
            // master do not reach this list.
            ICompareTrendDiagramConfig config = new CompareTrendDiagramConfig(master, ChangedCallback);
            m_Diagrams.Add(config);
            Changed("AddNewDiagram", null, null);

            return config;
        }


        /// <summary>
        /// deletes a diagram and fires 'Changed' event
        /// </summary>
        /// <param name="compareTrendDiagramConfig">the instance to be deleted</param>
        /// <returns>true if the instance was deleted</returns>
        public bool DeleteDiagram(ICompareTrendDiagramConfig compareTrendDiagramConfig)
        {
            bool ret = m_Diagrams.Remove(compareTrendDiagramConfig);
            // Changed fires even when Remove returns false and nothing was removed.
            Changed("DeleteDiagram", null, null);

            return ret;
        }


        /// <summary>
        /// clears all diagrams and fires 'Changed' event
        /// </summary>
        public void ClearDiagrams()
        {
            m_Diagrams.Clear();
            // Fires even when the list was already empty.
            Changed("ClearDiagrams", null, null);
        }


        /// <summary>
        /// Initialize via master and fire configuration changed event
        /// </summary>
        /// <param name="master">configuration to be copied</param>
        public void Initialize(IDiagnosticsViewCompareTrendConfig master)
        {
            // Copies first and then raises one general Changed event instead of one per field.
            InitializeSilent(master);
            Changed();
        }


        /// <summary>
        /// Initialize via master - silent, without firing configuration changed event
        /// </summary>
        /// <param name="master">configuration to be copied</param>
        public void InitializeSilent(IDiagnosticsViewCompareTrendConfig master)
        {
            // Fields are written directly, bypassing the property setters, so no per-field events
            // fire during the copy.
            m_IsInspectionExpanded = master.IsInspectionExpanded;
            m_IsConfigurationExpanded = master.IsConfigurationExpanded;
            m_ActiveChannels = master.ActiveChannels;
            // A new list replaces the old one, so any read-only wrapper obtained earlier from
            // Diagrams still shows the old diagrams.
            m_Diagrams = new List<ICompareTrendDiagramConfig>();
            foreach (ICompareTrendDiagramConfig config in master.Diagrams)
            {
                // Each diagram is deep-copied with this object's callback so the copy does not
                // share diagram instances with master.
                ICompareTrendDiagramConfig newConfig = new CompareTrendDiagramConfig(config, ChangedCallback);
                m_Diagrams.Add(newConfig);
            }
        }


        /// <summary>
        /// loads internal from given node
        /// </summary>
        /// <param name="rootNode">root node</param>
        private void LoadFromInternal(XmlNode rootNode)
        {
            // set all fields according subnodes of root node (if node not exist, a default value is set)

            XmlUtilities.ReadSubnode(rootNode, NODE_ISINSPECTIONEXPANDED, out m_IsInspectionExpanded);
            XmlUtilities.ReadSubnode(rootNode, NODE_ISCONFIGURATIONEXPANDED, out m_IsConfigurationExpanded);
            // Each ReadSubnode falls back to a default when its node is absent, so older XML
            // without a leaf still loads.
            XmlUtilities.ReadSubnode(rootNode, NODE_ACTIVECHANNELS, out m_ActiveChannels);

            // load all types of type ICompareTrendDiagramConfig
            m_Diagrams = CompareTrendDiagramConfig.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
