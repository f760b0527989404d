/*
 * Holds the global settings: seven scalar fields plus nine nested sub-configurations, all sharing
 * one change callback. XML loading finds the Global element under a parent node and lets
 * LoadFromInternal fill the scalars and hand that element to each child's LoadFromSilent. SaveTo
 * writes the same layout back. InitializeSilent copies another IGlobalConfig into the existing
 * child objects. Each non-silent entry point (LoadFrom, Initialize) does its silent counterpart
 * first and then calls Changed() once, while each property setter reports a single changed value
 * on its own.
 */
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;
using System;
using System.Collections.Generic;
using System.Xml;

namespace LordeNo.Configuration.Manager
{
    /// <summary>Configuration parameters for the global settings.</summary>
    public class GlobalConfig : ConfigurationBase, IGlobalConfig
    {
        #region [Constants]

        /// <summary>Source for tracing messages.</summary>
        private static readonly Source  s_Log = new Source("Configuration.Manager.GlobalConfig");

        /// <summary>Name of this configuration in the xml configuration file.</summary>
        private const string NODE_ROOT      = "Global";

        /// <summary>
        /// Each name serves twice: as the XML element name in SaveTo and LoadFromInternal, and as
        /// the key passed to Changed by the matching setter, so renaming one changes both the file
        /// layout and the reported change key.
        /// </summary>
        private const string NODE_ENABLEEXPERTSETTINGS         = "EnableExpertSettings";
        private const string NODE_ENABLEADVANCEDFEATURES       = "EnableAdvancedFeatures";
        private const string NODE_SELECTEDCONFIGURATIONVIEWTAB = "SelectedConfigurationViewTab";
        private const string NODE_ISTIMERANGEEXPANDED          = "IsTimeRangeExpanded";
        private const string NODE_ISEDITSERIESEXPANDED         = "IsEditSeriesExpanded";
        private const string NODE_ISSELECTSERIESEXPANDED       = "IsSelectSeriesExpanded";
        private const string NODE_OVERVIEWOVERALLSIZE          = "OverViewOverallSize";

        #endregion // [Constants]

        #region [Variables]

        // Private variable declarations

        private bool m_EnableExpertSettings;
        private bool m_EnableAdvancedFeatures;
        private int m_SelectedConfigurationViewTab;
        private bool m_IsTimeRangeExpanded;
        /// <summary>
        /// Two fields in one declaration; both start false and are loaded, saved and copied
        /// separately like the others.
        /// </summary>
        private bool m_IsEditSeriesExpanded,
                     m_IsSelectSeriesExpanded;
        private double m_OverViewOverallSize;

        #endregion // [Variables]

        #region [Contructors, Destructor]

        /// <summary>Default constructor.</summary>
        public GlobalConfig(Action<ChangedArgs> changedCallback) :
            base(changedCallback)
        {
            // Chained assignment sets both flags to false.
            m_EnableExpertSettings  =
            m_EnableAdvancedFeatures    = false;
            // These initial values stay only until LoadFromInternal or InitializeSilent overwrites
            // them; a GlobalConfig saved before either call writes int.MinValue and NaN to the
            // file as they are.
            m_SelectedConfigurationViewTab  = int.MinValue;
            m_IsTimeRangeExpanded           =
            m_IsEditSeriesExpanded          =
            m_IsSelectSeriesExpanded        = false;
            m_OverViewOverallSize           = double.NaN;

            // Every child gets the same callback as this object, and all must exist before the
            // copy constructor's InitializeSilent runs, because that method casts these properties
            // to their concrete types and calls into them.
            LocalizationConfig      = new LocalizationConfig(changedCallback);
            StorageConfig           = new StorageConfig(changedCallback);
            PerformanceConfig       = new PerformanceConfig(changedCallback);
            GlobalColorScheme       = new ColorSchemeConfig(changedCallback);
            UnitsConfig             = new UnitsConfig(changedCallback);
			QualitiesConfig			= new QualitiesConfig(changedCallback);
			UpdateConfig			= new UpdateConfig(changedCallback);
            WindowPlacementConfig   = new WindowPlacementConfig(changedCallback);
            ImageExportConfig       = new ImageExportConfig(changedCallback);
        }

        /// <summary>Initialize from the specified configuration.</summary>
        public GlobalConfig(IGlobalConfig master,
            Action<ChangedArgs> changedCallback) :
            this(changedCallback)
        {
            // The chained this(changedCallback) has already built the children, so the copy can
            // reach them; the silent variant keeps construction from invoking the callback.
            InitializeSilent(master);
        }

        #endregion // [Constructors, Destructor]

        #region [Load, Init, Save]

        /// <summary>Load configuration fields from the specified configuration xml node.</summary>
        /// <param name="parentNode">Reference to the parent xml configuration node that holds these values.</param>
        public void LoadFrom(XmlNode parentNode)
        {
            // All scalars and children are loaded before the single argument-less Changed() call,
            // so listeners see a complete state, not a half-loaded one.
            LoadFromSilent(parentNode);
            Changed();
        }

        /// <summary>Load configuration fields from the specified configuration xml node.</summary>
        /// <param name="parentNode">Reference to the parent xml configuration node that holds these values.</param>
        public void LoadFromSilent(XmlNode parentNode)
        {
            // parentNode is the element that contains Global, whereas LoadFromInternal expects the
            // Global element itself; LoadListFrom skips this step because its nodes already are
            // Global elements.
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);

            LoadFromInternal(rootNode);
        }

        /// <summary>Store configuration fields to the specified configuration xml node.</summary>
        /// <param name="parentNode">Reference to the parent xml configuration node that will hold these values.</param>
        public void SaveTo(XmlNode parentNode)
        {
            // Each child's SaveTo appends its own element inside this Global element, which is the
            // same layout LoadFromInternal reads back from that element.
            XmlElement elmSelf = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            // General
            XmlUtilities.AppendNode(elmSelf, NODE_ENABLEEXPERTSETTINGS,         EnableExpertSettings);
            XmlUtilities.AppendNode(elmSelf, NODE_ENABLEADVANCEDFEATURES,       EnableAdvancedFeatures);
            XmlUtilities.AppendNode(elmSelf, NODE_SELECTEDCONFIGURATIONVIEWTAB, SelectedConfigurationViewTab);
            XmlUtilities.AppendNode(elmSelf, NODE_ISTIMERANGEEXPANDED,          IsTimeRangeExpanded);
            XmlUtilities.AppendNode(elmSelf, NODE_ISEDITSERIESEXPANDED,         IsEditSeriesExpanded);
            XmlUtilities.AppendNode(elmSelf, NODE_ISSELECTSERIESEXPANDED,       IsSelectSeriesExpanded);
            XmlUtilities.AppendNode(elmSelf, NODE_OVERVIEWOVERALLSIZE,          OverViewOverallSize);

            // Language
            ((LocalizationConfig)LocalizationConfig).SaveTo(elmSelf);

            // Storage
            ((StorageConfig)StorageConfig).SaveTo(elmSelf);

            // Performance
            ((PerformanceConfig)PerformanceConfig).SaveTo(elmSelf);

            // Colors
            ((ColorSchemeConfig)GlobalColorScheme).SaveTo(elmSelf);

            // Units / Qualities
            ((UnitsConfig)UnitsConfig).SaveTo(elmSelf);
            ((QualitiesConfig)QualitiesConfig).SaveTo(elmSelf);

            ((UpdateConfig)UpdateConfig).SaveTo(elmSelf);

            ((WindowPlacementConfig)WindowPlacementConfig).SaveTo(elmSelf);

            ((ImageExportConfig)ImageExportConfig).SaveTo(elmSelf);
        }

        /// <summary>Load a list of configurations from the specified configuration xml node.</summary>
        /// <param name="parentNode">Reference to the parent xml configuration node that holds these values.</param>
        public static List<IGlobalConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            // Each Global subnode of parentNode becomes an independent GlobalConfig; with no such
            // subnodes the returned list is empty.
            List<IGlobalConfig> lstSelf     = new List<IGlobalConfig>();
            var subnodes                    = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

            foreach (XmlNode node in subnodes)
            {
                // Built with the single-argument constructor, so its constructor values are
                // replaced by the file values, and no Changed() is called for list entries.
                GlobalConfig self      = new GlobalConfig(changedCallback);

                self.LoadFromInternal(node);
                lstSelf.Add(self);
            }

            return lstSelf;
        }

        #endregion // [Load, Init, Save]

        #region [Properties]

        public bool EnableExpertSettings {
            get { return m_EnableExpertSettings; }
            set 
            {
                // Setting the current value returns here without any notification. For example,
                // setting true when the flag is false calls Changed("EnableExpertSettings", false,
                // true); setting true again then does nothing.
                if (m_EnableExpertSettings == value) return;

                // The old value is captured before the field is overwritten so that Changed
                // receives both the previous and the new value.
                bool
                    oldValue = m_EnableExpertSettings;

                m_EnableExpertSettings  =   value;

                Changed(NODE_ENABLEEXPERTSETTINGS, oldValue, value);
            }
        }

        public bool EnableAdvancedFeatures {
            get { return m_EnableAdvancedFeatures; }
            set 
            {
                if (m_EnableAdvancedFeatures == value) return;

                bool
                    oldValue = m_EnableAdvancedFeatures;

                m_EnableAdvancedFeatures    =   value;

                Changed(NODE_ENABLEADVANCEDFEATURES, oldValue, value);
            }
        }

        /// <summary>
        /// Same guard, capture and notify pattern as the boolean setters, with int values in the
        /// change report.
        /// </summary>
        public int SelectedConfigurationViewTab {
            get { return m_SelectedConfigurationViewTab; }
            set 
            {
                if (m_SelectedConfigurationViewTab == value) return;

                int
                    oldValue = m_SelectedConfigurationViewTab;

                m_SelectedConfigurationViewTab  =   value;

                Changed(NODE_SELECTEDCONFIGURATIONVIEWTAB, oldValue, value);
            }
        }

        public bool IsTimeRangeExpanded {
            get { return m_IsTimeRangeExpanded; }
            set 
            {
                if (m_IsTimeRangeExpanded == value) return;

                bool
                    oldValue = m_IsTimeRangeExpanded;

                m_IsTimeRangeExpanded   =   value;

                Changed(NODE_ISTIMERANGEEXPANDED, oldValue, value);
            }
        }

        public bool IsEditSeriesExpanded {
            get { return m_IsEditSeriesExpanded; }
            set 
            {
                if (m_IsEditSeriesExpanded == value) return;

                bool
                    oldValue = m_IsEditSeriesExpanded;

                m_IsEditSeriesExpanded  =   value;

                Changed(NODE_ISEDITSERIESEXPANDED, oldValue, value);
            }
        }

        public bool IsSelectSeriesExpanded {
            get { return m_IsSelectSeriesExpanded; }
            set 
            {
                if (m_IsSelectSeriesExpanded == value) return;

                bool
                    oldValue = m_IsSelectSeriesExpanded;

                m_IsSelectSeriesExpanded    =   value;

                Changed(NODE_ISSELECTSERIESEXPANDED, oldValue, value);
            }
        }

        public double OverViewOverallSize {
            get { return m_OverViewOverallSize; }
            set 
            {
                // The guard uses ==, and NaN never equals itself, so assigning NaN while the field
                // is already NaN passes this check and still calls Changed.
                if (m_OverViewOverallSize == value) return;

                double
                    oldValue = m_OverViewOverallSize;

                m_OverViewOverallSize   =   value;

                Changed(NODE_OVERVIEWOVERALLSIZE, oldValue, value);
            }
        }

        /// <summary>
        /// Each child property has a private setter and is assigned only in the constructor, which
        /// is what lets SaveTo, InitializeSilent and LoadFromInternal cast it to its concrete
        /// class.
        /// </summary>
        public ILocalizationConfig LocalizationConfig   { get; private set; }

        public IStorageConfig StorageConfig             { get; private set; }

        public IPerformanceConfig PerformanceConfig     { get; private set; }

        public IColorSchemeConfig GlobalColorScheme     { get; private set; }

        public IUnitsConfig UnitsConfig                 { get; private set; }

        public IQualitiesConfig QualitiesConfig         { get; private set; }

		public IUpdateConfig UpdateConfig               { get; private set; }

        public IWindowPlacementConfig WindowPlacementConfig { get; private set; }

        public IImageExportConfig ImageExportConfig         { get; private set; }


        #endregion // [Properties]

        #region [Methods]

        /// <summary>Initialize from the specified configuration.</summary>
        public void Initialize(IGlobalConfig master)
        {
            // Copies silently first, then reports a single argument-less Changed() for the whole
            // update.
            InitializeSilent(master);
            Changed();
        }

        /// <summary>Initialize from the specified configuration.</summary>
        public void InitializeSilent(IGlobalConfig master)
        {
            // Writes go straight to the fields, bypassing the setters, so no per-field Changed
            // calls happen here. Children are updated in place, not replaced, so any reference to
            // a child taken before the copy still points to the live object.
            m_EnableExpertSettings          = master.EnableExpertSettings;
            m_EnableAdvancedFeatures        = master.EnableAdvancedFeatures;
            m_SelectedConfigurationViewTab  = master.SelectedConfigurationViewTab;
            m_IsTimeRangeExpanded           = master.IsTimeRangeExpanded;
            m_IsEditSeriesExpanded          = master.IsEditSeriesExpanded;
            m_IsSelectSeriesExpanded        = master.IsSelectSeriesExpanded;
            m_OverViewOverallSize           = master.OverViewOverallSize;

            ((LocalizationConfig)LocalizationConfig).InitializeSilent(master.LocalizationConfig);
            ((StorageConfig)StorageConfig).InitializeSilent(master.StorageConfig);
            ((PerformanceConfig)PerformanceConfig).InitializeSilent(master.PerformanceConfig);
            ((ColorSchemeConfig)GlobalColorScheme).InitializeSilent(master.GlobalColorScheme);
            ((UnitsConfig)UnitsConfig).InitializeSilent(master.UnitsConfig);
            ((QualitiesConfig)QualitiesConfig).InitializeSilent(master.QualitiesConfig);
			((UpdateConfig)UpdateConfig).InitializeSilent(master.UpdateConfig);
            ((WindowPlacementConfig)WindowPlacementConfig).InitializeSilent(master.WindowPlacementConfig);
            ((ImageExportConfig)ImageExportConfig).InitializeSilent(master.ImageExportConfig);
        }

        /// <summary>Loads the members from the specified xml node.</summary>
        private void LoadFromInternal(XmlNode rootNode)
        {
            // General
            XmlUtilities.ReadSubnode(rootNode, NODE_ENABLEEXPERTSETTINGS,           out m_EnableExpertSettings);
            // ReadSubnode writes through out into the fields, so loading raises no per-property
            // notifications; LoadFrom adds the single Changed() afterwards when wanted.
            XmlUtilities.ReadSubnode(rootNode, NODE_ENABLEADVANCEDFEATURES,         out m_EnableAdvancedFeatures);
            XmlUtilities.ReadSubnode(rootNode, NODE_SELECTEDCONFIGURATIONVIEWTAB,   out m_SelectedConfigurationViewTab);
            XmlUtilities.ReadSubnode(rootNode, NODE_ISTIMERANGEEXPANDED,            out m_IsTimeRangeExpanded);
            XmlUtilities.ReadSubnode(rootNode, NODE_ISEDITSERIESEXPANDED,           out m_IsEditSeriesExpanded);
            XmlUtilities.ReadSubnode(rootNode, NODE_ISSELECTSERIESEXPANDED,         out m_IsSelectSeriesExpanded);
            // The double read here is the value that may arrive as NaN from a file written before
            // any load, as set up by the constructor.
            XmlUtilities.ReadSubnode(rootNode, NODE_OVERVIEWOVERALLSIZE,            out m_OverViewOverallSize);

            // Language
            ((LocalizationConfig)LocalizationConfig).LoadFromSilent(rootNode);

            // Storage
            ((StorageConfig)StorageConfig).LoadFromSilent(rootNode);

            // Performance
            ((PerformanceConfig)PerformanceConfig).LoadFromSilent(rootNode);

            // Colors
            ((ColorSchemeConfig)GlobalColorScheme).LoadFromSilent(rootNode);

            // Units / Qualities
            ((UnitsConfig)UnitsConfig).LoadFromSilent(rootNode);
            ((QualitiesConfig)QualitiesConfig).LoadFromSilent(rootNode);

			((UpdateConfig)UpdateConfig).LoadFromSilent(rootNode);

            ((WindowPlacementConfig)WindowPlacementConfig).LoadFromSilent(rootNode);

            ((ImageExportConfig)ImageExportConfig).LoadFromSilent(rootNode);
        }

        #endregion // [Methods]
    }
}
