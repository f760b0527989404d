/*
 * Holds the saved state of a report view. This covers tab selections, report cover text and flags,
 * summary chart options, three owned lists of diagram, disturbance and measuring point entries,
 * and nested header, recently-used header, compare and uncertainty configurations. Data comes in
 * from an XML ReportView element through LoadListFrom, LoadFrom or LoadFromSilent, from another
 * IReportViewConfig through InitializeSilent, or from property setters and the Add/Delete/Clear
 * methods; SaveTo writes it back. Every child object shares the same change callback. Silent loads
 * and copies raise no change, and their non-silent wrappers raise one Changed afterwards.
 */
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;
using System.Collections.Generic;
using System.Xml;

namespace LordeNo.Configuration.Manager
{
    ///<summary>
    /// Report View configuration class.
    /// Stores all information about the Report View Dialog.
    ///</summary>
    public class ReportViewConfig : ConfigurationBase, IReportViewConfig
    {
        #region private constants

        /// <summary>
        /// Name of the element that wraps one configuration. LoadListFrom reads every such element
        /// under a parent, while LoadFromSilent and SaveTo handle a single one. Each NODE_ constant
        /// below serves both as an XML element name and as the key the matching setter passes to
        /// Changed, so renaming one changes both the stored format and the reported change name.
        /// </summary>
        private const string NODE_ROOT = "ReportView";

        // Diagram tab
        private const string NODE_ISCONFIGURATIONEXPANDED = "IsConfigurationExpanded";
        private const string NODE_SELECTEDTAB = "SelectedTab";
        private const string NODE_SELECTEDCONFIGTAB = "SelectedConfigTab";

        // Report cover
        private const string NODE_KEEPHEADERDETAILS = "KeepHeaderDetails";
        private const string NODE_WICOUPLING = "WICoupling";
        private const string NODE_TEMPERATURESENSOR = "TemperatureSensor";
        private const string NODE_PRESSURESENSOR = "PressureSensor";
        private const string NODE_REMARKS = "Remarks";

        private const string NODE_INCLUDESUMMARYCHART1 = "IncludeSummaryChart1";
        private const string NODE_SUMMARYCHART1LOGGERCOL = "SummaryChart1LoggerCol";
        private const string NODE_INCLUDESUMMARYCHART2 = "IncludeSummaryChart2";
        private const string NODE_SUMMARYCHART2LOGGERCOL = "SummaryChart2LoggerCol";
        private const string NODE_SHOWFIRSTSNAPONSUMMARYPAGE = "ShowFirstSnapOnSummaryPage";
        private const string NODE_EXPORTDATA = "ExportData";
        private const string NODE_AUTOOPENREPORT = "AutoOpenReport";
        /// <summary>
        /// Adding another scalar setting needs a constant here, a field, a default in the
        /// constructor, and matching lines in SaveTo, InitializeSilent and LoadFromInternal; a
        /// value left out of any of these is lost on save, load or copy.
        /// </summary>
        private const string NODE_EMBEDORIGINALDATA = "EmbedOriginalData";

        // Delegate to Trace
        private static readonly Source s_Log = new Source("Configuration.Manager.ReportViewConfig");

        #endregion

        #region private fields

        // Properties

        private bool m_IsConfigurationExpanded;
        /// <summary>
        /// Starts as int.MinValue rather than 0 and keeps that value until it is loaded, copied or
        /// set; SaveTo writes whatever value is held, including that default, and
        /// m_SelectedConfigTab behaves the same way.
        /// </summary>
        private int m_SelectedTab;
        private int m_SelectedConfigTab;
        private bool m_KeepHeaderDetails;
        private string m_WICoupling;
        private string m_TemperatureSensor;
        private string m_PressureSensor;
        private string m_Remarks;

        private bool m_IncludeSummaryChart1;
        private uint m_SummaryChart1LoggerCol;
        private bool m_IncludeSummaryChart2;
        private uint m_SummaryChart2LoggerCol;
        private bool m_ShowFirstSnapOnSummaryPage;
        private bool m_ExportData;
        private bool m_AutoOpenReport;
        private bool m_EmbedOriginalData;


        // Direct member containers
        private List<IDiagramPageDiagram> m_DiagramPageDiagrams;
        /// <summary>
        /// The three list fields are owned by this object and exposed only through read-only
        /// wrappers; InitializeSilent and LoadFromInternal replace the list objects rather than
        /// clearing them.
        /// </summary>
        private List<IDisturbance> m_Disturbances;
        private List<IMeasuringPoint> m_MeasuringPoints;

        #endregion

        #region public static functions

        ///<summary>
        /// Read the given XML node subtree into a new list of configurations.
        ///</summary>
        ///<param name="parentNode">XMl node which contains the report view configuration subtrees</param>
        ///<param name="changedCallback">Called on every change</param>
        public static List<IReportViewConfig> LoadListFrom(XmlNode parentNode, System.Action<ChangedArgs> changedCallback)
        {
            // Receives one new configuration per ReportView subnode, in node order; an empty node
            // list leaves it empty.
            List<IReportViewConfig> configList = new List<IReportViewConfig>();

            XmlNodeList reportViewNodeList = parentNode.GetSubnodes(NODE_ROOT);
            foreach (XmlNode rootNode in reportViewNodeList)
            {
                // Each entry gets the caller's callback, so its later edits report to the same
                // delegate as the rest of the document.
                ReportViewConfig config = new ReportViewConfig(changedCallback);
                // rootNode is already the ReportView element, so LoadFromInternal is called
                // directly; LoadFrom would look for another ReportView child inside it and would
                // also raise Changed for every entry.
                config.LoadFromInternal(rootNode);
                configList.Add(config);
            }
            return configList;
        }

        #endregion

        #region (de)constructors

        ///<summary>
        /// Default constructor so we can create an empty configuration. Use <see cref="InitializeSilent" />
        /// to fill all values from a given master, or <see cref="LoadFrom" /> to load from an XML file.
        ///</summary>
        ///<param name="changedCallback">Called on every change</param>
        public ReportViewConfig(System.Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            // Initialize data to a known state
            m_IsConfigurationExpanded = false;
            m_SelectedTab = int.MinValue;
            m_SelectedConfigTab = int.MinValue;

            // The child configurations are created here, once, with the same callback. Later loads
            // and copies fill these same instances through casts to their concrete types, so they
            // must stay non-null and of those types.
            HeaderInfos = new HeaderDetails(changedCallback);
            m_KeepHeaderDetails = false;
            m_WICoupling = string.Empty;
            m_TemperatureSensor = string.Empty;
            m_PressureSensor = string.Empty;
            m_Remarks = string.Empty;

            m_IncludeSummaryChart1 = false;
            m_SummaryChart1LoggerCol = 0;
            m_IncludeSummaryChart2 = false;
            m_SummaryChart2LoggerCol = 0;
            m_ShowFirstSnapOnSummaryPage = false;
            m_ExportData = false;
            m_AutoOpenReport = false;
            m_EmbedOriginalData = false;

            // create new empty list containers
            m_DiagramPageDiagrams = new List<IDiagramPageDiagram>();
            m_Disturbances = new List<IDisturbance>();
            m_MeasuringPoints = new List<IMeasuringPoint>();

            LeastRecentlyUsedHeaderInfos = new LeastRecentlyUsedHeaderDetails(changedCallback);

            // On the left CompareReportConfig is the property and on the right it is the type; C#
            // resolves the shared name from context, and the casts further down rely on the same
            // rule.
            CompareReportConfig = new CompareReportConfig(changedCallback);
            UncertaintyReportConfig = new UncertaintyReportConfig(changedCallback);
        }

        ///<summary>
        /// Copy data from existing report view configuration. 
        ///</summary>
        ///<param name="master">Master report view configuration used to initialize new data</param>
        ///<param name="changedCallback">Called on every change</param>
        public ReportViewConfig(IReportViewConfig master, System.Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            // The chained this(changedCallback) has already built the child objects and empty
            // lists, which InitializeSilent needs because it casts and fills those children; no
            // change event is raised for the copy.
            InitializeSilent(master);
        }

        #endregion

        #region (de)serialiazion routines

        ///<summary>
        /// Read the current UI configuration from the given configuration file node. See Remarks!
        ///</summary>
        ///<param name="parentNode">Any XML node taken from <see cref="System.Xml.XmlDocument"/></param>
        /// <remarks>
        /// The source document may be any XML file which includes a <see cref="XmlNode"/> called <see cref="NODE_ROOT"/>
        /// with the following structure;
        /// <code>
        /// ReportView
        ///     IsConfigurationExpanded
        ///     SelectedTab
        ///     SelectedConfigTab
        /// </code>
        /// All these nodes are optional. Upon failure, only the defaults will be loaded.
        /// </remarks>
        public void LoadFrom(XmlNode parentNode)
        {
            // LoadFromSilent fills everything without events, and this single parameterless
            // Changed then reports the whole reload at once instead of one event per field.
            LoadFromSilent(parentNode);
            Changed();
        }

        ///<summary>
        /// Read the current UI configuration from the given configuration file node without firing any change events. See Remarks!
        ///</summary>
        ///<param name="parentNode">Any XML node taken from <see cref="System.Xml.XmlDocument"/></param>
        /// <remarks>
        /// The source document may be any XML file which includes a <see cref="XmlNode"/> called <see cref="NODE_ROOT"/>
        /// with the following structure;
        /// <code>
        /// ReportView
        ///     IsConfigurationExpanded
        ///     SelectedTab
        ///     SelectedConfigTab
        /// </code>
        /// All these nodes are optional. Upon failure, only the defaults will be loaded.
        /// </remarks>
        public void LoadFromSilent(XmlNode parentNode)
        {
            // Finds the ReportView child of parentNode, because LoadFromInternal expects that
            // element itself and not its parent.
            XmlNode rootNode = parentNode.GetRequiredSubnode(NODE_ROOT);
            LoadFromInternal(rootNode);
        }

        ///<summary>
        /// Write the current UI configuration to the given configuration file node.
        ///</summary>
        ///<param name="parentNode">Any XML node taken from <see cref="System.Xml.XmlDocument"/></param>
        /// <remarks>
        /// Generates a <see cref="XmlNode"/> called <see cref="NODE_ROOT"/> 
        /// with the following structure;
        /// <code>
        /// ReportView
        ///     IsConfigurationExpanded
        ///     SelectedTab
        ///     SelectedConfigTab
        /// </code>
        /// All these nodes are optional. Upon failure, only the defaults will be loaded.
        /// </remarks>
        public void SaveTo(XmlNode parentNode)
        {
            // All values go under a new ReportView element in a fixed order: tab nodes, header
            // details, cover fields, summary options, the three lists, recently-used headers, then
            // the compare and uncertainty configs. LoadFromInternal reads in a different order and
            // fetches each scalar by its node name.
            XmlElement rootNode = parentNode.AppendNode(NODE_ROOT);
            // Diagram settings
            rootNode.AppendNode(NODE_ISCONFIGURATIONEXPANDED, IsConfigurationExpanded);
            rootNode.AppendNode(NODE_SELECTEDTAB, SelectedTab);
            rootNode.AppendNode(NODE_SELECTEDCONFIGTAB, SelectedConfigTab);
            // Report Cover Page
            ((HeaderDetails)HeaderInfos).SaveTo(rootNode);
            rootNode.AppendNode(NODE_KEEPHEADERDETAILS, KeepHeaderDetails);
            rootNode.AppendNode(NODE_WICOUPLING, WICoupling);
            rootNode.AppendNode(NODE_TEMPERATURESENSOR, TemperatureSensor);
            rootNode.AppendNode(NODE_PRESSURESENSOR, PressureSensor);
            rootNode.AppendNode(NODE_REMARKS, Remarks);

            rootNode.AppendNode(NODE_INCLUDESUMMARYCHART1, IncludeSummaryChart1);
            rootNode.AppendNode(NODE_SUMMARYCHART1LOGGERCOL, SummaryChart1LoggerCol);
            rootNode.AppendNode(NODE_INCLUDESUMMARYCHART2, IncludeSummaryChart2);
            rootNode.AppendNode(NODE_SUMMARYCHART2LOGGERCOL, SummaryChart2LoggerCol);
            rootNode.AppendNode(NODE_SHOWFIRSTSNAPONSUMMARYPAGE, ShowFirstSnapOnSummaryPage);
            rootNode.AppendNode(NODE_EXPORTDATA, ExportData);
            rootNode.AppendNode(NODE_AUTOOPENREPORT, AutoOpenReport);
            rootNode.AppendNode(NODE_EMBEDORIGINALDATA, EmbedOriginalData);

            // Diagram configs
            foreach (DiagramPageDiagram diagramPageDiagram in DiagramPageDiagrams)
            {
                // The foreach casts each element to DiagramPageDiagram. Every element added by
                // this class's Add methods and by InitializeSilent is of that type; an element of
                // any other IDiagramPageDiagram implementation would throw InvalidCastException
                // here.
                diagramPageDiagram.SaveTo(rootNode);
            }
            // Disturbance configs
            foreach (Disturbance disturbance in Disturbances)
            {
                // Each disturbance writes its own subtree under the same ReportView element, after
                // all diagram entries, and the same cast rule applies.
                disturbance.SaveTo(rootNode);
            }
            // MeasuringPoints
            foreach (MeasuringPoint measuringPoint in MeasuringPoints)
            {
                // Measuring points are written last among the lists, and Disturbance and
                // MeasuringPoint entries are read back by their own LoadListFrom from this same
                // element.
                measuringPoint.SaveTo(rootNode);
            }

            ((LeastRecentlyUsedHeaderDetails)LeastRecentlyUsedHeaderInfos).SaveTo(rootNode);

            ((CompareReportConfig)CompareReportConfig).SaveTo(rootNode);

            ((UncertaintyReportConfig)UncertaintyReportConfig).SaveTo(rootNode);
        }

        #endregion

        #region public properties

        /// <seealso cref="IReportViewConfig.IsConfigurationExpanded" />
        public bool IsConfigurationExpanded
        {
            get { return m_IsConfigurationExpanded; }
            set
            {
                // Assigning the current value returns early, so no change is reported. Only a real
                // change calls Changed with the node name, old value and new value; for example,
                // setting false to true reports (IsConfigurationExpanded, false, true).
                if (m_IsConfigurationExpanded == value)
                    return;
                bool oldvalue = m_IsConfigurationExpanded;
                m_IsConfigurationExpanded = value;
                Changed(NODE_ISCONFIGURATIONEXPANDED, oldvalue, value);
            }
        }

        /// <seealso cref="IReportViewConfig.SelectedTab" />
        public int SelectedTab
        {
            get { return m_SelectedTab; }
            set
            {
                // On a freshly built config, assigning int.MinValue is a no-op and raises nothing,
                // because that is the constructor default.
                if (m_SelectedTab == value)
                    return;
                int oldvalue = m_SelectedTab;
                m_SelectedTab = value;
                Changed(NODE_SELECTEDTAB, oldvalue, value);
            }
        }

        /// <seealso cref="IReportViewConfig.SelectedConfigTab" />
        public int SelectedConfigTab
        {
            get { return m_SelectedConfigTab; }
            set
            {
                // SelectedConfigTab is independent of SelectedTab; no setter checks one against
                // the other or against any range.
                if (m_SelectedConfigTab == value)
                    return;
                int oldvalue = m_SelectedConfigTab;
                m_SelectedConfigTab = value;
                Changed(NODE_SELECTEDCONFIGTAB, oldvalue, value);
            }
        }

        #region Report Cover

        /// <seealso cref="IReportViewConfig.HeaderInfos" />
        public IHeaderDetails HeaderInfos { get; private set; }

        /// <seealso cref="IReportViewConfig.KeepHeaderDetails" />
        public bool KeepHeaderDetails
        {
            get { return m_KeepHeaderDetails; }
            set
            {
                if (m_KeepHeaderDetails == value)
                    return;
                bool oldvalue = m_KeepHeaderDetails;
                m_KeepHeaderDetails = value;
                Changed(NODE_KEEPHEADERDETAILS, oldvalue, value);
            }
        }

        /// <seealso cref="IReportViewConfig.WICoupling" />
        public string WICoupling
        {
            get { return m_WICoupling; }
            set
            {
                // string == compares contents, so assigning an equal string held in a different
                // instance is ignored. Null and empty are different, so on a new config, whose
                // field is "", setting null reports a change from "" to null.
                if (m_WICoupling == value)
                    return;
                string oldvalue = m_WICoupling;
                m_WICoupling = value;
                Changed(NODE_WICOUPLING, oldvalue, value);
            }
        }

        public string TemperatureSensor
        {
            get { return m_TemperatureSensor; }
            set
            {
                if (m_TemperatureSensor == value)
                    return;
                string oldvalue = m_TemperatureSensor;
                m_TemperatureSensor = value;
                Changed(NODE_TEMPERATURESENSOR, oldvalue, value);
            }
        }

        public string PressureSensor
        {
            get { return m_PressureSensor; }
            set
            {
                if (m_PressureSensor == value)
                    return;
                string oldvalue = m_PressureSensor;
                m_PressureSensor = value;
                Changed(NODE_PRESSURESENSOR, oldvalue, value);
            }
        }

        /// <seealso cref="IReportViewConfig.Remarks" />
        public string Remarks
        {
            get { return m_Remarks; }
            set
            {
                if (m_Remarks == value)
                    return;
                string oldvalue = m_Remarks;
                m_Remarks = value;
                Changed(NODE_REMARKS, oldvalue, value);
            }
        }

        public bool IncludeSummaryChart1
        {
            get { return m_IncludeSummaryChart1; }
            set
            {
                if (m_IncludeSummaryChart1 == value)
                    return;
                bool oldValue = m_IncludeSummaryChart1;
                m_IncludeSummaryChart1 = value;
                Changed(NODE_INCLUDESUMMARYCHART1, oldValue, value);
            }
        }

        public uint SummaryChart1LoggerCol
        {
            get { return m_SummaryChart1LoggerCol; }
            set
            {
                // No setter ties a logger column to its include flag, so a column value is kept,
                // saved and copied even while IncludeSummaryChart1 is false.
                if (m_SummaryChart1LoggerCol == value)
                    return;
                uint oldValue = m_SummaryChart1LoggerCol;
                m_SummaryChart1LoggerCol = value;
                Changed(NODE_SUMMARYCHART1LOGGERCOL, oldValue, value);
            }
        }

        public bool IncludeSummaryChart2
        {
            get { return m_IncludeSummaryChart2; }
            set
            {
                if (m_IncludeSummaryChart2 == value)
                    return;
                bool oldValue = m_IncludeSummaryChart2;
                m_IncludeSummaryChart2 = value;
                Changed(NODE_INCLUDESUMMARYCHART2, oldValue, value);
            }
        }

        public uint SummaryChart2LoggerCol
        {
            get { return m_SummaryChart2LoggerCol; }
            set
            {
                if (m_SummaryChart2LoggerCol == value)
                    return;
                uint oldValue = m_SummaryChart2LoggerCol;
                m_SummaryChart2LoggerCol = value;
                Changed(NODE_SUMMARYCHART2LOGGERCOL, oldValue, value);
            }
        }

        public bool ShowFirstSnapOnSummaryPage
        {
            get { return m_ShowFirstSnapOnSummaryPage; }
            set
            {
                if (m_ShowFirstSnapOnSummaryPage == value)
                    return;
                bool oldvalue = m_ShowFirstSnapOnSummaryPage;
                m_ShowFirstSnapOnSummaryPage = value;
                Changed(NODE_SHOWFIRSTSNAPONSUMMARYPAGE, oldvalue, value);
            }
        }

        public bool ExportData
        {
            get { return m_ExportData; }
            set
            {
                if (m_ExportData == value)
                    return;
                bool oldvalue = m_ExportData;
                m_ExportData = value;
                Changed(NODE_EXPORTDATA, oldvalue, value);
            }
        }

        public bool AutoOpenReport
        {
            get { return m_AutoOpenReport; }
            set
            {
                if (m_AutoOpenReport == value)
                    return;
                bool oldvalue = m_AutoOpenReport;
                m_AutoOpenReport = value;
                Changed(NODE_AUTOOPENREPORT, oldvalue, value);
            }
        }

        public bool EmbedOriginalData
        {
            get { return m_EmbedOriginalData; }
            set
            {
                if (m_EmbedOriginalData == value)
                    return;
                bool oldvalue = m_EmbedOriginalData;
                m_EmbedOriginalData = value;
                Changed(NODE_EMBEDORIGINALDATA, oldvalue, value);
            }
        }

        #endregion

        #region Report

        /// <seealso cref="IReportViewConfig.DiagramPageDiagrams" />
        public IList<IDiagramPageDiagram> DiagramPageDiagrams
        {
            // AsReadOnly returns a ReadOnlyCollection wrapper over the current list, so callers
            // cannot add or remove through it and must use the Add/Delete/Clear methods, which
            // raise Changed. The wrapper shows later edits to that list, but not the new list that
            // InitializeSilent or LoadFromInternal puts in the field, so a wrapper obtained before
            // either call keeps showing the old entries.
            get { return m_DiagramPageDiagrams.AsReadOnly(); }
        }

        /// <seealso cref="IReportViewConfig.Disturbances" />
        public IList<IDisturbance> Disturbances
        {
            get { return m_Disturbances.AsReadOnly(); }
        }

        /// <seealso cref="IReportViewConfig.MeasuringPoints" />
        public IList<IMeasuringPoint> MeasuringPoints
        {
            // Each get creates a new wrapper, so two reads return different objects over the same
            // list.
            get { return m_MeasuringPoints.AsReadOnly(); }
        }

        #endregion

        #region LeastRecentlyUsed

        /// <seealso cref="IReportViewConfig.LeastRecentlyUsedHeaderInfos" />
        public ILeastRecentlyUsedHeaderDetails LeastRecentlyUsedHeaderInfos { get; private set; }

        #endregion

        #region Compare Conifg

        /// <summary>
        /// The private setter is used only in the constructor, so the same instance lives as long
        /// as this configuration and is filled in place by loads and copies.
        /// </summary>
        public ICompareReportConfig CompareReportConfig { get; private set; }

        #endregion

        #region Uncertainty Conifg

        public IUncertaintyReportConfig UncertaintyReportConfig { get; private set; }

        #endregion

        #endregion

        #region public functions

        #region Report

        #region Diagram page config

        /// <seealso cref="IReportViewConfig.AddNewDiagramPageDiagram()" />
        public IDiagramPageDiagram AddNewDiagramPageDiagram()
        {
            // The new item receives this configuration's ChangedCallback, so its later edits
            // report through the same delegate. Its addition is reported under the method name,
            // with null old and new values.
            IDiagramPageDiagram diagramPageDiagram = new DiagramPageDiagram(ChangedCallback);
            m_DiagramPageDiagrams.Add(diagramPageDiagram);
            Changed("AddNewDiagramPageDiagram", null, null);
            return diagramPageDiagram;
        }

        /// <seealso cref="IReportViewConfig.AddNewDiagramPageDiagram(IDiagramPageDiagram)" />
        public IDiagramPageDiagram AddNewDiagramPageDiagram(IDiagramPageDiagram master)
        {
            // The entry is a new object built from master through the DiagramPageDiagram
            // constructor; master itself is never put in the list.
            IDiagramPageDiagram diagramPageDiagram = new DiagramPageDiagram(master, ChangedCallback);
            m_DiagramPageDiagrams.Add(diagramPageDiagram);
            Changed("AddNewDiagramPageDiagram", null, null);
            return diagramPageDiagram;
        }

        /// <seealso cref="IReportViewConfig.DeleteDiagramPageDiagram" />
        public bool DeleteDiagramPageDiagram(IDiagramPageDiagram diagramPageDiagram)
        {
            // List.Remove drops the first matching entry and returns false when none matches.
            // Changed is raised in both cases, so only the returned value tells whether anything
            // was removed.
            bool boolResult = m_DiagramPageDiagrams.Remove(diagramPageDiagram);
            Changed("DeleteDiagramPageDiagram", null, null);
            return boolResult;
        }

        /// <seealso cref="IReportViewConfig.ClearDiagramPageDiagrams" />
        public void ClearDiagramPageDiagrams()
        {
            // The clear and its event happen even when the list is already empty.
            m_DiagramPageDiagrams.Clear();
            Changed("ClearDiagramPageDiagrams", null, null);
        }

        #endregion

        #region Disturbance

        /// <seealso cref="IReportViewConfig.AddNewDisturbance()" />
        public IDisturbance AddNewDisturbance()
        {
            IDisturbance disturbance = new Disturbance(ChangedCallback);
            m_Disturbances.Add(disturbance);
            Changed("AddNewDisturbance", null, null);
            return disturbance;
        }

        /// <seealso cref="IReportViewConfig.AddNewDisturbance(IDisturbance)" />
        public IDisturbance AddNewDisturbance(IDisturbance master)
        {
            IDisturbance disturbance = new Disturbance(master, ChangedCallback);
            m_Disturbances.Add(disturbance);
            Changed("AddNewDisturbance", null, null);
            return disturbance;
        }

        /// <seealso cref="IReportViewConfig.DeleteDisturbance" />
        public bool DeleteDisturbance(IDisturbance disturbance)
        {
            bool boolResult = m_Disturbances.Remove(disturbance);
            Changed("DeleteDisturbance", null, null);
            return boolResult;
        }

        /// <seealso cref="IReportViewConfig.ClearDisturbances" />
        public void ClearDisturbances()
        {
            m_Disturbances.Clear();
            Changed("ClearDisturbances", null, null);
        }

        #endregion

        #region Measuring point

        /// <seealso cref="IReportViewConfig.AddNewMeasuringPoint()" />
        public IMeasuringPoint AddNewMeasuringPoint()
        {
            IMeasuringPoint measuringPoint = new MeasuringPoint(ChangedCallback);
            m_MeasuringPoints.Add(measuringPoint);
            Changed("AddNewMeasuringPoint", null, null);
            return measuringPoint;
        }

        /// <seealso cref="IReportViewConfig.AddNewMeasuringPoint(IMeasuringPoint)" />
        public IMeasuringPoint AddNewMeasuringPoint(IMeasuringPoint master)
        {
            IMeasuringPoint measuringPoint = new MeasuringPoint(master, ChangedCallback);
            m_MeasuringPoints.Add(measuringPoint);
            Changed("AddNewMeasuringPoint", null, null);
            return measuringPoint;
        }

        /// <seealso cref="IReportViewConfig.DeleteMeasuringPoint" />
        public bool DeleteMeasuringPoint(IMeasuringPoint measuringPoint)
        {
            bool boolResult = m_MeasuringPoints.Remove(measuringPoint);
            Changed("DeleteMeasuringPoint", null, null);
            return boolResult;
        }

        /// <seealso cref="IReportViewConfig.ClearMeasuringPoints" />
        public void ClearMeasuringPoints()
        {
            m_MeasuringPoints.Clear();
            Changed("ClearMeasuringPoints", null, null);
        }

        #endregion

        #endregion

        #region Initialize from master

        /// <seealso cref="IReportViewConfig.Initialize(IReportViewConfig)" />
        public void Initialize(IReportViewConfig master)
        {
            // InitializeSilent copies everything without events, and one parameterless Changed
            // follows, as in LoadFrom.
            InitializeSilent(master);
            Changed();
        }

        /// <seealso cref="IReportViewConfig.InitializeSilent(IReportViewConfig)" />
        public void InitializeSilent(IReportViewConfig master)
        {
            // Scalar fields are assigned directly, bypassing the setters, so no per-field change
            // is raised even where values differ; a null master throws NullReferenceException at
            // this first read.
            m_IsConfigurationExpanded = master.IsConfigurationExpanded;
            m_SelectedTab = master.SelectedTab;
            m_SelectedConfigTab = master.SelectedConfigTab;

            ((HeaderDetails)HeaderInfos).InitializeSilent(master.HeaderInfos);
            m_KeepHeaderDetails = master.KeepHeaderDetails;
            m_WICoupling = master.WICoupling;
            m_TemperatureSensor = master.TemperatureSensor;
            m_PressureSensor = master.PressureSensor;
            m_Remarks = master.Remarks;

            m_IncludeSummaryChart1 = master.IncludeSummaryChart1;
            m_SummaryChart1LoggerCol = master.SummaryChart1LoggerCol;
            m_IncludeSummaryChart2 = master.IncludeSummaryChart2;
            m_SummaryChart2LoggerCol = master.SummaryChart2LoggerCol;
            m_ShowFirstSnapOnSummaryPage = master.ShowFirstSnapOnSummaryPage;
            m_ExportData = master.ExportData;
            m_AutoOpenReport = master.AutoOpenReport;
            m_EmbedOriginalData = master.EmbedOriginalData;

            // DiagramPageDiagrams
            m_DiagramPageDiagrams = new List<IDiagramPageDiagram>();
            // Each entry is a new object built from the master's entry and bound to this
            // configuration's callback, so the master's entries are never shared with this list.
            foreach (IDiagramPageDiagram masterDiagramPageDiagram in master.DiagramPageDiagrams)
            {
                IDiagramPageDiagram diagramPageDiagram = new DiagramPageDiagram(masterDiagramPageDiagram, ChangedCallback);
                m_DiagramPageDiagrams.Add(diagramPageDiagram);
            }

            // Disturbances
            m_Disturbances = new List<IDisturbance>();
            foreach (IDisturbance masterDisturbance in master.Disturbances)
            {
                IDisturbance disturbance = new Disturbance(masterDisturbance, ChangedCallback);
                m_Disturbances.Add(disturbance);
            }

            // MeasuringPoints
            m_MeasuringPoints = new List<IMeasuringPoint>();
            foreach (IMeasuringPoint masterMeasuringPoint in master.MeasuringPoints)
            {
                IMeasuringPoint measuringPoint = new MeasuringPoint(masterMeasuringPoint, ChangedCallback);
                m_MeasuringPoints.Add(measuringPoint);
            }

            ((LeastRecentlyUsedHeaderDetails)LeastRecentlyUsedHeaderInfos).InitializeSilent(master.LeastRecentlyUsedHeaderInfos);
            ((CompareReportConfig)CompareReportConfig).InitializeSilent(master.CompareReportConfig);
            ((UncertaintyReportConfig)UncertaintyReportConfig).InitializeSilent(master.UncertaintyReportConfig);
        }

        #endregion

        #endregion

        #region private functions

        ///<summary>
        /// Read the current UI configuration from the given configuration file node. See Remarks!
        ///</summary>
        ///<param name="rootNode">Any XML root node taken from <see cref="XmlDocument"/></param>
        private void LoadFromInternal(XmlNode rootNode)
        {
            // Values are read straight into the fields through out parameters, so no setter runs
            // and no change is raised. LoadFrom raises a single event afterwards, and LoadListFrom
            // raises none.
            rootNode.ReadSubnode(NODE_ISCONFIGURATIONEXPANDED, out m_IsConfigurationExpanded);
            rootNode.ReadSubnode(NODE_SELECTEDTAB, out m_SelectedTab);
            rootNode.ReadSubnode(NODE_SELECTEDCONFIGTAB, out m_SelectedConfigTab);

            rootNode.ReadSubnode(NODE_KEEPHEADERDETAILS, out m_KeepHeaderDetails);
            rootNode.ReadSubnode(NODE_WICOUPLING, out m_WICoupling);
            rootNode.ReadSubnode(NODE_TEMPERATURESENSOR, out m_TemperatureSensor);
            rootNode.ReadSubnode(NODE_PRESSURESENSOR, out m_PressureSensor);
            rootNode.ReadSubnode(NODE_REMARKS, out m_Remarks);

            rootNode.ReadSubnode(NODE_INCLUDESUMMARYCHART1, out m_IncludeSummaryChart1);
            rootNode.ReadSubnode(NODE_SUMMARYCHART1LOGGERCOL, out m_SummaryChart1LoggerCol);
            rootNode.ReadSubnode(NODE_INCLUDESUMMARYCHART2, out m_IncludeSummaryChart2);
            rootNode.ReadSubnode(NODE_SUMMARYCHART2LOGGERCOL, out m_SummaryChart2LoggerCol);
            rootNode.ReadSubnode(NODE_SHOWFIRSTSNAPONSUMMARYPAGE, out m_ShowFirstSnapOnSummaryPage);
            rootNode.ReadSubnode(NODE_EXPORTDATA, out m_ExportData);
            rootNode.ReadSubnode(NODE_AUTOOPENREPORT, out m_AutoOpenReport);
            // After the scalars, the header details, the three lists, the recently-used headers
            // and the compare and uncertainty configs are loaded from the same ReportView element.
            // The child objects are filled in place, while each list field receives a new list
            // built from its matching subtrees.
            rootNode.ReadSubnode(NODE_EMBEDORIGINALDATA, out m_EmbedOriginalData);

            ((HeaderDetails)HeaderInfos).LoadFromSilent(rootNode);

            // DiagramPageDiagrams
            m_DiagramPageDiagrams = DiagramPageDiagram.LoadListFrom(rootNode, ChangedCallback);
            // Disturbances
            m_Disturbances = Disturbance.LoadListFrom(rootNode, ChangedCallback);
            // MeasuringPoints
            m_MeasuringPoints = MeasuringPoint.LoadListFrom(rootNode, ChangedCallback);

            // LeastRecentlyUsed
            ((LeastRecentlyUsedHeaderDetails)LeastRecentlyUsedHeaderInfos).LoadFromSilent(rootNode);

            ((CompareReportConfig)CompareReportConfig).LoadFromSilent(rootNode);
            ((UncertaintyReportConfig)UncertaintyReportConfig).LoadFromSilent(rootNode);
        }

        #endregion
    }
}
