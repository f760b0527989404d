/*
 * Keeps measurement export settings, a diagram width and height plus five enum choices, and moves
 * them to and from a MeasurementExport XML element. Enum values are stored as their ToString text
 * and read back with Enum.Parse, while the two sizes go through XmlUtilities as integers. Loading
 * writes the fields without notifications and LoadFrom raises one Changed afterwards, while the
 * setters report only real changes. There are no child configs, so copying from another config is
 * a plain field copy.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;


// ReSharper disable once CheckNamespace
namespace LordeNo.Configuration.Manager
{
    public class MeasurementExportConfig : ConfigurationBase, IMeasurementExportConfig
    {
        private static readonly Source s_Log = new Source("Configuration.Manager.MeasurementExportConfig");

        /// <summary>
        /// Element name shared by SaveTo, LoadFromSilent and LoadListFrom.
        /// </summary>
        private const string NODE_ROOT = "MeasurementExport";

        /// <summary>
        /// These names are the child element names in the XML and also the keys the matching
        /// setters pass to Changed.
        /// </summary>
        private const string NODE_DIAGRAMWIDTH = "DiagramWidth";
        private const string NODE_DIAGRAMHEIGHT = "DiagramHeight";

        private const string NODE_XAXIS = "XAxis";
        private const string NODE_LEGEND = "Legend";
        private const string NODE_OVERVIEW = "Overview";
        private const string NODE_DIAGNOSTICS = "Diagnostics";
        private const string NODE_TIMERANGE = "TimeRange";


        // -------------------------------------------------------
        // Member 
        // -------------------------------------------------------

        private int m_DiagramWidth;
        private int m_DiagramHeight;

        private EMeasurementExportXAxis m_XAxis;
        private EMeasurementExportLegend m_Legend;
        private EMeasurementExportOverview m_Overview;
        private EMeasurementExportDiagnostics m_Diagnostics;
        private EMeasurementExportTimeRange m_TimeRange;


        // =======================================================
        // Static Methods
        // =======================================================

        public static List<IMeasurementExportConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            // One config for each MeasurementExport child of parentNode, an empty list when there
            // is none, each loaded without notifications.
            List<IMeasurementExportConfig> rList = new List<IMeasurementExportConfig>();
            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

            foreach (XmlNode subNode in nodeList)
            {
                MeasurementExportConfig loadedConfig = new MeasurementExportConfig(changedCallback);
                loadedConfig.LoadFromInternal(subNode);
                rList.Add(loadedConfig);
            }

            return rList;
        }


        // =======================================================
        // Constructors
        // =======================================================

        public MeasurementExportConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_DiagramWidth = Int32.MinValue;
            m_DiagramHeight = Int32.MinValue;

            // Enum.GetValues returns the members sorted by the unsigned binary form of their
            // values, so GetValue(0) is the member with the smallest value, not necessarily the
            // first declared: for an enum declared as { B = 2, A = 1 } it yields A. An enum with
            // no members would make GetValue(0) throw IndexOutOfRangeException.
            m_XAxis = (EMeasurementExportXAxis)Enum.GetValues(typeof(EMeasurementExportXAxis)).GetValue(0);
            m_Legend = (EMeasurementExportLegend)Enum.GetValues(typeof(EMeasurementExportLegend)).GetValue(0);
            m_Overview = (EMeasurementExportOverview)Enum.GetValues(typeof(EMeasurementExportOverview)).GetValue(0);
            m_Diagnostics = (EMeasurementExportDiagnostics)Enum.GetValues(typeof(EMeasurementExportDiagnostics)).GetValue(0);
            m_TimeRange = (EMeasurementExportTimeRange)Enum.GetValues(typeof(EMeasurementExportTimeRange)).GetValue(0);
        }

        /// <summary>
        /// Copy constructor: defaults are set by this(changedCallback), then InitializeSilent
        /// overwrites all of them from master with no notification.
        /// </summary>
        public MeasurementExportConfig(IMeasurementExportConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }


        // =======================================================
        // Public Methods
        // =======================================================

        public void LoadFrom(XmlNode parentNode)
        {
            // Loads every field first, then raises a single Changed with no arguments.
            LoadFromSilent(parentNode);
            Changed();
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            // Reads one MeasurementExport child of parentNode, unlike LoadListFrom which reads all
            // of them.
            XmlNode subNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(subNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            // Each call appends a new MeasurementExport element, so saving twice under one parent
            // writes two.
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(rootNode, NODE_DIAGRAMWIDTH, DiagramWidth);
            XmlUtilities.AppendNode(rootNode, NODE_DIAGRAMHEIGHT, DiagramHeight);

            // ToString gives the member name, so a member named A is written as A; a value with no
            // named member is written as its number, which Enum.Parse also accepts on load.
            XmlUtilities.AppendNode(rootNode, NODE_XAXIS, XAxis.ToString());
            XmlUtilities.AppendNode(rootNode, NODE_LEGEND, Legend.ToString());
            XmlUtilities.AppendNode(rootNode, NODE_OVERVIEW, Overview.ToString());
            XmlUtilities.AppendNode(rootNode, NODE_DIAGNOSTICS, Diagnostics.ToString());
            XmlUtilities.AppendNode(rootNode, NODE_TIMERANGE, TimeRange.ToString());
        }


        // =======================================================
        // Public Properties
        // =======================================================

        public int DiagramWidth
        {
            get { return m_DiagramWidth; }
            set
            {
                // Setter pattern used by every property below: an equal value returns early with
                // no notification, and the old value is kept so Changed receives both old and new.
                if (m_DiagramWidth == value) return;
                int oldValue = m_DiagramWidth;
                m_DiagramWidth = value;
                Changed(NODE_DIAGRAMWIDTH, oldValue, value);
            }
        }

        public int DiagramHeight
        {
            get { return m_DiagramHeight; }
            set
            {
                if (m_DiagramHeight == value) return;
                int oldValue = m_DiagramHeight;
                m_DiagramHeight = value;
                Changed(NODE_DIAGRAMHEIGHT, oldValue, value);
            }
        }

        public EMeasurementExportXAxis XAxis
        {
            get { return m_XAxis; }
            set
            {
                // Enum equality compares underlying values, so assigning a different name with the
                // same value returns early and raises nothing.
                if (m_XAxis == value) return;
                EMeasurementExportXAxis oldValue = m_XAxis;
                m_XAxis = value;
                Changed(NODE_XAXIS, oldValue, value);
            }
        }

        public EMeasurementExportLegend Legend
        {
            get { return m_Legend; }
            set
            {
                if (m_Legend == value) return;
                EMeasurementExportLegend oldValue = m_Legend;
                m_Legend = value;
                Changed(NODE_LEGEND, oldValue, value);
            }
        }

        public EMeasurementExportOverview Overview
        {
            get { return m_Overview; }
            set
            {
                if (m_Overview == value) return;
                EMeasurementExportOverview oldValue = m_Overview;
                m_Overview = value;
                Changed(NODE_OVERVIEW, oldValue, value);
            }
        }

        public EMeasurementExportDiagnostics Diagnostics
        {
            get { return m_Diagnostics; }
            set
            {
                if (m_Diagnostics == value) return;
                EMeasurementExportDiagnostics oldValue = m_Diagnostics;
                m_Diagnostics = value;
                Changed(NODE_DIAGNOSTICS, oldValue, value);
            }
        }

        public EMeasurementExportTimeRange TimeRange
        {
            get { return m_TimeRange; }
            set
            {
                if (m_TimeRange == value) return;
                EMeasurementExportTimeRange oldValue = m_TimeRange;
                m_TimeRange = value;
                Changed(NODE_TIMERANGE, oldValue, value);
            }
        }

        public void Initialize(IMeasurementExportConfig master)
        {
            // Copies master without notifications, then raises one Changed for the whole update.
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IMeasurementExportConfig master)
        {
            // master must not be null, or the first read throws NullReferenceException; all seven
            // values are copied with no notifications.
            m_DiagramWidth = master.DiagramWidth;
            m_DiagramHeight = master.DiagramHeight;

            m_XAxis = master.XAxis;
            m_Legend = master.Legend;
            m_Overview = master.Overview;
            m_Diagnostics = master.Diagnostics;
            m_TimeRange = master.TimeRange;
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
            readSuccessfully = XmlUtilities.ReadSubnode(rootNode, NODE_DIAGRAMWIDTH, out m_DiagramWidth);
            readSuccessfully = XmlUtilities.ReadSubnode(rootNode, NODE_DIAGRAMHEIGHT, out m_DiagramHeight);

            // XAxis
            string strXAxis;
            // The read result is not checked. Enum.Parse here is case-sensitive and throws
            // ArgumentNullException for null text or ArgumentException for text naming no member,
            // so a bad value ends the load with the sizes and any enums before it already
            // overwritten.
            XmlUtilities.ReadSubnode(rootNode, NODE_XAXIS, out strXAxis);
            m_XAxis = (EMeasurementExportXAxis)Enum.Parse(typeof(EMeasurementExportXAxis), strXAxis);

            // Legend
            string strLegend;
            XmlUtilities.ReadSubnode(rootNode, NODE_LEGEND, out strLegend);
            m_Legend = (EMeasurementExportLegend)Enum.Parse(typeof(EMeasurementExportLegend), strLegend);

            // Overview
            string strOverview;
            XmlUtilities.ReadSubnode(rootNode, NODE_OVERVIEW, out strOverview);
            m_Overview = (EMeasurementExportOverview)Enum.Parse(typeof(EMeasurementExportOverview), strOverview);

            // Diagnostics
            string strDiagnostics;
            XmlUtilities.ReadSubnode(rootNode, NODE_DIAGNOSTICS, out strDiagnostics);
            m_Diagnostics = (EMeasurementExportDiagnostics)Enum.Parse(typeof(EMeasurementExportDiagnostics), strDiagnostics);

            // TimeRange
            string strTimeRange;
            XmlUtilities.ReadSubnode(rootNode, NODE_TIMERANGE, out strTimeRange);
            // If any earlier parse throws, TimeRange keeps the value it had before the load.
            m_TimeRange = (EMeasurementExportTimeRange)Enum.Parse(typeof(EMeasurementExportTimeRange), strTimeRange);
        }
    }
}
