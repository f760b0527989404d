using System;
using System.Collections.Generic;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;
using System.Xml;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Implementation of IBarQuality
    /// </summary>
    public class BarQuality : ConfigurationBase, IBarQuality
    {
        // ======
        // Fields

        private static readonly Source s_Log = new Source("Configuration.Manager.BarQuality");

        // xml nodes
        private const string NODE_ROOT = "BarQuality";
        
        /// <summary>
        /// Ranges are owned by this object and are created with its ChangedCallback, so edits
        /// inside a range reach the same listeners.
        /// </summary>
        private List<IQualityRange> m_BarRanges;


        /// <summary>
        /// static method to load a list of configurations from XmlNode
        /// </summary>
        /// <param name="parentNode">parent xml node</param>
        /// <param name="changedCallback">callback of configuration changed event</param>
        public new static List<IBarQuality> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            // An empty list results when the parent holds no BarQuality nodes; each node is loaded
            // silently.
            List<IBarQuality> returnList = new List<IBarQuality>();
            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);
            foreach (XmlNode xmlNode in nodeList)
            {
                BarQuality l_conf = new BarQuality(changedCallback);
                l_conf.LoadFromInternal(xmlNode);
                returnList.Add(l_conf);
            }
            return returnList;
        }


        /// <summary>
        /// constructor creating empty object
        /// </summary>
        /// <param name="changedCallback">callback of configuration changed event</param>
        public BarQuality(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            // initialize fields
            m_BarRanges = new List<IQualityRange>();
        }


        /// <summary>
        /// constructor copying from master
        /// </summary>
        /// <param name="master">configuration to be copied</param>
        /// <param name="changedCallback">callback of configuration changed event</param>
        public BarQuality(IBarQuality master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            // Copies silently so construction fires no event.
            InitializeSilent(master);
        }


        /// <summary>
        /// load from xml and fire confguration changed event
        /// </summary>
        /// <param name="parentNode">parent xml node</param>
        public void LoadFrom(XmlNode parentNode)
        {
            LoadFromSilent(parentNode);
            Changed();
        }


        /// <summary>
        /// load from xml
        /// </summary>
        /// <param name="parentNode">parent xml node</param>
        public void LoadFromSilent(XmlNode parentNode)
        {
            // The BarQuality element is required; with no range nodes inside it, the load yields
            // an empty list.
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

            // save subitems of type IQualityRange
            foreach (QualityRange barRange in BarRanges)
            {
                // The foreach casts each range to QualityRange; a range of another IQualityRange
                // type would throw InvalidCastException here.
                barRange.SaveTo(rootNode);
            }
        }


        /// <summary>
        /// gets the collection of quality ranges
        /// </summary>
        public IList<IQualityRange> BarRanges
        {
            // Read-only wrapper; range changes must go through the Add, Delete and Clear methods
            // so they are reported.
            get { return m_BarRanges.AsReadOnly(); }
        }


        /// <summary>
        /// adds a new quality range and fires 'Changed' event
        /// </summary>
        /// <returns>the new quality range instance</returns>
        public IQualityRange AddNewBarRange()
        {
            IQualityRange barRange = new QualityRange(ChangedCallback);
            m_BarRanges.Add(barRange);
            // The key is the method name and old and new are null, because no single value
            // changed.
            Changed("AddNewBarRange", null, null);

            return barRange;
        }


        /// <summary>
        /// adds a new quality range creating a copy of a master and fires 'Changed' event
        /// </summary>
        /// <param name="master">master configuration</param>
        /// <returns>the new quality range instance</returns>
        public IQualityRange AddNewBarRange(IQualityRange master)
        {
            // Copies master with this object's callback; master and the new range stay
            // independent.
            IQualityRange barRange = new QualityRange(master, ChangedCallback);
            m_BarRanges.Add(barRange);
            Changed("AddNewBarRange", null, null);

            return barRange;
        }


        /// <summary>
        /// deletes a quality range and fires 'Changed' event
        /// </summary>
        /// <param name="qualityRange">the instance to be deleted</param>
        /// <returns>true if the instance was deleted</returns>
        public bool DeleteBarRange(IQualityRange qualityRange)
        {
            bool ret = m_BarRanges.Remove(qualityRange);
            // Fires even when the range was not found and Remove returned false.
            Changed("DeleteBarRange", null, null);

            return ret;
        }


        /// <summary>
        /// clears all quality ranges and fires 'Changed' event
        /// </summary>
        public void ClearBarRanges()
        {
            m_BarRanges.Clear();
            // Fires even if the list was already empty.
            Changed("ClearBarRanges", null, null);
        }


        /// <summary>
        /// Initialize via master and fire configuration changed event
        /// </summary>
        /// <param name="master">configuration to be copied</param>
        public void Initialize(IBarQuality master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// Initialize via master - silent, without firing configuration changed event
        /// </summary>
        /// <param name="master">configuration to be copied</param>
        public void InitializeSilent(IBarQuality master)
        {
            // Builds a new list, so wrappers taken earlier from BarRanges still show the old
            // ranges.
            m_BarRanges = new List<IQualityRange>();
            foreach (IQualityRange barRange in master.BarRanges)
            {
                // Each range is deep-copied rather than shared with master.
                IQualityRange newBarRange = new QualityRange(barRange, ChangedCallback);
                m_BarRanges.Add(newBarRange);
            }
        }


        /// <summary>
        /// loads internal from given node
        /// </summary>
        /// <param name="rootNode">root node</param>
        private void LoadFromInternal(XmlNode rootNode)
        {
            // load all types of QualityRange
            m_BarRanges = QualityRange.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
