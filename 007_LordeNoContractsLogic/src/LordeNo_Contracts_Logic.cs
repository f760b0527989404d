using System.Collections.Generic;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using System;
using System.Collections;

namespace LordeNo.Contracts.Logic
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Versions {
        
        public VersionInfo CurrentVersion;
        
        public VersionInfo TestVersion;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("CurrentVersion", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(IsNullable=true)]
        public VersionInfo[] OldVersions;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("TestVersion", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(IsNullable=true)]
        public VersionInfo[] OldTestVersions;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Product;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VersionInfo {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Hash;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Uri;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShareId;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FileName;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value;
    }

    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public class UpdateStateEventArgs : EventArgs
    {
        public UpdateStateEventArgs(EUpdateState updateState)
        {
            UpdateState = updateState;
        }

        public EUpdateState UpdateState { get; private set; }
    }

    public class DownloadUpdateCompletedEventArgs : UpdateStateEventArgs
    {
        public DownloadUpdateCompletedEventArgs(string pathToExtractedSetup, bool isAutomaticInstallationOffered, EUpdateState updateState)
            : base(updateState)
        {
            PathToExtractedSetup = pathToExtractedSetup;
            IsAutomaticInstallationOffered = isAutomaticInstallationOffered;
        }

        public string PathToExtractedSetup { get; private set; }

        public bool IsAutomaticInstallationOffered { get; private set; }
    }

#region LogicConnectionEventArgs

    public class LogicConnectionEventArgs : EventArgs
    {
        public LogicConnectionEventArgs(ILogicConnection connection)
        {
            Connection = connection;
        }

        public ILogicConnection Connection { get; private set; }
    }

    public class LogicConnectionStateEventArgs : EventArgs
    {
        public LogicConnectionStateEventArgs(ELogicConnectionState connectionState)
        {
            ConnectionState = connectionState;
        }

        public ELogicConnectionState ConnectionState { get; private set; }
    }

#endregion

#region LogicDeviceControlEventArgs

    public class LogicDeviceControlEventArgs : EventArgs
    {
        public LogicDeviceControlEventArgs(ILogicDeviceControl deviceControl)
        {
            DeviceControl = deviceControl;
        }

        public ILogicDeviceControl DeviceControl { get; private set; }
    }

#endregion

#region LogicDeviceDataEventArgs

    public class LogicDeviceDataEventArgs : EventArgs
    {
        public LogicDeviceDataEventArgs(ILogicDeviceData deviceData)
        {
            DeviceData = deviceData;
        }

        public ILogicDeviceData DeviceData { get; private set; }
    }

#endregion

#region LogicDataSetEventArgs

    public class LogicDataSetEventArgs : EventArgs
    {
        public LogicDataSetEventArgs(ILogicDataSet dataSet)
        {
            DataSet = dataSet;
        }

        public ILogicDataSet DataSet { get; private set; }
    }

    public class LogicDataSetEnabledEventArgs : LogicDataSetEventArgs
    {
        public LogicDataSetEnabledEventArgs(ILogicDataSet dataSet, bool isEnabled)
            : base(dataSet)
        {
            IsEnabled = isEnabled;
        }

        public bool IsEnabled { get; private set; }
    }

    public class LogicDataSetActiveChangedEventArgs : LogicDataSetEventArgs
    {
        public LogicDataSetActiveChangedEventArgs(ILogicDataSet dataSet, bool isActive)
            : base(dataSet)
        {
            IsActive = isActive;
        }

        public bool IsActive { get; private set; }
    }

    public class LogicDataSetMarkedChangedEventArgs : LogicDataSetEventArgs
    {
        public LogicDataSetMarkedChangedEventArgs(ILogicDataSet dataSet, bool isMarked)
            : base(dataSet)
        {
            IsMarked = isMarked;
        }

        public bool IsMarked { get; private set; }
    }

    public class LogicDataSetLiveStateEventArgs : LogicDataSetEventArgs
    {
        public LogicDataSetLiveStateEventArgs(ILogicDataSet dataSet, EDataSetLiveState liveState)
            : base(dataSet)
        {
            LiveState = liveState;
        }

        public EDataSetLiveState LiveState { get; private set; }
    }

    public class LogicDataSetInsertedEventArgs : LogicDataSetEventArgs
    {
        public LogicDataSetInsertedEventArgs(ILogicDataSet dataSet, int position)
            : base(dataSet)
        {
            Position = position;
        }

        public int Position { get; private set; }
    }

#endregion

#region PrimaryMeasurementTaskTypeEventArgs

    public class PrimaryMeasurementTaskTypeEventArgs : EventArgs
    {
        public PrimaryMeasurementTaskTypeEventArgs(EPrimaryMeasurementTaskType measurementTaskType)
        {
            MeasurementTaskType = measurementTaskType;
        }

        public EPrimaryMeasurementTaskType MeasurementTaskType { get; private set; }
    }

#endregion

#region VirtualDataSetInsertedEventArgs

    public class VirtualDataSetInsertedEventArgs : LogicDataSetInsertedEventArgs
    {
        public VirtualDataSetInsertedEventArgs(ILogicDataSet dataSet, int position, IVirtualDataSet virtualDataSet)
            : base(dataSet, position)
        {
            VirtualDataSet = virtualDataSet;
        }

        public IVirtualDataSet VirtualDataSet { get; private set; }
    }

#endregion

#region VirtualDataSetEventArgs

    public class VirtualDataSetEventArgs : EventArgs
    {
        public VirtualDataSetEventArgs(IVirtualDataSet virtualDataSet)
        {
            VirtualDataSet = virtualDataSet;
        }

        public IVirtualDataSet VirtualDataSet { get; private set; }
    }

#endregion

#region Utilities

    public static class TransmitterValueExtensions
    {
        public static bool IsActive(this ITransmitterValue<EUsage> transmitterValue)
        {
            return !transmitterValue.IsIrrelevant
                && (transmitterValue.Value == EUsage.On
                 || (transmitterValue.Value == EUsage.FactoryDefault && transmitterValue.DefaultValue == EUsage.On));
        }

        public static bool IsDefault(this ITransmitterValue<EUsage> transmitterValue)
        {
            return transmitterValue.Value == EUsage.FactoryDefault;
        }

        public static bool IsInsideLimits(this ITransmitterValue transmitterValue, double min, double max)
        {
            return min <= transmitterValue.ValueInDefaultUnit && transmitterValue.ValueInDefaultUnit <= max;
        }

        public static bool IsEqual(this ITransmitterValue<double> transmitterValue1, ITransmitterValue<double> transmitterValue2)
        {
            // use the bigger one to define epsilon
            var maxAbsValue = System.Math.Max(System.Math.Abs(transmitterValue1.Value), System.Math.Abs(transmitterValue2.Value));
            var epsilon = maxAbsValue * 1e-06;
            var delta = System.Math.Abs(transmitterValue1.Value - transmitterValue2.Value);
            if (delta > epsilon)
            {
                return false;
            }

            return true;
        }

        public static bool IsEqual(this ITransmitterValue transmitterValue1, ITransmitterValue transmitterValue2)
        {
            double value1 = transmitterValue1.Value;
            double value2 = transmitterValue1.Unit.FromDefaultValue(transmitterValue2.ValueInDefaultUnit, false);

            double delta = System.Math.Abs(value1 - value2);
            double deltaRound = System.Math.Round(delta, transmitterValue1.Unit.DecimalPlaces);

            // Compare only after conversion and rounding.
            return deltaRound < double.Epsilon;
        }
    }
    
#endregion

    public class AddSensorConflicts
    {
        public List<AddSensorConflict> Conflicts { get; private set; }

        public AddSensorConflicts()
        {
            Conflicts = new List<AddSensorConflict>();
        }

        public void AddConflict(EAddSensorConflict category)
        {
            Conflicts.Add(new AddSensorConflict(category));
        }
    }

    public class AddSensorConflict
    {
        public EAddSensorConflict Category { get; private set; }

        public AddSensorConflict(EAddSensorConflict category)
        {
            Category = category;
        }
    }

    public class ReportDiagrams
    {
        public IList<ReportDiagram> SummaryDiagrams;
        public IList<ReportDiagram> SummarySignalSnaps;
        public IList<ReportDiagram> SignalSnaps;
        public IList<ReportDiagram> DiagramsDiagrams;
        public IList<ReportDiagram> CompareDiagnosticsDiagrams;
        public ICustomChartProvider UncertaintyDiagram;

        public ReportDiagrams()
        {
            SummaryDiagrams = new List<ReportDiagram>();
            SummarySignalSnaps = new List<ReportDiagram>();
            SignalSnaps = new List<ReportDiagram>();
            DiagramsDiagrams = new List<ReportDiagram>();
            CompareDiagnosticsDiagrams = new List<ReportDiagram>();
        }
    }

    public class ReportDiagram
    {
        public string Name;
        public virtual byte[] Chart { get; private set; }
        public uint Rows;
        public ELoggerCol Quantity;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name"> chart name </param>
        /// <param name="chart"> chart as byte[] </param>
        /// <param name="col"> the quantity</param>
        public ReportDiagram(string name, byte[] chart, ELoggerCol col = ELoggerCol.NoCol)
        {
            Name = name;
            Chart = chart;
            Rows = 0;
            Quantity = col;
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name"> chart name </param>
        /// <param name="chart"> chart as byte[] </param>
        /// <param name="rows"> #Samples in plot</param>
        /// <param name="col"> which data does the diagram have</param>
        public ReportDiagram(string name, byte[] chart, uint rows, ELoggerCol col = ELoggerCol.NoCol)
        {
            Name = name;
            Chart = chart;
            Rows = rows;
            Quantity = col;
        }
    }

    public class RestoreConflicts
    {
        public List<RestoreConflict> Conflicts { get; private set; }

        public RestoreConflicts()
        {
            Conflicts = new List<RestoreConflict>();
        }

        public void AddConflict(string category, string parameter, string currentValue, string restoreValue)
        {
            Conflicts.Add(new RestoreConflict(category, parameter, currentValue, restoreValue));
        }
    }

    public class RestoreConflict
    {
        public string Category { get; private set; }
        public string Parameter { get; private set; }
        public string CurrentValue { get; private set; }
        public string RestoreValue { get; private set; }

        public RestoreConflict(string category, string parameter, string currentValue, string restoreValue)
        {
            Category = category;
            Parameter = parameter;
            CurrentValue = currentValue;
            RestoreValue = restoreValue;
        }
    }

    public class Statistics
    {
        public ILogicDataSeries Series;
        public DateTime CalculationBegin;
        public DateTime CalculationEnd;

        public int Points;
        public int ValidPoints;

        public double Mean;
        public double StdDeviation;

        public double MinValue;
        public DateTime MinValueTime;
        public double MaxValue;
        public DateTime MaxValueTime;
        public double MinMaxDiffValue;

        public Statistics(ILogicDataSeries series, DateTime calculationBegin, DateTime calculationEnd)
        {
            Series = series;

            CalculationBegin = calculationBegin;
            CalculationEnd = calculationEnd;

            Points = 0;
            ValidPoints = 0;

            Mean = 0.0;
            StdDeviation = 0.0;

            MinValue = Double.MaxValue;
            MinValueTime = DateTime.MinValue;

            MaxValue = Double.MinValue;
            MaxValueTime = DateTime.MinValue;

            MinMaxDiffValue = Double.MinValue;
        }
    }

    public class Total
    {
        public TotalDefinition TotalDefinition;
        public DateTime CalculationBegin;
        public DateTime CalculationEnd;
        public string Channel;

        public double TotalPositive;
        public double TotalNegative;
        public double TotalOverall;

        public Total(TotalDefinition totalDef, string channel, DateTime calculationBegin, DateTime calculationEnd)
        {
            TotalDefinition = totalDef;

            CalculationBegin = calculationBegin;
            CalculationEnd = calculationEnd;

            Channel = channel;

            TotalPositive = Double.NaN;
            TotalNegative = Double.NaN;
            TotalOverall = Double.NaN;
        }
    }

    public enum EAddSensorConflict
    {
        Alarm,
        RemoteAction
    }

    public enum EAddSensorConflictResolution
    {
        DisableConflicts,
        MoveConflicts,
        AbortConflicts
    }

    public enum EAddSensorOperationResult
    {
        Success,
        Canceled,
        Failed
    }

    public enum EAlarmSourceValueType
    {
        SourceNoSource,
        SourceSoundspeed,
        SourceFlowMoment,
        SourceTotalizing,
        SourceProperties,
        SourceSignalDiagnostics,
        SourceHpi,

        SourceMiscInfo,
        SourceExtendedDiagnostics,
        // Offered by the setup view on calculation channels only.
        SourceValueType_CalculationValue,
    }

    public enum EBoundToDeviceState
    {
        NotBound,
        BoundToSameDevice,
        BoundToOtherDevice
    }

    public enum EDataSetLiveState
    {
        None,
        Simulation,
        Monitoring
    }
    public enum EExtendedWaveInjectorType
    {
        WaveInjectorNoWI,
        WaveInjectorUserWI,
        WaveInjectorSpecialWI,
        WaveInjectorWI200,
        WaveInjectorWI400NoBox,
        WaveInjectorWI400,
        WaveInjectorWI400KGNoBox,
        WaveInjectorWI400KG,
        // Kept for setups that still hold them; the setup view offers the two differential ones
        // only when already selected.
        DifferentialAsym,
        DifferentialAbsolute,
        PulseInjector
    }

    public enum EFluidType
    {
        Liquid,
        Gas,
        Hpi,
        Analytics,
        Emulsion,
        LMFD,
        LMFS,
    }

    public enum EHeatingCoolingType
    {
        Unknown,
        Heating,
        CoolingPositiveSign,
        CoolingPhysicalSign
    }

    public enum EInputLinkageType
    {
        PTF_ = 0,
        PTX_ = 1,
        PPF_ = 2,
        PPX_ = 3,
        PROH = 4,
        PVK_ = 5,
        PVD_ = 6,
        PGCF = 7,
        MCI1 = 8,
        MCI2 = 9,
        MCI3 = 10,
        MCI4 = 11,
        FluidSelector = 12,
        // Linkages the setup view handles that have no member above.
        Throughput,
        Conductivity,
        Ph,
        Density2,
        Waterfraction,
        MeasuredEnergy,
        SuppliedEnergy
    }

    public enum ELogicConnectionCompareMode
    {
        None,
        SingleMP,
        MultiMP
    }

    public enum ELogicConnectionState
    {
        Idle,
        FileLoading,
        FileActive,
        FileSimulationRunning,
        FileSimulationPaused,
        TransmitterIdle,
        TransmitterLoadingRestoreFile,
        TransmitterConnecting,
        TransmitterInitialConnectFailed,
        TransmitterDisconnecting,
        TransmitterOffline,
        TransmitterBusy,
        TransmitterMonitorStarting,
        TransmitterMonitorRunning
    }

    public enum EMultiPointCalibrationPointUsage
    {
        FlowVelocity,
        VolumeFlow,
        FlowVelocityFactor,
        VolumeFlowFactor,
        FlowVelocityOffset,
        VolumeFlowOffset,
        NotUsed,
    }

    public enum EPrimaryMeasurementTaskType
    {
        PrimaryTypeIndividual,
        PrimaryTypeVolumeFlow,
        PrimaryTypeMassFlow,
        PrimaryTypeHeatFlow,
        PrimaryTypeAnalytics,
        PrimaryTypeSoundspeed,
        PrimaryTypeHpi,
        PrimaryTypeHpiInterface,
        PrimaryTypeLeakage,
        NotAvailable,
        AnalyticFraction,
        MuPulsProf,
        PreBuilt,
        OverflowMeasurement,
        HpiMaster,
        HpiTrimSlave,
        MasterMeter,
        ControlMeter,
        BatchMeter,
        QuickMeasurement,
        Sample,
    }

    public enum EProcessOutputSourceTakeStatus
    {
        OutputSourceTakeValue  = 0,
        OutputSourceTakeStatus = 1,
    }

    public enum ERemoveUserSubstanceResult
    {
        Success,
        InUse,
        Failed
    }

    public enum EReportTab
    {
        Summary,
        Parameters,
        Diagnostics,
        Diagrams,
        RawData,
        CompareParameters,
        CompareDiagnostics,
        Uncertainty,
        // Chart tabs the report view keeps an update state for; they have no sheet of their own.
        AmplitudesAndFrequencies,
        TonalGramms,
        DeviceDetails
    }

    public enum ERestoreConflictResolution
    {
        FullRestore,
        PartialRestore,
        AbortRestore
    }

    public enum ESendSetupTargetType
    {
        CurrentlyOpenConnection,
        LeastRecentTcpConnection,
        AvailableUsbFluxus
    }

    public enum ESourceCategory
    {
        SourceNoSource,
        SourceSoundspeed,
        SourceFlowMoment,
        SourceTotalizing,
        SourceImpulse,
        SourceProperties,
        SourceAlarmStatus,
        SourceSignalDiagnostics,
        SourceHpi,
        SourceMiscInfo,
        SourceExtendedDiagnostics,
        Analytics,
        // Offered by the setup view for calculation channel sources only.
        CalculationChannelActiveId,
    }

    public enum ETransducerLocation
    {
        Unknown,
        Supply,
        Return
    }

    public enum EUnitSelectionMode
    {
        CableLength,
        DensityForGasMeasure
    }

    public enum EUpdateState
    {
        NotConfigured,
        Configured,
        CheckingForUpdate,
        UpToDate,
        DownloadAvailable,
        DownloadingUpdate,
        DownloadingDowngrade,
        UpdateDownloaded,
        DowngradeDownloaded,
        Unzipping,
        ReadyToInstall,
        InstallOnClose,
        Canceled,
        Failure,
        WrongFile,
        InvalidConfiguration,
        DowngradeAvailable
    }

    public enum EUserFluidType
    {
        Unknown,
        Liquid,
        Gas,
        HpiSingle,
        HpiAll,
        Analytic,
        Thermal
    }

    public interface IApplicationDump
    {
        /// <summary>
        /// Date and time of dump creation.
        /// </summary>
        DateTime CreationDate { get; }

        /// <summary>
        /// Content of the application dump as a list of strings.
        /// </summary>
        string[] Content { get; }
    }

    public interface IApplicationDumper
    {      
        /// <summary>
        /// Creates a new application dump and fill it with the given information.
        /// </summary>
        /// <returns>Created application dump.</returns>
        IApplicationDump Dump();

        /// <summary>
        /// Checks if there are any errors contained in the application log file.
        /// </summary>
        bool HasErrors { get; }
    }

    public interface IApplicationReport
    {
        /// <summary>
        /// Date and time of report creation.
        /// </summary>
        DateTime CreationDate { get; }

        /// <summary>
        /// The software build which has been running when the creation was triggered.
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Title of the report.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Description of the report.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Optional information about the report user.
        /// </summary>
        IApplicationReportUser User { get; set; }

        /// <summary>
        /// Optional diagnostic information.
        /// </summary>
        IApplicationDump Dump { get; }

        void Append(string message);

        /// <summary>
        /// Creates a text representation of the report.
        /// </summary>
        string ToString();
    }

    public interface IApplicationReportHandler
    {
        void SetProgressListener(IProgressListener progressListener);

        bool HandleReport(IApplicationReport report);
    }

    public interface IApplicationReportManager
    {
        IApplicationReportHandler ShareFileSender { get; }
        IApplicationReportHandler FileSaver { get; }
        bool AreValidApplicationReportsAvailable { get; }

        IApplicationReport CreateCrashReport(Exception ex);
        IApplicationReport CreateCrashReport(string exeptionMessage);

        IApplicationReport CreateFeedbackReport(string titel, string descriptionText);

        IApplicationReportUser CreateNewApplicationReportUser(string name, string mail, string company);

        void DumpApplicationLogToFileIfItHasErrors();
        void SendAndDeleteApplicationReportsIfFound(IProgressListener progressListener);

        void HandleException(Exception ex);

        event EventHandler<ExceptionEventArgs> ExceptionCaught;
    }

    public interface IApplicationReportUser
    {
        string Name { get; }
        string Mail { get; }
        string Company { get; }
    }

    public interface IAutoUpdateInfo
    {
        Version Version { get; }
        string ShareId { get; }
        string FileName { get; }
        string Hash { get; }
        string ReleaseNotes { get; }
        bool IsTestRelease { get; }
    }

    public interface IAutoUpdater
    {
        Version CurrentVersion { get; }
        bool IsNewerVersionAvailable { get; }
        IEnumerable<IAutoUpdateInfo> AvailableReleasesForDownload { get; }


        event EventHandler<UpdateStateEventArgs> StateChanged;
        event EventHandler<DownloadUpdateCompletedEventArgs> DownloadUpdateCompleted;
        event EventHandler<UpdateStateEventArgs> CheckForUpdateCompleted;

        void CheckForUpdate();
        void DownloadUpdate(IAutoUpdateInfo versionForDownload);
        void DownloadDowngrade(IAutoUpdateInfo versionForDownload, string selectedSavePath);
        void ChangeState(EUpdateState updateSate);
        bool IsEmailAddressValid(string emailAddress);
    }

    public interface ICalculationHighClipValues
    {
        ITransmitterValue PositiveValues { get; }
        ITransmitterValue NegativeValues { get; }
        ITransmitterValue<EClippingModeType> PositiveValuesClippingMode { get; }
        ITransmitterValue<EClippingModeType> NegativeValuesClippingMode { get; }
    }

    public interface ICalculationLowCutValues
    {
        ITransmitterValue PositiveValues { get; }
        ITransmitterValue NegativeValues { get; }
    }

    public interface ICalculationScaling
    {
        ITransmitterValue<bool> IsEnabled { get; }
        ITransmitterValue Slope { get; }
        ITransmitterValue Offset { get; }
    }

    public interface ICalculationSource : IEditState
    {
        ITransmitterValue<string> ChannelId { get; }
        ITransmitterValue<ESignHandlingType> SignHandling { get; }
    }

    public enum ComparisonEntryType
    {
        None,
        Value,
        Container,
        Presence
    }

    public interface IComparisonEntry
    {
        IEditState Container { get; }
        bool HasDifferences { get; }
        string ItemName { get; }
        string SourceName { get; }

        ComparisonEntryType ComparisonType { get; }
        bool[] CompareSetDifferences { get; }
    }

    public interface IComparisonValue
    {
        bool IsDifferentToReference { get; }
        IEditState Item { get; }
    }

    public interface IContainerComparisonEntry : IComparisonEntry
    {
        IEditState ReferenceContainer { get; }
        IEditState[] CompareSetContainers { get; }
    }

    public interface ICustomChartProvider
    {
        byte[] GetChart(IEnumerable<double> xValues, IEnumerable<double> yValues, IUnit xUnit, IUnit yUnit);
    }

    public interface IDifferenceEntry
    {
        IComparisonValue[] ComparisonValues { get; }
        IEditState ReferenceItem { get; }
        int Level { get; }
    }

    public interface IDifferencesTable
    {
        IEnumerable<IDifferenceEntry> Differences { get; }
    }

    public interface IDspSignalSnap : IEditState
    {
        ITransmitterValue<bool> IsSnapsEnabled { get; }
        ITransmitterValue<bool> IsMemoryAsRingbufferEnabled { get; }
        ITransmitterValue<bool> IsAutoSnapOnSignalErrorEnabled { get; }
        ITransmitterValue<bool> IsSnapOnR1GoesActiveEnabled { get; }
    }

    public interface IEditState
    {
        IEditState Parent { get; }
        string LocalizedName { get; }
        string LocalizedDescription { get; }
        bool IsChanged { get; }
        bool DiffersFromDefaultValue { get; }
        bool HasErrorMessages { get; }
        IEnumerable<string> ErrorMessages { get; }
        event EventHandler ErrorMessagesChanged;

        bool HasDifferences { get; }
        IEnumerable<IComparisonEntry> ComparisonResults { get; }
        IEnumerable<IComparisonEntry> Differences { get; }
        IDifferencesTable CalculateDifferences();
        bool ExistsCompareItem(int compareIndex);

        event EventHandler IsChangedChanged;
        event EventHandler DiffersFromDefaultValueChanged;
        event EventHandler HasDifferencesChanged;
        event EventHandler DifferencesChanged;
    }

    public interface IEditStateValueProvider
    {
        string GetName(IEditState item);
        string GetValueText(IEditState item, IUnit unit = null);
        string GetDefaultValueText<TItem>(ITransmitterValue<TItem> item, IUnit unit = null);
        string GetMinValueText<TItem>(ITransmitterValue<TItem> item, IUnit unit = null);
        string GetMaxValueText<TItem>(ITransmitterValue<TItem> item, IUnit unit = null);
    }

    public interface IFluidDefinitions : IEditState
    {
        IList<ILogicOtherFluid> OtherFluids { get; }
        ILogicUserFluids UserFluids { get; }

        event EventHandler OtherFluidsChanged;
        event EventHandler UserFluidsChanged;
    }

    public interface IFurtherSettingsUsageFactorValue : IEditState
    {
        ITransmitterValue<EUsage> Usage { get; }
        ITransmitterValue Factor { get; }
    }

    public interface IIp4Settings : IEditState
    {
        ITransmitterValue<uint> Byte0 { get; }
        ITransmitterValue<uint> Byte1 { get; }
        ITransmitterValue<uint> Byte2 { get; }
        ITransmitterValue<uint> Byte3 { get; }
    }

    public interface ILogic
    {
        IEnumerable<ILogicConnection> Connections { get; }
        ILogicConnection ActiveConnection { get; }
        void ActivateConnection(ILogicConnection connection);
        void AddConnection();
        void RemoveConnection(ILogicConnection connection);
        void CloseAllConnections();

        void ActivateDataSet(ILogicDataSet dataSet);

        IEditStateValueProvider EditStateValueProvider { get; }

        IVirtualConnection VirtualConnection { get; }

        IConfigurationManager ConfigManager { get; }
        IAutoUpdater AutoUpdater { get; }
        IApplicationReportManager ApplicationReportManager { get; }
        ISendSetupTargetsManager SendSetupTargetsManager { get; }

        IEnumerable<ISetupInformation> StandardExampleSetups { get; }

        void SynchronizeConnectionOrder(IEnumerable<ILogicConnection> orderedConnectionList);

        event EventHandler<LogicConnectionEventArgs> ConnectionActivated;
        event EventHandler<LogicConnectionEventArgs> ConnectionAdded;
        event EventHandler<LogicConnectionEventArgs> ConnectionRemoved;
    }

    public interface ILogicAlarm : IEditState
    {
        string Id { get; }
        ITransmitterValue<bool> IsEnabled { get; }
        ITransmitterValue<EAlarmSourceValueType> SourceCategory { get; }
        ITransmitterValue<EChannelAlarmSourceRid> SourceItemId { get; }
        ITransmitterValue<EAlarmFunction> Function { get; }
        ITransmitterValue<EAlarmMode> Mode { get; }
        ITransmitterValue Trigger { get; }
        ITransmitterValue Hysterese { get; }
        ITransmitterValue WindowCenter { get; }
        ITransmitterValue WindowWidth { get; }
        ITransmitterValue HoldInterval { get; }
        ITransmitterValue GlitchInterval { get; }
        ITransmitterValue FailDelay { get; }
    }

    public interface ILogicAlarms : IEditState
    {
        IEnumerable<ILogicAlarm> Alarms { get; }
    }

    public interface ILogicAnalyticCalibrationSample : IEditState
    {
        ITransmitterValue ReferenceValue { get; }
        ITransmitterValue SampleValue { get; }
    }

    public interface ILogicAnalyticCalibrationSampleContainer : IEditState
    {
        string Name { get; }
        string ChannelId { get; }
        DateTime Date { get; }
        IEnumerable<ILogicAnalyticCalibrationSample> LastAnalyticCalibrationResult { get; }
    }

    public interface ILogicAnalyticMeasure
    {
        EAnalyticResult Result { get; }
        string UnlocalizedName { get; }
    }

    public interface ILogicAnalyticsCorrection : IEditState
    {
        ITransmitterValue<EUsage> Usage { get; }
        IEnumerable<ILogicAnalyticsCorrectionValue> SoundspeedOffsets { get; }
        IEnumerable<ILogicAnalyticsCorrectionValue> SoundspeedSlopes { get; }
        IEnumerable<ILogicAnalyticsCorrectionValue> ResultOffsets { get; }
    }

    public interface ILogicAnalyticsCorrectionValue : IEditState
    {
        string ChannelId { get; }
        ITransmitterValue Value { get; }
    }

    public interface ILogicBinaryInput : ILogicProcessInput, ILogicPin, IEditState
    {
        ITransmitterValue<bool> NegateInput { get; }
    }

    public interface ILogicBinaryInputs : IEditState
    {
        IList<ILogicBinaryInput> BinaryInputs { get; }
    }

    public interface ILogicBinaryOutput : ILogicProcessOutput, ILogicPin, IEditState
    {
        IProcessOutputImpulseScaling ImpulseScaling { get; }
        ITransmitterValue<bool> IdleStateIsNormallyOpen { get; }
        bool CanHandleImpulse { get; }
    }

    public interface ILogicBinaryOutputs : IEditState
    {
        IList<ILogicBinaryOutput> BinaryOutputs { get; }
    }
}
