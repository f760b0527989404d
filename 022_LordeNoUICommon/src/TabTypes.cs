namespace LordeNo.UI.Common
{
    /// <summary>
    /// The kind of a tab. The main tabs have an icon (TabTypeToImageConverter); the others are
    /// sub-tabs and configuration pages.
    /// </summary>
    public enum TabTypes
    {
        DataSource,
        MeasurementView,
        TrendView,
        Diagnostics,
        SignalView,
        SetupView,
        Report,
        Configuration,
        MeasurementData,
        TotalsLog,
        LogicAnalyser,
        DiagnosticsViewTable,
        DiagnosticsViewCompareTrend,
        DiagnosticsViewCompareTable,
        General,
        ConfigUnits,
        ExpertSettings,
        ConfigurationAutoUpdate,
        ConfigLogger,
        ConfigDiagnosticsQuality,
    }

    /// <summary>
    /// What a tab is rebuilt on (TabViewModelBase): never, a new device data, or a new selected
    /// data set.
    /// </summary>
    public enum TabUpdateType
    {
        NoUpdate,
        DeviceData,
        DataSet,
    }

    /// <summary>
    /// How far a tab is set up: Initialize runs first, LazyInitialize once the tab is shown.
    /// </summary>
    public enum InitializeState
    {
        Uninitialized,
        Initialized,
        LazyInitialized,
    }

    /// <summary>
    /// The program edition; Reader and OEM are reader editions (CommonDataViewModel.IsReader).
    /// </summary>
    public enum LordeNoEdition
    {
        Standard,
        Reader,
        OEM,
    }
}
