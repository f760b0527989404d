/*
 * Forms the root of the configuration tree. Eleven sections, from global settings through data
 * source to each view, are created in the constructor with one shared callback. They are loaded,
 * saved and copied in the same fixed order inside the LordeNoConfiguration element. SaveTo stamps
 * the element with the current version, but loading does not read that attribute here. LoadFrom
 * and Initialize do their work silently and then send one change naming this root, while edits
 * inside any section are reported by that section itself.
 */
using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Root of the configuration tree. Stored as the LordeNoConfiguration element, whose Version
    /// attribute tells ConfigurationMigrator from which version a file has to be migrated.
    /// </summary>
    public class Configuration : ConfigurationBase, IConfiguration
    {
        private const string NODE_ROOT = "LordeNoConfiguration";
        private const string ATTR_VERSION = "Version";

        /// <summary>
        /// Every section gets the same callback, so a change anywhere in the tree is reported
        /// through it.
        /// </summary>
        public Configuration(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            // The sections are never replaced after this, so the casts to concrete types in the
            // methods below always match the objects stored here.
            GlobalConfig = new GlobalConfig(changedCallback);
            DataSourceConfig = new DataSourceConfig(changedCallback);
            DataView = new DataViewConfig(changedCallback);
            SignalView = new SignalViewConfig(changedCallback);
            TotalizerView = new TotalizerViewConfig(changedCallback);
            LogicAnalyserView = new LogicAnalyserConfig(changedCallback);
            TrendView = new TrendViewConfig(changedCallback);
            MeasurementView = new MeasurementViewConfig(changedCallback);
            DiagnosticsView = new DiagnosticsViewConfig(changedCallback);
            ReportView = new ReportViewConfig(changedCallback);
            SetupView = new SetupViewConfig(changedCallback);
        }

        /// <summary>
        /// Builds a new tree with the given callback and copies the master into it without
        /// reporting anything.
        /// </summary>
        public Configuration(IConfiguration master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        /// <summary>
        /// Loads every section without reports, then sends a single change with no element name and
        /// no values, so a listener sees one notification for the whole load rather than one per
        /// field.
        /// </summary>
        public void LoadFrom(XmlNode parentNode)
        {
            LoadFromSilent(parentNode);
            Changed();
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            // All sections are looked up under this one element, so each section's own element
            // must be a direct child of it.
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);

            ((GlobalConfig)GlobalConfig).LoadFromSilent(rootNode);
            ((DataSourceConfig)DataSourceConfig).LoadFromSilent(rootNode);
            ((DataViewConfig)DataView).LoadFromSilent(rootNode);
            ((SignalViewConfig)SignalView).LoadFromSilent(rootNode);
            ((TotalizerViewConfig)TotalizerView).LoadFromSilent(rootNode);
            ((LogicAnalyserConfig)LogicAnalyserView).LoadFromSilent(rootNode);
            ((TrendViewConfig)TrendView).LoadFromSilent(rootNode);
            ((MeasurementViewConfig)MeasurementView).LoadFromSilent(rootNode);
            ((DiagnosticsViewConfig)DiagnosticsView).LoadFromSilent(rootNode);
            ((ReportViewConfig)ReportView).LoadFromSilent(rootNode);
            ((SetupViewConfig)SetupView).LoadFromSilent(rootNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);
            // The version comes from ConfigurationVersions.CurrentVersion, so a saved file always
            // carries the version of the running code rather than the one it was loaded from.
            XmlUtilities.AppendAttribute(rootNode, ATTR_VERSION, ConfigurationVersions.CurrentVersion.ToString());

            ((GlobalConfig)GlobalConfig).SaveTo(rootNode);
            ((DataSourceConfig)DataSourceConfig).SaveTo(rootNode);
            ((DataViewConfig)DataView).SaveTo(rootNode);
            ((SignalViewConfig)SignalView).SaveTo(rootNode);
            ((TotalizerViewConfig)TotalizerView).SaveTo(rootNode);
            ((LogicAnalyserConfig)LogicAnalyserView).SaveTo(rootNode);
            ((TrendViewConfig)TrendView).SaveTo(rootNode);
            ((MeasurementViewConfig)MeasurementView).SaveTo(rootNode);
            ((DiagnosticsViewConfig)DiagnosticsView).SaveTo(rootNode);
            ((ReportViewConfig)ReportView).SaveTo(rootNode);
            ((SetupViewConfig)SetupView).SaveTo(rootNode);
        }

        /// <summary>
        /// Set only in the constructor; the private setters keep outside code from swapping a
        /// section out.
        /// </summary>
        public IGlobalConfig GlobalConfig { get; private set; }
        public IDataSourceConfig DataSourceConfig { get; private set; }
        public IDataViewConfig DataView { get; private set; }
        public ISignalViewConfig SignalView { get; private set; }
        public ITotalizerViewConfig TotalizerView { get; private set; }
        public ILogicAnalyserConfig LogicAnalyserView { get; private set; }
        public ITrendViewConfig TrendView { get; private set; }
        public IMeasurementViewConfig MeasurementView { get; private set; }
        public IDiagnosticsViewConfig DiagnosticsView { get; private set; }
        public IReportViewConfig ReportView { get; private set; }
        public ISetupViewConfig SetupView { get; private set; }

        /// <summary>
        /// Copies all sections from the master silently, then reports one change for the root; the
        /// sections themselves report nothing during the copy.
        /// </summary>
        public void Initialize(IConfiguration master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// The master may be any IConfiguration; only its section interfaces are read, while the
        /// casts apply to this object's own sections.
        /// </summary>
        public void InitializeSilent(IConfiguration master)
        {
            ((GlobalConfig)GlobalConfig).InitializeSilent(master.GlobalConfig);
            ((DataSourceConfig)DataSourceConfig).InitializeSilent(master.DataSourceConfig);
            ((DataViewConfig)DataView).InitializeSilent(master.DataView);
            ((SignalViewConfig)SignalView).InitializeSilent(master.SignalView);
            ((TotalizerViewConfig)TotalizerView).InitializeSilent(master.TotalizerView);
            ((LogicAnalyserConfig)LogicAnalyserView).InitializeSilent(master.LogicAnalyserView);
            ((TrendViewConfig)TrendView).InitializeSilent(master.TrendView);
            ((MeasurementViewConfig)MeasurementView).InitializeSilent(master.MeasurementView);
            ((DiagnosticsViewConfig)DiagnosticsView).InitializeSilent(master.DiagnosticsView);
            ((ReportViewConfig)ReportView).InitializeSilent(master.ReportView);
            ((SetupViewConfig)SetupView).InitializeSilent(master.SetupView);
        }
    }
}
