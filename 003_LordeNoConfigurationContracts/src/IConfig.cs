/*
 * Declares settings contracts for tab and trend-view layouts with their diagrams and series, unit
 * selections, storage folders, update details, window placement and three families of device
 * connection profiles. Every interface has an Initialize method that takes another instance of the
 * same interface as its master. The interfaces that hold collections pair a get-only IList with
 * AddNew, AddNew(master), Delete and Clear methods. Settings nest through get-only properties, so
 * a chain such as trend view, diagram, series is reached from the top object down.
 */
namespace LordeNo.Configuration.Contracts
{
    public interface ISingleMeasurementTabConfig
    {
        string TabName { get; set; }
        /// <summary>
        /// Diagrams has no setter, so through this interface the list instance stays fixed, and its
        /// contents change through the methods below or through the IList itself.
        /// </summary>
        System.Collections.Generic.IList<ISingleMeasurementDiagramConfig> Diagrams { get; }

        ISingleMeasurementDiagramConfig AddNewDiagram();

        /// <summary>
        /// This overload takes an existing diagram config as master, the same parameter shape
        /// Initialize uses, while the parameterless form takes none; both return the new entry to
        /// the caller.
        /// </summary>
        ISingleMeasurementDiagramConfig AddNewDiagram(ISingleMeasurementDiagramConfig master);

        /// <summary>
        /// Deletion returns a bool to the caller; the interface does not fix what false means.
        /// </summary>
        bool DeleteDiagram(ISingleMeasurementDiagramConfig singleMeasurementDiagramConfig);

        void ClearDiagrams();

        /// <summary>
        /// Four independent bool flags, one per named section; none depends on another in this
        /// contract.
        /// </summary>
        bool IsInspectionExpanded { get; set; }

        bool IsDiagnosticsExpanded { get; set; }

        bool IsConfigurationExpanded { get; set; }

        bool IsExportExpanded { get; set; }

        void Initialize(ISingleMeasurementTabConfig master);
    }

    /// <summary>
    /// Both directories are kept as plain strings, with no path type or check in the contract.
    /// </summary>
    public interface IStorageConfig
    {
        string LastDirectoryForConfigurationFiles { get; set; }
        string LastDirectoryForDataFiles { get; set; }
        void Initialize(IStorageConfig master);
    }

    /// <summary>
    /// Port is a plain int, so the interface sets no range on it, and IP is free text rather than a
    /// parsed address.
    /// </summary>
    public interface ITCPConfig
    {
        string IP { get; set; }
        int Port { get; set; }
        void Initialize(ITCPConfig master);
    }

    /// <summary>
    /// Only Initialize is declared, so this contract carries no settings of its own beyond taking a
    /// master.
    /// </summary>
    public interface ITotalizerViewConfig
    {
        void Initialize(ITotalizerViewConfig master);
    }

    public interface ITrendViewConfig
    {
        /// <summary>
        /// Trend view repeats the collection pattern of the tab config, one level above
        /// ITrendViewDiagramConfig.
        /// </summary>
        System.Collections.Generic.IList<ITrendViewDiagramConfig> TrendViewDiagramConfigs { get; }

        ITrendViewDiagramConfig AddNewTrendViewDiagramConfig();

        ITrendViewDiagramConfig AddNewTrendViewDiagramConfig(ITrendViewDiagramConfig master);

        bool DeleteTrendViewDiagramConfig(ITrendViewDiagramConfig trendViewDiagramConfig);

        void ClearTrendViewDiagramConfigs();

        bool IsInspectionExpanded { get; set; }

        bool IsConfigurationExpanded { get; set; }

        void Initialize(ITrendViewConfig master);
    }

    public interface ITrendViewDiagramConfig
    {
        bool IsVisible { get; set; }

        string DiagramName { get; set; }

        double DiagramSize { get; set; }

        double MinDiagramSize { get; set; }

        /// <summary>
        /// Position is unsigned, so it can never go below zero; DiagramSize and MinDiagramSize are
        /// doubles with no relation fixed here.
        /// </summary>
        uint Position { get; set; }

        System.Collections.Generic.IList<IDiagramSeriesConfig> Series { get; }

        /// <summary>
        /// YAxis is singular and get-only, unlike Series, so each diagram exposes exactly one axis
        /// object that can't be swapped through this interface.
        /// </summary>
        IDiagramYAxisConfig YAxis { get; }

        IDiagramSeriesConfig AddNewSerie();

        IDiagramSeriesConfig AddNewSerie(IDiagramSeriesConfig master);

        bool DeleteSerie(IDiagramSeriesConfig diagramSeriesConfig);

        void ClearSeries();

        void Initialize(ITrendViewDiagramConfig master);
    }

    public interface IUncertaintyReportConfig
    {
        bool Enabled { get; set; }

        string MeasurementPoint { get; set; }

        string WallThicknessMeasurement { get; set; }

        string OuterDiameterMeasurement { get; set; }

        /// <summary>
        /// The two doubles bound a flow velocity range, both named in meters per second.
        /// </summary>
        double FlowVelocityMinMetersPerSecond { get; set; }
        double FlowVelocityMaxMetersPerSecond { get; set; }
        void Initialize(IUncertaintyReportConfig master);
    }

    public interface IUnitConfig
    {
        /// <summary>
        /// GlobalPhysicalProperty is a uint id, while SelectedUnitId is a signed int;
        /// UseUnitAsSelectedInXML is a bool switch beside them.
        /// </summary>
        uint GlobalPhysicalProperty { get; set; }
        bool UseUnitAsSelectedInXML { get; set; }
        int SelectedUnitId { get; set; }
        void Initialize(IUnitConfig master);
    }

    public interface IUnitsConfig
    {
        /// <summary>
        /// Two separate lists, each with its own add, delete and clear methods; changing one list
        /// goes through its own methods only.
        /// </summary>
        System.Collections.Generic.IList<IUnitConfig> Units { get; }

        System.Collections.Generic.IList<IChannelUnitConfig> ChannelUnits { get; }

        IUnitConfig AddNewUnit();

        IUnitConfig AddNewUnit(IUnitConfig master);

        bool DeleteUnit(IUnitConfig unitConfig);

        void ClearUnits();

        IChannelUnitConfig AddNewChannelUnit();

        IChannelUnitConfig AddNewChannelUnit(IChannelUnitConfig master);

        bool DeleteChannelUnit(IChannelUnitConfig channelUnitConfig);

        void ClearChannelUnits();

        void Initialize(IUnitsConfig master);
    }

    /// <summary>
    /// All text fields are plain strings; the two Check flags are independent bools.
    /// </summary>
    public interface IUpdateConfig
    {
        string FirstName { get; set; }
        string LastName { get; set; }
        string EMail { get; set; }
        string Company { get; set; }
        string Password { get; set; }
        bool CheckForUpdate { get; set; }
        bool CheckForInternalReleases { get; set; }
        string DownloadDirectoryToRemove { get; set; }
        void Initialize(IUpdateConfig master);
    }

    /// <summary>
    /// The Bluetooth and COM variants both hold an ICOMConfig, while the TCP variant holds an
    /// ITCPConfig; all three pair it with an IAutoReadSettings.
    /// </summary>
    public interface IV25_Bluetooth
    {
        ICOMConfig COMConfig { get; }

        IAutoReadSettings AutoReadSettings { get; }

        void Initialize(IV25_Bluetooth master);
    }

    public interface IV25_Bluetooth_Config
    {
        /// <summary>
        /// CurrentConfig is a single get-only connection object, kept apart from the LRUs list of
        /// entries.
        /// </summary>
        IV25_Bluetooth CurrentConfig { get; }

        System.Collections.Generic.IList<IV25_Bluetooth_LRUEntry> LRUs { get; }

        IV25_Bluetooth_LRUEntry AddNewLRU();

        IV25_Bluetooth_LRUEntry AddNewLRU(IV25_Bluetooth_LRUEntry master);

        bool DeleteLRU(IV25_Bluetooth_LRUEntry v25_Bluetooth_LRUEntry);

        void ClearLRUs();

        void Initialize(IV25_Bluetooth_Config master);
    }

    public interface IV25_Bluetooth_LRUEntry
    {
        /// <summary>
        /// Each entry pairs an ILRUDeviceInfo with a full IV25_Bluetooth, so one entry holds both
        /// the device info and its connection settings.
        /// </summary>
        ILRUDeviceInfo LRUDeviceInfo { get; }

        IV25_Bluetooth V25_Bluetooth { get; }

        void Initialize(IV25_Bluetooth_LRUEntry master);
    }

    public interface IV25_COM
    {
        ICOMConfig COMConfig { get; }

        IAutoReadSettings AutoReadSettings { get; }

        void Initialize(IV25_COM master);
    }

    /// <summary>
    /// Same shape as IV25_Bluetooth_Config, with IV25_COM in place of IV25_Bluetooth.
    /// </summary>
    public interface IV25_COM_Config
    {
        IV25_COM CurrentConfig { get; }

        System.Collections.Generic.IList<IV25_COM_LRUEntry> LRUs { get; }

        IV25_COM_LRUEntry AddNewLRU();

        IV25_COM_LRUEntry AddNewLRU(IV25_COM_LRUEntry master);

        bool DeleteLRU(IV25_COM_LRUEntry v25_COM_LRUEntry);

        void ClearLRUs();

        void Initialize(IV25_COM_Config master);
    }

    public interface IV25_COM_LRUEntry
    {
        ILRUDeviceInfo LRUDeviceInfo { get; }

        IV25_COM V25_COM { get; }

        void Initialize(IV25_COM_LRUEntry master);
    }

    public interface IV25_TCP
    {
        ITCPConfig TCPConfig { get; }

        IAutoReadSettings AutoReadSettings { get; }

        void Initialize(IV25_TCP master);
    }

    /// <summary>
    /// Same shape again, with IV25_TCP entries.
    /// </summary>
    public interface IV25_TCP_Config
    {
        IV25_TCP CurrentConfig { get; }

        System.Collections.Generic.IList<IV25_TCP_LRUEntry> LRUs { get; }

        IV25_TCP_LRUEntry AddNewLRU();

        IV25_TCP_LRUEntry AddNewLRU(IV25_TCP_LRUEntry master);

        bool DeleteLRU(IV25_TCP_LRUEntry v25_TCP_LRUEntry);

        void ClearLRUs();

        void Initialize(IV25_TCP_Config master);
    }

    public interface IV25_TCP_LRUEntry
    {
        ILRUDeviceInfo LRUDeviceInfo { get; }

        IV25_TCP V25_TCP { get; }

        void Initialize(IV25_TCP_LRUEntry master);
    }

    public interface IWindowPlacementConfig
    {
        /// <summary>
        /// IsValid is a settable flag stored alongside the placement values.
        /// </summary>
        bool IsValid { get; set; }

        int Length { get; set; }

        int Flags { get; set; }

        int ShowCmd { get; set; }

        /// <summary>
        /// Placement is stored as a min point, a max point and a normal rectangle given by its
        /// left, top, right and bottom edges, all as ints.
        /// </summary>
        int MinPosX { get; set; }

        int MinPosY { get; set; }

        int MaxPosX { get; set; }

        int MaxPoxY { get; set; }

        int NormalPosLeft { get; set; }

        int NormalPosTop { get; set; }

        int NormalPosRight { get; set; }

        int NormalPosBottom { get; set; }

        /// <summary>
        /// Like every interface here, takes a master of its own type.
        /// </summary>
        void Initialize(IWindowPlacementConfig master);
    }
}
