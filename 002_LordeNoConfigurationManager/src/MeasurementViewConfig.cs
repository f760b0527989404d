/*
 * Keeps measurement view settings: a list of single measurement tab configs, the active tab name,
 * a damping value, a channel config string and one owned MeasurementExportConfig, stored under a
 * MeasurementView XML element. SaveTo writes the tab elements first, then the scalar values, then
 * the nested export element; loading reads the scalars, then the tab list, then the export
 * settings through the export object's LoadFromSilent. The export object is created in the
 * constructor with the same callback and is updated in place by copies and loads, never replaced.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;


// ReSharper disable once CheckNamespace
namespace LordeNo.Configuration.Manager
{
    public class MeasurementViewConfig : ConfigurationBase, IMeasurementViewConfig
    {
        private static readonly Source s_Log = new Source("Configuration.Manager.MeasurementViewConfig");

        /// <summary>
        /// Element name shared by SaveTo, LoadFromSilent and LoadListFrom.
        /// </summary>
        private const string NODE_ROOT = "MeasurementView";
        
        /// <summary>
        /// These names are child element names in the XML and also the keys the matching setters
        /// pass to Changed.
        /// </summary>
        private const string NODE_ACTIVESINGLEMEASUREMENTTAB = "ActiveSingleMeasurementTab";
        private const string NODE_DAMPING = "Damping";
        private const string NODE_CHANNELCONFIG = "ChannelConfig";


        // -------------------------------------------------------
        // Member 
        // -------------------------------------------------------

        private List<ISingleMeasurementTabConfig> m_SingleMeasurementTabViewConfigs;
        /// <summary>
        /// Active tab name as plain text; nothing here checks that it matches a tab in the list.
        /// </summary>
        private string m_ActiveSingleMeasurementTab;
        private int m_Damping;
        private string m_ChannelConfig;


        // =======================================================
        // Static Methods
        // =======================================================

        public static List<IMeasurementViewConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            // One config for each MeasurementView child of parentNode, an empty list when there is
            // none, each loaded without notifications, including its nested export settings.
            List<IMeasurementViewConfig> rList = new List<IMeasurementViewConfig>();
            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

            foreach (XmlNode subNode in nodeList)
            {
                MeasurementViewConfig loadedConfig = new MeasurementViewConfig(changedCallback);
                loadedConfig.LoadFromInternal(subNode);
                rList.Add(loadedConfig);
            }

            return rList;
        }


        // =======================================================
        // Constructors
        // =======================================================

        public MeasurementViewConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_SingleMeasurementTabViewConfigs = new List<ISingleMeasurementTabConfig>();
            // The strings start empty rather than null and Damping starts at Int32.MinValue.
            m_ActiveSingleMeasurementTab = String.Empty;
            m_Damping = Int32.MinValue;
            m_ChannelConfig = String.Empty;

            // Created once here and kept for the object's lifetime; SaveTo, InitializeSilent and
            // LoadFromInternal cast it back to MeasurementExportConfig, which holds because this
            // is the only assignment.
            MeasurementExportConfig = new MeasurementExportConfig(changedCallback);
        }

        public MeasurementViewConfig(IMeasurementViewConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            // Copy constructor: defaults and the export object come from this(changedCallback),
            // then InitializeSilent overwrites them from master with no notification.
            InitializeSilent(master);
        }


        // =======================================================
        // Public Methods
        // =======================================================

        public void LoadFrom(XmlNode parentNode)
        {
            // Only this object raises Changed here; the nested export settings load through their
            // silent path and report nothing of their own.
            LoadFromSilent(parentNode);
            Changed();
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            // Reads one MeasurementView child of parentNode, unlike LoadListFrom which reads all
            // of them.
            XmlNode subNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(subNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            // Each call appends a new MeasurementView element, so saving twice under one parent
            // writes two.
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            // The cast needs each tab to be a SingleMeasurementTabConfig; the add methods and
            // InitializeSilent put only that type in the list, and any other implementation would
            // raise InvalidCastException here.
            foreach (ISingleMeasurementTabConfig singleMeasurementTabConfig in SingleMeasurementTabViewConfigs)
            {
                ((SingleMeasurementTabConfig)singleMeasurementTabConfig).SaveTo(rootNode);
            }

            XmlUtilities.AppendNode(rootNode, NODE_ACTIVESINGLEMEASUREMENTTAB, ActiveSingleMeasurementTab);
            XmlUtilities.AppendNode(rootNode, NODE_DAMPING, Damping);
            XmlUtilities.AppendNode(rootNode, NODE_CHANNELCONFIG, ChannelConfig);

            ((MeasurementExportConfig)MeasurementExportConfig).SaveTo(rootNode);
        }


        // =======================================================
        // Public Properties
        // =======================================================

        public IList<ISingleMeasurementTabConfig> SingleMeasurementTabViewConfigs { get { return m_SingleMeasurementTabViewConfigs.AsReadOnly(); } }

        public string ActiveSingleMeasurementTab
        {
            get { return m_ActiveSingleMeasurementTab; }
            set
            {
                // String == compares text, so an equal string raises nothing, but null and empty
                // count as different and do raise Changed.
                if (m_ActiveSingleMeasurementTab == value) return;
                string oldValue = m_ActiveSingleMeasurementTab;
                m_ActiveSingleMeasurementTab = value;
                Changed(NODE_ACTIVESINGLEMEASUREMENTTAB, oldValue, value);
            }
        }

        public int Damping
        {
            get { return m_Damping; }
            set
            {
                if (m_Damping == value) return;
                int oldValue = m_Damping;
                m_Damping = value;
                Changed(NODE_DAMPING, oldValue, value);
            }
        }

        public string ChannelConfig
        {
            get { return m_ChannelConfig; }
            set
            {
                if (m_ChannelConfig == value) return;
                string oldValue = m_ChannelConfig;
                m_ChannelConfig = value;
                Changed(NODE_CHANNELCONFIG, oldValue, value); 
            }
        }
       
        /// <summary>
        /// Only the constructor assigns this, so callers always see the same export object, whose
        /// own setters report through the shared callback.
        /// </summary>
        public IMeasurementExportConfig MeasurementExportConfig { get; private set; }
        
        public ISingleMeasurementTabConfig AddNewSingleMeasurementTabViewConfig()
        {
            // The new tab shares this object's ChangedCallback, so its own property changes reach
            // the same receiver; the list change is reported under the operation name with null
            // old and new values.
            ISingleMeasurementTabConfig newSingleMeasurementTabConfig = new SingleMeasurementTabConfig(ChangedCallback);
            m_SingleMeasurementTabViewConfigs.Add(newSingleMeasurementTabConfig);
            Changed("AddNewSingleMeasurementTabViewConfig", null, null);
            return newSingleMeasurementTabConfig;
        }

        public ISingleMeasurementTabConfig AddNewSingleMeasurementTabViewConfig(
            ISingleMeasurementTabConfig master)
        {
            // The new tab starts as a copy of master; master itself is not added.
            ISingleMeasurementTabConfig newSingleMeasurementTabConfig = new SingleMeasurementTabConfig(master, ChangedCallback);
            m_SingleMeasurementTabViewConfigs.Add(newSingleMeasurementTabConfig);
            Changed("AddNewSingleMeasurementTabViewConfig", null, null);
            return newSingleMeasurementTabConfig;
        }

        public bool DeleteSingleMeasurementTabViewConfig(ISingleMeasurementTabConfig singleMeasurementTabConfig)
        {
            // Changed is raised whether or not the tab was found; the returned flag tells the two
            // cases apart.
            bool success = m_SingleMeasurementTabViewConfigs.Remove(singleMeasurementTabConfig);
            Changed("DeleteSingleMeasurementTabViewConfig", null, null);
            return success;
        }

        public void ClearSingleMeasurementTabViewConfigs()
        {
            // Raises Changed even when the list was already empty.
            m_SingleMeasurementTabViewConfigs.Clear();
            Changed("ClearSingleMeasurementTabViewConfigs", null, null);
        }

        public void Initialize(IMeasurementViewConfig master)
        {
            // Copies master without notifications, then raises one Changed for the whole update,
            // the export settings included.
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IMeasurementViewConfig master)
        {
            // A new list of new tab configs copied from master's with this object's callback, so
            // later edits to one config's tabs do not reach the other's; master must not be null.
            m_SingleMeasurementTabViewConfigs = new List<ISingleMeasurementTabConfig>();
            foreach (ISingleMeasurementTabConfig masterSingleMeasurementTabViewConfig in master.SingleMeasurementTabViewConfigs)
            {
                ISingleMeasurementTabConfig newSingleMeasurementTabConfig = new SingleMeasurementTabConfig(masterSingleMeasurementTabViewConfig, ChangedCallback);
                m_SingleMeasurementTabViewConfigs.Add(newSingleMeasurementTabConfig);
            }
            
            // The export settings are copied into the existing export object, not swapped for
            // master's, so references to it stay valid.
            m_ActiveSingleMeasurementTab = master.ActiveSingleMeasurementTab;
            m_Damping = master.Damping;
            m_ChannelConfig = master.ChannelConfig;

            ((MeasurementExportConfig)MeasurementExportConfig).InitializeSilent(master.MeasurementExportConfig);
        }


        // =======================================================
        // Private Methods
        // =======================================================

        private void LoadFromInternal(XmlNode rootNode)
        {
            // ReSharper disable once UnusedVariable
            bool readSuccessfully;

            // ReadSubnode writes straight into the fields through out, bypassing the setters, so
            // the load raises no per-field notifications.
            readSuccessfully = XmlUtilities.ReadSubnode(rootNode, NODE_ACTIVESINGLEMEASUREMENTTAB, out m_ActiveSingleMeasurementTab);
            readSuccessfully = XmlUtilities.ReadSubnode(rootNode, NODE_DAMPING, out m_Damping);
            readSuccessfully = XmlUtilities.ReadSubnode(rootNode, NODE_CHANNELCONFIG, out m_ChannelConfig);

            // The tab list is replaced, not merged; the export settings then load from the
            // MeasurementExport child of the same rootNode, and if that load throws, the scalars
            // and tabs are already replaced.
            m_SingleMeasurementTabViewConfigs = SingleMeasurementTabConfig.LoadListFrom(rootNode, ChangedCallback);

            ((MeasurementExportConfig)MeasurementExportConfig).LoadFromSilent(rootNode);
        }
    }
}
