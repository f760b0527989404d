/*
 * Keeps the logic analyser panel settings (the expand and show flags, the auto-deactivate flag and
 * the chart size) plus a list of deactivated logic graph entries, and moves them to and from a
 * LogicAnalyser XML element. Loading runs LoadFrom, then LoadFromSilent, then LoadFromInternal,
 * which writes straight into the fields so no per-property notifications fire; LoadFrom then
 * raises one Changed. Each setter reports a real change with its node name, old value and new
 * value. Child entries are built with the same ChangedCallback as their owner, and
 * InitializeSilent copies another config by rebuilding the child list from new objects.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;


// ReSharper disable once CheckNamespace
namespace LordeNo.Configuration.Manager
{
    public class LogicAnalyserConfig : ConfigurationBase, ILogicAnalyserConfig
    {
        private static readonly Source s_Log = new Source("Configuration.Manager.LogicAnalyserConfig");
        
        /// <summary>
        /// Element name that SaveTo writes and that LoadFromSilent and LoadListFrom look up, so
        /// changing it stops XML written with the old name from being read.
        /// </summary>
        private const string NODE_ROOT = "LogicAnalyser";

        /// <summary>
        /// Each NODE_ name is both a child element name in the XML and the key the matching setter
        /// passes to Changed, so renaming one alters the file format and the key that listeners
        /// receive.
        /// </summary>
        private const string NODE_ISINSPECTIONEXPANDED = "IsInspectionExpanded";
        private const string NODE_ISCONFIGURATIONEXPANDED = "IsConfigurationExpanded";

        private const string NODE_SHOWVOLUMEFLOW = "ShowVolumeFlow";
        private const string NODE_SHOWSOUNDSPEED = "ShowSoundSpeed";
        private const string NODE_SHOWAMPLITUDE = "ShowAmplitude";
        private const string NODE_SHOWCHARTMARKERS = "ShowChartMarkers";
        private const string NODE_AUTODEACTIVATEGRAPHS = "AutoDeactivateGraphs";
        private const string NODE_LOGICANALYSERCHARTSIZE = "LogicAnalyserChartSize";


        // -------------------------------------------------------
        // Member 
        // -------------------------------------------------------

        private bool m_IsInspectionExpanded;
        private bool m_IsConfigurationExpanded;
        
        private bool m_ShowVolumeFlow;
        private bool m_ShowSoundSpeed;
        private bool m_ShowAmplitude;
        private bool m_ShowChartMarkers;
        private bool m_AutoDeactivateGraphs;
        private double m_LogicAnalyserChartSize;

        /// <summary>
        /// Backing store for the deactivated graph entries; outside code sees it only through a
        /// read-only wrapper, so adds, deletes and clears go through the methods below, which raise
        /// Changed.
        /// </summary>
        private List<IDeactivatedLogicGraphConfig> m_DeactivatedLogicGraphs;


        // =======================================================
        // Static Methods
        // =======================================================

        public static List<ILogicAnalyserConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            // Builds one config for each LogicAnalyser child of parentNode; with no such child the
            // result is an empty list. LoadFromInternal is called directly, so the new objects
            // raise no change notifications while loading.
            List<ILogicAnalyserConfig> rList = new List<ILogicAnalyserConfig>();
            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

            foreach (XmlNode subNode in nodeList)
            {
                LogicAnalyserConfig loadedConfig = new LogicAnalyserConfig(changedCallback);
                loadedConfig.LoadFromInternal(subNode);
                rList.Add(loadedConfig);
            }

            return rList;
        }


        // =======================================================
        // Constructors
        // =======================================================

        public LogicAnalyserConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_IsInspectionExpanded = false;
            m_IsConfigurationExpanded = false;

            m_ShowVolumeFlow = false;
            m_ShowSoundSpeed = false;
            m_ShowAmplitude = false;
            m_ShowChartMarkers = false;
            m_AutoDeactivateGraphs = false;
            // The flags start false and the chart size starts as NaN, which a loaded or copied
            // value later replaces.
            m_LogicAnalyserChartSize = Double.NaN;

            m_DeactivatedLogicGraphs = new List<IDeactivatedLogicGraphConfig>();
        }

        /// <summary>
        /// Copy constructor: this(changedCallback) sets the defaults first, then InitializeSilent
        /// overwrites every field from master without raising Changed.
        /// </summary>
        public LogicAnalyserConfig(ILogicAnalyserConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }


        // =======================================================
        // Public Methods
        // =======================================================

        public void LoadFrom(XmlNode parentNode)
        {
            // All fields are loaded first and then a single Changed with no arguments is raised,
            // rather than one notification per field.
            LoadFromSilent(parentNode);
            Changed();
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            // Unlike LoadListFrom, this reads one LogicAnalyser child of parentNode, the one
            // GetRequiredSubnode returns.
            XmlNode subNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(subNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            // Each call appends a new LogicAnalyser element, so saving twice under the same parent
            // leaves two of them, which LoadListFrom would read back as two configs.
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(rootNode, NODE_ISINSPECTIONEXPANDED, IsInspectionExpanded);
            XmlUtilities.AppendNode(rootNode, NODE_ISCONFIGURATIONEXPANDED, IsConfigurationExpanded);

            XmlUtilities.AppendNode(rootNode, NODE_SHOWVOLUMEFLOW, ShowVolumeFlow);
            XmlUtilities.AppendNode(rootNode, NODE_SHOWSOUNDSPEED, ShowSoundSpeed);
            XmlUtilities.AppendNode(rootNode, NODE_SHOWAMPLITUDE, ShowAmplitude);
            XmlUtilities.AppendNode(rootNode, NODE_SHOWCHARTMARKERS, ShowChartMarkers);
            XmlUtilities.AppendNode(rootNode, NODE_AUTODEACTIVATEGRAPHS, AutoDeactivateGraphs);
            XmlUtilities.AppendNode(rootNode, NODE_LOGICANALYSERCHARTSIZE, LogicAnalyserChartSize);

            // Each entry is written as its own child element inside the LogicAnalyser element,
            // after the flags and chart size. The cast needs each entry to be a
            // DeactivatedLogicGraphConfig; the add methods and InitializeSilent only put that type
            // in the list, and any other implementation would raise InvalidCastException here.
            foreach (IDeactivatedLogicGraphConfig graph in DeactivatedLogicGraphs)
            {
                ((DeactivatedLogicGraphConfig) graph).SaveTo(rootNode);
            }
        }


        // =======================================================
        // Public Properties
        // =======================================================
 
        public bool IsInspectionExpanded
        {
            // Setter pattern used by every property below: an equal value returns early so nothing
            // is reported, and the old value is kept before assignment so Changed receives both;
            // going from false to true passes (IsInspectionExpanded, false, true).
            get { return m_IsInspectionExpanded; }
            set
            {
                if (m_IsInspectionExpanded == value) return;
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
                if (m_IsConfigurationExpanded == value) return;
                bool oldValue = m_IsConfigurationExpanded;
                m_IsConfigurationExpanded = value;
                Changed(NODE_ISCONFIGURATIONEXPANDED, oldValue, value);
            }
        }

        public bool ShowVolumeFlow
        {
            get { return m_ShowVolumeFlow; }
            set
            {
                if (m_ShowVolumeFlow == value) return;
                bool oldValue = m_ShowVolumeFlow;
                m_ShowVolumeFlow = value;
                Changed(NODE_SHOWVOLUMEFLOW, oldValue, value);
            }
        }

        public bool ShowSoundSpeed
        {
            get { return m_ShowSoundSpeed; }
            set
            {
                if (m_ShowSoundSpeed == value) return;
                bool oldValue = m_ShowSoundSpeed;
                m_ShowSoundSpeed = value;
                Changed(NODE_SHOWSOUNDSPEED, oldValue, value);
            }
        }

        public bool ShowAmplitude
        {
            get { return m_ShowAmplitude; }
            set
            {
                if (m_ShowAmplitude == value) return;
                bool oldValue = m_ShowAmplitude;
                m_ShowAmplitude = value;
                Changed(NODE_SHOWAMPLITUDE, oldValue, value);
            }
        }

        public bool ShowChartMarkers
        {
            get { return m_ShowChartMarkers; }
            set
            {
                if (m_ShowChartMarkers == value) return;
                bool oldValue = m_ShowChartMarkers;
                m_ShowChartMarkers = value;
                Changed(NODE_SHOWCHARTMARKERS, oldValue, value);
            }
        }

        public bool AutoDeactivateGraphs
        {
            get { return m_AutoDeactivateGraphs; }
            set
            {
                if (m_AutoDeactivateGraphs == value) return;
                bool oldValue = m_AutoDeactivateGraphs;
                m_AutoDeactivateGraphs = value;
                Changed(NODE_AUTODEACTIVATEGRAPHS, oldValue, value);
            }
        }

        public double LogicAnalyserChartSize
        {
            get { return m_LogicAnalyserChartSize; }
            set
            {
                // With doubles NaN == NaN is false, so assigning NaN while the size is already NaN
                // does not return early and raises Changed with NaN as both old and new value.
                if (m_LogicAnalyserChartSize == value) return;
                double oldValue = m_LogicAnalyserChartSize;
                m_LogicAnalyserChartSize = value;
                Changed(NODE_LOGICANALYSERCHARTSIZE, oldValue, value);
            }
        }

        /// <summary>
        /// AsReadOnly wraps the current list without copying, so later adds and deletes show
        /// through a wrapper already handed out; once InitializeSilent or a load replaces the list,
        /// that wrapper still shows the old one.
        /// </summary>
        public IList<IDeactivatedLogicGraphConfig> DeactivatedLogicGraphs { get { return m_DeactivatedLogicGraphs.AsReadOnly(); } }

        public IDeactivatedLogicGraphConfig AddNewDeactivatedLogicGraph()
        {
            // The new entry shares this object's ChangedCallback, so its own property changes
            // reach the same receiver; the list change itself is reported under the operation name
            // with null old and new values.
            IDeactivatedLogicGraphConfig newDeactivatedLogicGraph = new DeactivatedLogicGraphConfig(ChangedCallback);
            m_DeactivatedLogicGraphs.Add(newDeactivatedLogicGraph);
            Changed("AddNewDeactivatedLogicGraph", null, null);
            return newDeactivatedLogicGraph;
        }

        public IDeactivatedLogicGraphConfig AddNewDeactivatedLogicGraph(
            IDeactivatedLogicGraphConfig master)
        {
            // Like the parameterless overload, but the new entry starts as a copy of master
            // instead of defaults; master itself is not put in the list.
            IDeactivatedLogicGraphConfig newDeactivatedLogicGraph = new DeactivatedLogicGraphConfig(master, ChangedCallback);
            m_DeactivatedLogicGraphs.Add(newDeactivatedLogicGraph);
            Changed("AddNewDeactivatedLogicGraph", null, null);
            return newDeactivatedLogicGraph;
        }

        public bool DeleteDeactivatedLogicGraph(IDeactivatedLogicGraphConfig deactivatedLogicGraphConfig)
        {
            // Changed is raised whether or not the entry was found; the returned flag is false
            // when Remove found nothing, so callers can tell the two cases apart.
            bool success = m_DeactivatedLogicGraphs.Remove(deactivatedLogicGraphConfig);
            Changed("DeleteDeactivatedLogicGraph", null, null);
            return success;
        }

        public void ClearDeactivatedLogicGraphs()
        {
            // Raises Changed even when the list was already empty.
            m_DeactivatedLogicGraphs.Clear();
            Changed("ClearDeactivatedLogicGraphs", null, null);
        }

        /// <summary>
        /// Copies master without notifications, then raises one Changed for the whole update.
        /// </summary>
        public void Initialize(ILogicAnalyserConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// master must not be null; the first property read would throw NullReferenceException.
        /// </summary>
        public void InitializeSilent(ILogicAnalyserConfig master)
        {
            m_IsInspectionExpanded = master.IsInspectionExpanded;
            m_IsConfigurationExpanded = master.IsConfigurationExpanded;

            m_ShowVolumeFlow = master.ShowVolumeFlow;
            m_ShowSoundSpeed = master.ShowSoundSpeed;
            m_ShowAmplitude = master.ShowAmplitude;
            m_ShowChartMarkers = master.ShowChartMarkers;
            m_AutoDeactivateGraphs = master.AutoDeactivateGraphs;
            m_LogicAnalyserChartSize = master.LogicAnalyserChartSize;

            // A new list of new entries, each copied from the master's entry and given this
            // object's callback, so later edits to one config's entries do not reach the other's.
            m_DeactivatedLogicGraphs = new List<IDeactivatedLogicGraphConfig>();
            foreach (IDeactivatedLogicGraphConfig masterDeactivatedLogicGraph in master.DeactivatedLogicGraphs)
            {
                IDeactivatedLogicGraphConfig newDeactivatedLogicGraph = new DeactivatedLogicGraphConfig(masterDeactivatedLogicGraph, ChangedCallback);
                m_DeactivatedLogicGraphs.Add(newDeactivatedLogicGraph);
            }
        }


        // =======================================================
        // Private Methods
        // =======================================================

        private void LoadFromInternal(XmlNode rootNode)
        {
            // ReSharper disable once UnusedVariable
            bool readSuccessfully;

            // ReadSubnode writes through out straight into the fields, bypassing the setters,
            // which is why a load raises no per-field notifications.
            readSuccessfully = XmlUtilities.ReadSubnode(rootNode, NODE_ISINSPECTIONEXPANDED, out m_IsInspectionExpanded);
            readSuccessfully = XmlUtilities.ReadSubnode(rootNode, NODE_ISCONFIGURATIONEXPANDED, out m_IsConfigurationExpanded);

            readSuccessfully = XmlUtilities.ReadSubnode(rootNode, NODE_SHOWVOLUMEFLOW, out m_ShowVolumeFlow);
            readSuccessfully = XmlUtilities.ReadSubnode(rootNode, NODE_SHOWSOUNDSPEED, out m_ShowSoundSpeed);
            readSuccessfully = XmlUtilities.ReadSubnode(rootNode, NODE_SHOWAMPLITUDE, out m_ShowAmplitude);
            readSuccessfully = XmlUtilities.ReadSubnode(rootNode, NODE_SHOWCHARTMARKERS, out m_ShowChartMarkers);
            readSuccessfully = XmlUtilities.ReadSubnode(rootNode, NODE_AUTODEACTIVATEGRAPHS, out m_AutoDeactivateGraphs);
            readSuccessfully = XmlUtilities.ReadSubnode(rootNode, NODE_LOGICANALYSERCHARTSIZE, out m_LogicAnalyserChartSize);
            
            // Replaces the entry list with the entries found under rootNode; entries held before
            // the load are dropped, not merged.
            m_DeactivatedLogicGraphs = DeactivatedLogicGraphConfig.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
