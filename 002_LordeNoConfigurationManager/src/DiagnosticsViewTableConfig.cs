/*
 * Keeps sixteen boolean display settings for a diagnostics table view and moves them between
 * memory, a "DiagnosticsViewTable" XML element and other instances. XML reaches the fields through
 * LoadFromInternal, which is used by the static LoadListFrom and by LoadFromSilent; LoadFrom then
 * raises a single Changed notification for the whole load. SaveTo writes each setting as a child
 * element under the same node names, so a saved element can be read back by LoadFromSilent on its
 * parent. Property setters raise one Changed per real change, while the constructors,
 * InitializeSilent and the loaders write the fields directly and stay silent.
 * DiagnosticsViewConfig creates one instance with its own callback and drives its LoadFromSilent,
 * InitializeSilent and SaveTo.
 */
using System;
using System.Collections.Generic;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;
using System.Xml;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Implementation of IDiagnosticsViewTableConfig
    /// </summary>
    public class DiagnosticsViewTableConfig : ConfigurationBase, IDiagnosticsViewTableConfig
    {
        // ======
        // Fields
        private static readonly Source s_Log = new Source("Configuration.Manager.DiagnosticsViewTableConfig");

        // xml nodes
        private const string NODE_ROOT = "DiagnosticsViewTable";
        // --------
        private const string NODE_ISCONFIGURATIONEXPANDED = "IsConfigurationExpanded";
        /// <summary>
        /// Each bool field is paired with the constant just above it. That constant is the XML
        /// child element name used by SaveTo and LoadFromInternal, and also the name passed to
        /// Changed by the setter. Renaming a constant therefore changes the stored XML format as
        /// well as the change notification.
        /// </summary>
        private bool m_IsConfigurationExpanded;
        // --------
        private const string NODE_ISEXPORTDATAEXPANDED = "IsExportDataExpanded";
        /// <summary>
        /// A new setting needs a field and constant here, and a matching line in the constructor,
        /// SaveTo, a property, InitializeSilent and LoadFromInternal. A setting left out of SaveTo
        /// would not survive a save and reload.
        /// </summary>
        private bool m_IsExportDataExpanded;
        private const string NODE_CHANNELVISIBLE = "ChannelVisible";
        private bool m_ChannelVisible;
        // --------
        private const string NODE_QUANTITYVISIBLE = "QuantityVisible";
        private bool m_QuantityVisible;
        // --------
        private const string NODE_QUALITYVISIBLE = "QualityVisible";
        private bool m_QualityVisible;
        // --------
        private const string NODE_MEANVISIBLE = "MeanVisible";
        private bool m_MeanVisible;
        // --------
        private const string NODE_STDDEVVISIBLE = "StdDevVisible";
        private bool m_StdDevVisible;
        // --------
        private const string NODE_UNITSVISIBLE = "UnitsVisible";
        private bool m_UnitsVisible;
        // --------
        private const string NODE_POINTSVISIBLE = "PointsVisible";
        private bool m_PointsVisible;
        // --------
        private const string NODE_VALIDVISIBLE = "ValidVisible";
        private bool m_ValidVisible;
        // --------
        private const string NODE_MINVISIBLE = "MinVisible";
        private bool m_MinVisible;
        // --------
        private const string NODE_MAXVISIBLE = "MaxVisible";
        private bool m_MaxVisible;
        // --------
        private const string NODE_MAXMINVISIBLE = "MaxMinVisible";
        private bool m_MaxMinVisible;
        // --------
        private const string NODE_MINATVISIBLE = "MinAtVisible";
        private bool m_MinAtVisible;
        // --------
        private const string NODE_MAXATVISIBLE = "MaxAtVisible";
        private bool m_MaxAtVisible;
        // --------
        private const string NODE_SHOWQUALITYONLY = "ShowQualityOnly";
        private bool m_ShowQualityOnly;


        /// <summary>
        /// static method to load a list of configurations from XmlNode
        /// </summary>
        /// <param name="parentNode">parent xml node</param>
        /// <param name="changedCallback">callback of configuration changed event</param>
        public new static List<IDiagnosticsViewTableConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            // Builds one instance for each "DiagnosticsViewTable" child of parentNode, all sharing
            // changedCallback. If no child matches, the result is an empty list.
            List<IDiagnosticsViewTableConfig> returnList = new List<IDiagnosticsViewTableConfig>();
            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);
            foreach (XmlNode xmlNode in nodeList)
            {
                DiagnosticsViewTableConfig l_conf = new DiagnosticsViewTableConfig(changedCallback);
                // LoadFromInternal is called instead of LoadFromSilent because xmlNode is already
                // the DiagnosticsViewTable element. LoadFromSilent would look for another one
                // nested below it. No Changed is raised for these freshly built objects.
                l_conf.LoadFromInternal(xmlNode);
                returnList.Add(l_conf);
            }
            return returnList;
        }


        /// <summary>
        /// constructor creating empty object
        /// </summary>
        /// <param name="changedCallback">callback of configuration changed event</param>
        public DiagnosticsViewTableConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            // initialize fields
            m_IsConfigurationExpanded = false;
            // These explicit false values match the bool default. They give the all-false state of
            // an empty object, which the copying constructor then overwrites.
            m_IsExportDataExpanded = false;
            m_ChannelVisible = false;
            m_QuantityVisible = false;
            m_QualityVisible = false;
            m_MeanVisible = false;
            m_StdDevVisible = false;
            m_UnitsVisible = false;
            m_PointsVisible = false;
            m_ValidVisible = false;
            m_MinVisible = false;
            m_MaxVisible = false;
            m_MaxMinVisible = false;
            m_MinAtVisible = false;
            m_MaxAtVisible = false;
            m_ShowQualityOnly = false;
        }


        /// <summary>
        /// constructor copying from master
        /// </summary>
        /// <param name="master">configuration to be copied</param>
        /// <param name="changedCallback">callback of configuration changed event</param>
        public DiagnosticsViewTableConfig(IDiagnosticsViewTableConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            // The silent variant is used so that building a copy raises no notification. The
            // callback is already handed to the base by the chained constructor.
            InitializeSilent(master);
        }


        /// <summary>
        /// load from xml and fire confguration changed event
        /// </summary>
        /// <param name="parentNode">parent xml node</param>
        public void LoadFrom(XmlNode parentNode)
        {
            // All sixteen fields are replaced without per-field events first. The single Changed()
            // afterwards reports the load as one change.
            LoadFromSilent(parentNode);
            Changed();
        }


        /// <summary>
        /// load from xml
        /// </summary>
        /// <param name="parentNode">parent xml node</param>
        public void LoadFromSilent(XmlNode parentNode)
        {
            // parentNode is the container, not the DiagnosticsViewTable element itself. The lookup
            // matches the layout SaveTo produces, where the element is appended as a child of the
            // given parent.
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
            XmlUtilities.AppendNode(rootNode, NODE_ISCONFIGURATIONEXPANDED, IsConfigurationExpanded);
            // Every setting is written, including false ones, so a saved element records all
            // sixteen values by name. LoadFromInternal reads each one by the same constant.
            XmlUtilities.AppendNode(rootNode, NODE_ISEXPORTDATAEXPANDED, IsExportDataExpanded);
            XmlUtilities.AppendNode(rootNode, NODE_CHANNELVISIBLE, ChannelVisible);
            XmlUtilities.AppendNode(rootNode, NODE_QUANTITYVISIBLE, QuantityVisible);
            XmlUtilities.AppendNode(rootNode, NODE_QUALITYVISIBLE, QualityVisible);
            XmlUtilities.AppendNode(rootNode, NODE_MEANVISIBLE, MeanVisible);
            XmlUtilities.AppendNode(rootNode, NODE_STDDEVVISIBLE, StdDevVisible);
            XmlUtilities.AppendNode(rootNode, NODE_UNITSVISIBLE, UnitsVisible);
            XmlUtilities.AppendNode(rootNode, NODE_POINTSVISIBLE, PointsVisible);
            XmlUtilities.AppendNode(rootNode, NODE_VALIDVISIBLE, ValidVisible);
            XmlUtilities.AppendNode(rootNode, NODE_MINVISIBLE, MinVisible);
            XmlUtilities.AppendNode(rootNode, NODE_MAXVISIBLE, MaxVisible);
            XmlUtilities.AppendNode(rootNode, NODE_MAXMINVISIBLE, MaxMinVisible);
            XmlUtilities.AppendNode(rootNode, NODE_MINATVISIBLE, MinAtVisible);
            XmlUtilities.AppendNode(rootNode, NODE_MAXATVISIBLE, MaxAtVisible);
            XmlUtilities.AppendNode(rootNode, NODE_SHOWQUALITYONLY, ShowQualityOnly);
        }

        /// <summary>
        /// Every setter below follows the same rule: assigning the current value returns early and
        /// raises nothing. Otherwise the field is stored first, so a handler reading the property
        /// sees the new value, and then Changed gets the node name, old value and new value.
        /// </summary>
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
        /// Example: with IsExportDataExpanded false, setting it to true raises
        /// Changed("IsExportDataExpanded", false, true). Setting true a second time raises nothing.
        /// </summary>
        public bool IsExportDataExpanded
        {
            get { return m_IsExportDataExpanded; }
            set
            {
                if (m_IsExportDataExpanded == value) return;
                var oldValue = m_IsExportDataExpanded;
                m_IsExportDataExpanded = value;
                Changed(NODE_ISEXPORTDATAEXPANDED, oldValue, value);
            }
        }


        /// <summary>
        /// ChannelVisible is stored under "ChannelVisible" like the others. Its Changed arguments
        /// follow the same name, old, new order.
        /// </summary>
        public bool ChannelVisible 
        {
            get { return m_ChannelVisible; }
            set
            {
                if (m_ChannelVisible == value) return;
                var oldValue = m_ChannelVisible;
                m_ChannelVisible = value;
                Changed(NODE_CHANNELVISIBLE, oldValue, value);
            }
        }


        public bool QuantityVisible
        {
            get { return m_QuantityVisible; }
            set
            {
                if (m_QuantityVisible == value) return;
                var oldValue = m_QuantityVisible;
                m_QuantityVisible = value;
                Changed(NODE_QUANTITYVISIBLE, oldValue, value);
            }
        }

        
        public bool QualityVisible
        {
            get { return m_QualityVisible; }
            set
            {
                if (m_QualityVisible == value) return;
                var oldValue = m_QualityVisible;
                m_QualityVisible = value;
                Changed(NODE_QUALITYVISIBLE, oldValue, value);
            }
        }


        public bool MeanVisible
        {
            get { return m_MeanVisible; }
            set
            {
                if (m_MeanVisible == value) return;
                var oldValue = m_MeanVisible;
                m_MeanVisible = value;
                Changed(NODE_MEANVISIBLE, oldValue, value);
            }
        }


        /// <summary>
        /// The early return compares bools by value, so only an actual flip from false to true or
        /// back produces an event.
        /// </summary>
        public bool StdDevVisible
        {
            get { return m_StdDevVisible; }
            set
            {
                if (m_StdDevVisible == value) return;
                var oldValue = m_StdDevVisible;
                m_StdDevVisible = value;
                Changed(NODE_STDDEVVISIBLE, oldValue, value);
            }
        }


        public bool UnitsVisible
        {
            get { return m_UnitsVisible; }
            set
            {
                if (m_UnitsVisible == value) return;
                var oldValue = m_UnitsVisible;
                m_UnitsVisible = value;
                Changed(NODE_UNITSVISIBLE, oldValue, value);
            }
        }


        public bool PointsVisible
        {
            get { return m_PointsVisible; }
            set
            {
                if (m_PointsVisible == value) return;
                var oldValue = m_PointsVisible;
                m_PointsVisible = value;
                Changed(NODE_POINTSVISIBLE, oldValue, value);
            }
        }


        /// <summary>
        /// Only these property setters raise per-setting events. Changes made through
        /// InitializeSilent or the loaders are invisible to listeners unless the caller raises
        /// Changed itself.
        /// </summary>
        public bool ValidVisible
        {
            get { return m_ValidVisible; }
            set
            {
                if (m_ValidVisible == value) return;
                var oldValue = m_ValidVisible;
                m_ValidVisible = value;
                Changed(NODE_VALIDVISIBLE, oldValue, value);
            }
        }


        public bool MinVisible
        {
            get { return m_MinVisible; }
            set
            {
                if (m_MinVisible == value) return;
                var oldValue = m_MinVisible;
                m_MinVisible = value;
                Changed(NODE_MINVISIBLE, oldValue, value);
            }
        }


        public bool MaxVisible
        {
            get { return m_MaxVisible; }
            set
            {
                if (m_MaxVisible == value) return;
                var oldValue = m_MaxVisible;
                m_MaxVisible = value;
                Changed(NODE_MAXVISIBLE, oldValue, value);
            }
        }


        public bool MaxMinVisible
        {
            get { return m_MaxMinVisible; }
            set
            {
                if (m_MaxMinVisible == value) return;
                var oldValue = m_MaxMinVisible;
                m_MaxMinVisible = value;
                Changed(NODE_MAXMINVISIBLE, oldValue, value);
            }
        }


        public bool MinAtVisible
        {
            get { return m_MinAtVisible; }
            set
            {
                if (m_MinAtVisible == value) return;
                var oldValue = m_MinAtVisible;
                m_MinAtVisible = value;
                Changed(NODE_MINATVISIBLE, oldValue, value);
            }
        }


        public bool MaxAtVisible
        {
            get { return m_MaxAtVisible; }
            set
            {
                if (m_MaxAtVisible == value) return;
                var oldValue = m_MaxAtVisible;
                m_MaxAtVisible = value;
                Changed(NODE_MAXATVISIBLE, oldValue, value);
            }
        }


        /// <summary>
        /// ShowQualityOnly is the last setting in every list: fields, constructor, SaveTo,
        /// InitializeSilent and LoadFromInternal. Keeping that order makes a missing entry easy to
        /// spot.
        /// </summary>
        public bool ShowQualityOnly
        {
            get { return m_ShowQualityOnly; }
            set
            {
                if (m_ShowQualityOnly == value) return;
                var oldValue = m_ShowQualityOnly;
                m_ShowQualityOnly = value;
                Changed(NODE_SHOWQUALITYONLY, oldValue, value);
            }
        }


        /// <summary>
        /// Initialize via master and fire configuration changed event
        /// </summary>
        /// <param name="master">configuration to be copied</param>
        public void Initialize(IDiagnosticsViewTableConfig master)
        {
            // InitializeSilent copies every value first. The parameterless Changed() then reports
            // the whole copy once instead of up to sixteen times.
            InitializeSilent(master);
            Changed();
        }


        /// <summary>
        /// Initialize via master - silent, without firing configuration changed event
        /// </summary>
        /// <param name="master">configuration to be copied</param>
        public void InitializeSilent(IDiagnosticsViewTableConfig master)
        {
            // Fields are assigned directly, bypassing the setters and their notifications. master
            // can be any IDiagnosticsViewTableConfig, since only its properties are read. Nothing
            // here touches the callback, so this object keeps its own.
            m_IsConfigurationExpanded = master.IsConfigurationExpanded;
            m_IsExportDataExpanded = master.IsExportDataExpanded;
            m_ChannelVisible = master.ChannelVisible;
            m_QuantityVisible = master.QuantityVisible;
            m_QualityVisible = master.QualityVisible;
            m_MeanVisible = master.MeanVisible;
            m_StdDevVisible = master.StdDevVisible;
            m_UnitsVisible = master.UnitsVisible;
            m_PointsVisible = master.PointsVisible;
            m_ValidVisible = master.ValidVisible;
            m_MinVisible = master.MinVisible;
            m_MaxVisible = master.MaxVisible;
            m_MaxMinVisible = master.MaxMinVisible;
            m_MinAtVisible = master.MinAtVisible;
            m_MaxAtVisible = master.MaxAtVisible;
            m_ShowQualityOnly = master.ShowQualityOnly;
        }


        /// <summary>
        /// loads internal from given node
        /// </summary>
        /// <param name="rootNode">root node</param>
        private void LoadFromInternal(XmlNode rootNode)
        {
            // set all fields according subnodes of root node (if node not exist, a default value is set)

            XmlUtilities.ReadSubnode(rootNode, NODE_ISCONFIGURATIONEXPANDED, out m_IsConfigurationExpanded);
            // Each value is written straight into its field through the out parameter, so no
            // setter runs and no Changed fires here. LoadFrom raises the single notification
            // afterwards.
            XmlUtilities.ReadSubnode(rootNode, NODE_ISEXPORTDATAEXPANDED, out m_IsExportDataExpanded);
            XmlUtilities.ReadSubnode(rootNode, NODE_CHANNELVISIBLE, out m_ChannelVisible);
            XmlUtilities.ReadSubnode(rootNode, NODE_QUANTITYVISIBLE, out m_QuantityVisible);
            XmlUtilities.ReadSubnode(rootNode, NODE_QUALITYVISIBLE, out m_QualityVisible);
            XmlUtilities.ReadSubnode(rootNode, NODE_MEANVISIBLE, out m_MeanVisible);
            XmlUtilities.ReadSubnode(rootNode, NODE_STDDEVVISIBLE, out m_StdDevVisible);
            XmlUtilities.ReadSubnode(rootNode, NODE_UNITSVISIBLE, out m_UnitsVisible);
            XmlUtilities.ReadSubnode(rootNode, NODE_POINTSVISIBLE, out m_PointsVisible);
            XmlUtilities.ReadSubnode(rootNode, NODE_VALIDVISIBLE, out m_ValidVisible);
            XmlUtilities.ReadSubnode(rootNode, NODE_MINVISIBLE, out m_MinVisible);
            XmlUtilities.ReadSubnode(rootNode, NODE_MAXVISIBLE, out m_MaxVisible);
            XmlUtilities.ReadSubnode(rootNode, NODE_MAXMINVISIBLE, out m_MaxMinVisible);
            XmlUtilities.ReadSubnode(rootNode, NODE_MINATVISIBLE, out m_MinAtVisible);
            XmlUtilities.ReadSubnode(rootNode, NODE_MAXATVISIBLE, out m_MaxAtVisible);
            // This is the last of the sixteen reads. Any node name read here must also be written
            // by SaveTo, or a reload will fall back to the default for it.
            XmlUtilities.ReadSubnode(rootNode, NODE_SHOWQUALITYONLY, out m_ShowQualityOnly);
        }
    }
}
