/*
 * Drives the report tab. It owns one child view model per report settings page, listens to their
 * change events, and keeps the HTML preview, the report charts and the signal snaps in step with
 * them. A change either refreshes the preview at once or restarts a 500 ms one-shot timer, whose
 * callback goes back through Invoke to invalidate the requested charts and refresh. The
 * m_SkipUpdateReport flag holds back refreshes while many children are cleared in a row. Excel
 * export warns about large raw data, asks for a file name, rebuilds all charts and snaps, retries
 * without raw data on failure, and can open the written file.
 */
#region File Reference
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.UI.Common;

using GardeVik.Tools.TraceLog;
using SciChart.Charting.Model.DataSeries;

using IDataSet = LordeNo.Contracts.Logic.ILogicDataSet;
#endregion

namespace LordeNo.UI.Report
{
  // Inside the namespace, so that it is not hidden by the namespace LordeNo.UI.
  using UI = LordeNo.Localization.UI.UI;

  public class ReportViewModel : TabViewModelBase, IDisposable
  {
    #region Member Data
    /// <summary>
    /// Raw index of the report tab. SelectedTabIndexToTab maps it to EReportTab. It is loaded from
    /// Config in LazyInitialize and written back in WriteConfiguration.
    /// </summary>
    private int m_SelectedTabIndex;
    /// <summary>
    /// Index of the settings page. Index 1 is the signal snaps page. Indices 2 and 3 are reset to 0
    /// in LazyInitialize when the compare parameters or uncertainty tabs are hidden.
    /// </summary>
    private int m_SelectedConfigTabIndex;
    private bool m_IsConfigurationExpanded;
    /// <summary>
    /// Set around batches of child updates. While it is true, UpdateReportPreview and
    /// UpdateReportPreviewLazy return early, so a burst of change events from Clear calls does not
    /// trigger a refresh each.
    /// </summary>
    private bool m_SkipUpdateReport;
    private static readonly Source s_Log = new Source("Report.ReportViewModel");

    /// <summary>
    /// One-shot debounce timer. It is null until the first lazy update, replaced on every lazy
    /// request, and disposed in Dispose.
    /// </summary>
    private Timer m_TriggerUpdateTimer;

    /// <summary>
    /// Shared diagram container. It is handed to the child view models, the HTML preview and
    /// WriteExcelReport, so all of them work on the same diagram collections.
    /// </summary>
    private readonly ReportDiagrams m_ReportDiagrams;

    /// <summary>
    /// Tracks which chart groups are stale. Invalidate marks them, and Update(tab) or UpdateAll
    /// brings them current.
    /// </summary>
    private readonly ReportChartsUpdateStateHandling m_ReportCharts;
    /// <summary>
    /// Same scheme for the signal snaps. A forced invalidation is requested on initialization and
    /// when the signal snaps change.
    /// </summary>
    private readonly ReportSnapsUpdateStateHandling m_ReportSnaps;
    #endregion

    #region Construct/Destruct
    /// <summary>
    /// Builds and wires the children. In design mode it returns before anything is created, so the
    /// child properties and handlers stay null there.
    /// </summary>
    public ReportViewModel()
      : base(TabTypes.Report, TabUpdateType.DataSet, () => UI.ReportView,
             true, true, false)
    {
      #region DesignMode
      if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
        return;
      #endregion

      // When this is false, both UpdateReportPreview and UpdateReportPreviewLazy return without
      // refreshing anything.
      UpdatePreview = true;

      m_ReportDiagrams = new ReportDiagrams();
      // The uncertainty diagram is rendered through the GetBytesOfDynamicDiagram callback instead
      // of a fixed chart.
      m_ReportDiagrams.UncertaintyDiagram = new DynamicReportDiagram(
        "UncertaintyDiagram",
        GetBytesOfDynamicDiagram
      );

      HeaderInfos = new HeaderInfosViewModel();
      // Most child change events go to ReportUpdateRequired. OtherSettings and HtmlPreview get no
      // subscription, and UncertaintySettings uses its own handler.
      HeaderInfos.HeaderDetailsChanged += ReportUpdateRequired;

      Disturbances = new DisturbancesViewModel();
      Disturbances.DisturbancesChanged += ReportUpdateRequired;

      Installation = new InstallationViewModel();
      Installation.InstallationChanged += ReportUpdateRequired;

      ExternalSensors = new ExternalSensorsViewModel();
      ExternalSensors.ExternalSensorsChanged += ReportUpdateRequired;

      SummaryGraphs = new SummaryDiagramsViewModel(m_ReportDiagrams.SummaryDiagrams);
      SummaryGraphs.SummaryGraphsChanged += ReportUpdateRequired;

      Snaps = new SnapsViewModel(m_ReportDiagrams.SignalSnaps, m_ReportDiagrams.SummarySignalSnaps);
      Snaps.SnapsChanged += ReportUpdateRequired;

      OtherSettings = new OtherSettingsViewModel();

      DiagramTab = new DiagramTabDiagramsViewModel(m_ReportDiagrams.DiagramsDiagrams);
      DiagramTab.DiagramsChanged += ReportUpdateRequired;

      CompareParametersSettings = new CompareParametersSettingsViewModel();
      CompareParametersSettings.CompareParametersChanged += ReportUpdateRequired;

      CompareDiagnosticsSettings = new CompareDiagnosticsSettingsViewModel(m_ReportDiagrams.CompareDiagnosticsDiagrams);
      CompareDiagnosticsSettings.DiagramsChanged += ReportUpdateRequired;

      HtmlPreview = new HtmlPreviewViewModel(m_ReportDiagrams);

      UncertaintySettings = new UncertaintySettingsViewModel();
      // Uncertainty changes first re-initialize the chart settings and tab visibility, then fall
      // through to the normal handling.
      UncertaintySettings.UncertaintySettingsChanged += UncertaintyUpdateRequired;

      // Both state handlers take children as constructor arguments, so they must be created after
      // SummaryGraphs, DiagramTab, CompareDiagnosticsSettings and Snaps.
      m_ReportCharts = new ReportChartsUpdateStateHandling(SummaryGraphs, DiagramTab, CompareDiagnosticsSettings);
      m_ReportSnaps = new ReportSnapsUpdateStateHandling(Snaps);

      // Colour changes make every chart stale, because the charts draw with data set colours.
      DataSetColorizer.PropertyChanged += DataSetColorizerOnPropertyChanged;

      GenerateReportCommand = new RelayCommandWithParameter(
        OnGenerateReport, OnCanGenerateReport, Logic.ApplicationReportManager
      );
      ResetReportDataCommand = new RelayCommandWithParameter(
        OnClearReportData, OnCanClearReportData, Logic.ApplicationReportManager
      );
    }

    /// <summary>
    /// Renders a throwaway chart for the uncertainty diagram. It appends the x/y pairs as one
    /// series with fixed axis titles, draws a 256 by 256 bitmap, and clears DataContext so the
    /// control lets go of the view model before the bytes are returned.
    /// </summary>
    private byte[] GetBytesOfDynamicDiagram(IEnumerable<double> xValues, IEnumerable<double> yValues, IUnit xUnit,
                                            IUnit yUnit)
    {
      SimpleChartViewModel viewModel = new SimpleChartViewModel(xUnit, yUnit, "Flow velocity", "Error");
      XyDataSeries<double, double> pntsXY = new XyDataSeries<double, double>();
      pntsXY.Append(xValues, yValues);
      viewModel.Add(pntsXY);

      SimpleChartControl chartControl = new SimpleChartControl(viewModel);
      byte[] result = chartControl.GetBitmap(256, 256);
      chartControl.DataContext = null;
      
      return result;
    }

    /// <summary>
    /// Ignored while the tab is inactive. Otherwise it marks all charts stale without forcing a
    /// snap update and refreshes at once, without debouncing.
    /// </summary>
    private void DataSetColorizerOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      if (!IsActive)
        return;

      InvalidateDiagrams(EReportUpdateCharts.All, false);
      UpdateReportPreview();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The timer is the only resource released. The null-conditional call covers the case where no
    /// lazy update ever ran.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (disposing)
        m_TriggerUpdateTimer?.Dispose();
    }
    #endregion

    #region Properties
    /// <summary>
    /// Static pass-through to the current report configuration. Remarks and the saved tab indices
    /// live there.
    /// </summary>
    public static IReportViewConfig Config => CurrentConfig.ReportView;

    /// <summary>
    /// Gets/sets the selected tab index of the report view screen
    /// </summary>
    public int SelectedTabIndex
    {
      get
      {
        return m_SelectedTabIndex;
      }

      set
      {
        // Setting the same value does nothing. UpdateCurrentTab may set this back to 0 for a
        // hidden tab; that re-enters the setter once, and it stops there because Summary is never
        // treated as hidden.
        if (m_SelectedTabIndex == value)
          return;

        m_SelectedTabIndex = value;
        OnPropertyChanged(() => SelectedTabIndex);

        UpdateCurrentTab();
      }
    }

    /// <summary>
    /// Gets/sets the currently selected config tab
    /// </summary>
    public int SelectedConfigTabIndex
    {
      get
      {
        return m_SelectedConfigTabIndex;
      }

      set
      {
        if (value == m_SelectedConfigTabIndex)
          return;

        m_SelectedConfigTabIndex = value;
        OnPropertyChanged(() => SelectedConfigTabIndex);

        // Only has an effect when the new index is 1, the signal snaps page, with snap auto-select
        // on.
        UpdateForSnapConfiguration();
      }
    }

    public bool IsConfigurationExpanded
    {
      get
      {
        return m_IsConfigurationExpanded;
      }

      set
      {
        if (value == m_IsConfigurationExpanded)
          return;

        m_IsConfigurationExpanded = value;
        OnPropertyChanged(() => IsConfigurationExpanded);
      }
    }

    public string Remarks
    {
      get
      {
        // Remarks are kept directly in the configuration, not in a field.
        return Config.Remarks;
      }

      set
      {
        Config.Remarks = value;
        OnPropertyChanged(() => Remarks);
        // Passes None because only the preview text changed. The timer callback then invalidates
        // no charts and only refreshes the preview.
        UpdateReportPreviewLazy(EReportUpdateCharts.None);
      }
    }
    
    /// <summary>
    /// The Show properties are computed on every read and raise no notification themselves.
    /// LazyInitialize, ReportUpdateRequired and UncertaintyUpdateRequired raise OnPropertyChanged
    /// for them explicitly.
    /// </summary>
    public bool ShowDiagramTab => HasActiveNonSetupDataSet && Config.DiagramPageDiagrams.Any();
   /// <summary>
   /// Uses OR, so the diagnostics tab also shows for a setup data set as long as signal snaps
   /// exist.
   /// </summary>
   public bool ShowDiagnosticsTab => HasActiveNonSetupDataSet || m_ReportDiagrams.SignalSnaps.Any();
   public bool ShowParameterCompareTab => HasActiveDeviceData && (ActiveDeviceData.CompareMode != ELogicConnectionCompareMode.None);
    public bool ShowUncertaintyAnalysisTab => HasActiveDeviceData && AdvancedFeaturesEnabled && UncertaintySettings.Enabled;
   public bool AdvancedFeaturesEnabled => CurrentConfig.GlobalConfig.EnableAdvancedFeatures &&
                                            CurrentConfig.GlobalConfig.EnableExpertSettings;
    public bool UpdatePreview { get; set; }
    /// <summary>
    /// Needs the parameter compare tab to be visible and the data set to be a non-setup one.
    /// </summary>
    public bool ShowDiagnosticCompareTab => ShowParameterCompareTab && HasActiveNonSetupDataSet;
    #region Child ViewModels
    public HeaderInfosViewModel HeaderInfos { get; private set; }
    public DisturbancesViewModel Disturbances { get; private set; }

    public InstallationViewModel Installation { get; private set; }

    public ExternalSensorsViewModel ExternalSensors { get; private set; }

    public SummaryDiagramsViewModel SummaryGraphs { get; private set; }

    public SnapsViewModel Snaps { get; private set; }
    public OtherSettingsViewModel OtherSettings { get; private set; }

    public DiagramTabDiagramsViewModel DiagramTab { get; private set; }

    public CompareParametersSettingsViewModel CompareParametersSettings { get; private set; }

    public CompareDiagnosticsSettingsViewModel CompareDiagnosticsSettings { get; private set; }

    public HtmlPreviewViewModel HtmlPreview { get; private set; }

    public UncertaintySettingsViewModel UncertaintySettings { get; private set; }
    #endregion
    #endregion

    #region GenerateReport
    public ICommand GenerateReportCommand { get; private set; }
    public ICommand ResetReportDataCommand { get; private set; }
    #endregion

    #region Methods
    public override void UpdateEnabledState()
    {
      IsEnabled = HasActiveDataSet;
    }

    public override void WriteConfiguration()
    {
      // Before LazyInitialize the fields still hold defaults (0 and false). Writing them then
      // would overwrite the stored tab selection.
      if (InitializationState != InitializeState.LazyInitialized)
        return;

      Config.SelectedTab = m_SelectedTabIndex;
      Config.SelectedConfigTab = m_SelectedConfigTabIndex;
      Config.IsConfigurationExpanded = m_IsConfigurationExpanded;
    }

    protected override void Reset()
    {
      // Only these children are reset. Disturbances is reset through its type rather than through
      // the instance.
      HtmlPreview.Reset();
      DisturbancesViewModel.Reset();
      DiagramTab.Reset();
      Snaps.Reset();
      CompareDiagnosticsSettings.Reset();
    }

    protected override void LazyInitialize()
    {
      // Fields are assigned directly so the setters' refresh logic does not run. Visibility is
      // checked next, and the changes are announced at the end.
      m_SelectedTabIndex = Config.SelectedTab;
      m_SelectedConfigTabIndex = Config.SelectedConfigTab;
      m_IsConfigurationExpanded = Config.IsConfigurationExpanded;

      EReportTab selectedTab = SelectedTabIndexToTab();

      // Example: the saved tab is 3 (Diagrams) but no diagram page diagrams are configured, so
      // ResetReportTab moves the selection to 0, Summary.
      if ((!ShowDiagnosticsTab && (selectedTab == EReportTab.Diagnostics)) ||
      (!ShowDiagramTab && (selectedTab == EReportTab.Diagrams)) ||
      (!ShowDiagnosticCompareTab && (selectedTab == EReportTab.CompareDiagnostics)))
      {
        ResetReportTab();
      }

      if (!ShowParameterCompareTab)
      {
        if (selectedTab == EReportTab.CompareParameters)
        {
          ResetReportTab();
        }

        // Config tab 2 is left when parameter compare is unavailable. It is set through the field
        // plus a notification, without snap handling.
        if (m_SelectedConfigTabIndex == 2)
        {
          m_SelectedConfigTabIndex = 0;
          OnPropertyChanged(() => SelectedConfigTabIndex);
        }
      }

      if (!ShowUncertaintyAnalysisTab)
      {
        // This one goes through the setter. Its UpdateForSnapConfiguration call does nothing
        // because 0 is not the snap page.
        if (m_SelectedConfigTabIndex == 3)
          SelectedConfigTabIndex = 0;
      }
      
      OnPropertyChanged(() => ShowDiagnosticsTab);
      OnPropertyChanged(() => ShowDiagramTab);
      OnPropertyChanged(() => ShowParameterCompareTab);
      OnPropertyChanged(() => ShowDiagnosticCompareTab);
      OnPropertyChanged(() => ShowUncertaintyAnalysisTab);

      HeaderInfos.Initialize();

      UncertaintySettings.Initialize();

      OtherSettings.Initialize();

      Disturbances.Initialize();
      SummaryGraphs.Initialize();
      DiagramTab.Initialize();
      Snaps.Initialize();
      
      CompareParametersSettings.Initialize();
      CompareDiagnosticsSettings.Initialize();

      // Chart defaults are set up before all charts are marked stale with a forced snap update.
      // The first preview refresh follows.
      SimpleChartViewModel.Initialize();

      InvalidateDiagrams(EReportUpdateCharts.All, true);
      UpdateReportPreview();
    }

    protected override void ReInitialize()
    {
      // Re-initialization only refreshes the preview. The saved selection and the children are not
      // reloaded.
      UpdateReportPreview();
    }

    public override void SelectedRangeChanged()
    {
      if (!HasActiveDataSet)
        return;
      
      // While the tab is hidden, the charts are only marked stale, with no refresh.
      if (!IsActive)
      {
        // Signal selected range will be changed too
        InvalidateDiagrams(EReportUpdateCharts.All, false);
        return;
      }

      // While visible, a debounced refresh with all charts follows, so rapid range drags give one
      // update.
      UpdateReportPreviewLazy(EReportUpdateCharts.All);
    }

    protected override void ActiveSelectionChanged(DataSetViewModel dataSet)
    {
      // The current header details are saved to the list before clearing. The skip flag stops this
      // clearing from refreshing the preview for the old data set before base processing runs.
      m_SkipUpdateReport = true;
      HeaderInfos.AddCurrentHeaderDetailsToLRU();
      HeaderInfos.Clear();
      Snaps.ResetAutoSelect();
      m_SkipUpdateReport = false;
      
      base.ActiveSelectionChanged(dataSet);
    }

    protected override void SignalSnapsChanged()
    {
      // No chart group is marked stale, but a snap update is forced and the snap list rebuilt,
      // because only the snaps changed.
      InvalidateDiagrams(EReportUpdateCharts.None, true);
      Snaps.Initialize();

      if (IsActive)
        UpdateReportPreview();
      
      base.SignalSnapsChanged();
    }

    protected override void TabWasDeactivated()
    {
      // Pending edits in the editable collection views are committed before the tab hides, so they
      // are not lost.
      DiagramTab.CommitEditableCollectionView();
      Disturbances.CommitEditableCollectionView();
      CompareDiagnosticsSettings.CommitEditableCollectionView();
      base.TabWasDeactivated();
    }
    #endregion

    #region Events
    private void UncertaintyUpdateRequired(object sender, RequireUpdateEventArgs e)
    {
      SimpleChartViewModel.Initialize();
      OnPropertyChanged(() => ShowUncertaintyAnalysisTab);
      ReportUpdateRequired(sender, e);
    }

    private void ReportUpdateRequired(object sender, RequireUpdateEventArgs e)
    {
      // Events from an inactive tab are dropped completely. No chart is marked stale, so staleness
      // has to come from other paths such as SelectedRangeChanged.
      if (!IsActive)
        return;

      if (e.UpdateLazy)
      {
        UpdateReportPreviewLazy(e.UpdateCharts);
        return;
      }

      // The immediate path refreshes tab visibility and the preview but invalidates no charts,
      // unlike the lazy path.
      OnPropertyChanged(() => ShowDiagnosticsTab);
      OnPropertyChanged(() => ShowDiagramTab);
      UpdateReportPreview();
    }

    private void OnGenerateReport(object parameter)
    {
      // Header details are stored in the list before export.
      HeaderInfos.AddCurrentHeaderDetailsToLRU();
      GenerateExcelReport();
    }

    private bool OnCanGenerateReport(object parameter)
    {
      return HasActiveDataSet;
    }

    private void OnClearReportData(object parameter)
    {
      // Every child Clear and the Remarks setter would request a refresh. The skip flag suppresses
      // them all, so only the single UpdateReportPreview at the end runs.
      m_SkipUpdateReport = true;
      HeaderInfos.AddCurrentHeaderDetailsToLRU();
      HeaderInfos.Clear();
      Disturbances.Clear();
      Snaps.Clear();
      Installation.Clear();
      ExternalSensors.Clear();
      UncertaintySettings.Clear();
      SummaryGraphs.Clear();
      OtherSettings.Clear();
      DiagramTab.Clear();
      CompareParametersSettings.Clear();
      CompareDiagnosticsSettings.Clear();
      Remarks = string.Empty;

      m_SkipUpdateReport = false;
      UpdateReportPreview();
    }

    private bool OnCanClearReportData(object parameter)
    {
      return true;
    }
    #endregion

    #region Helper
    private void ResetReportTab()
    {
      // Writes the field directly, skipping the setter's UpdateCurrentTab, so a refresh has to
      // come from elsewhere.
      m_SelectedTabIndex = 0;
      OnPropertyChanged(() => SelectedTabIndex);
    }

    /// <summary>
    /// Invalidate report diagrams for later update.
    /// </summary>
    private void InvalidateDiagrams(EReportUpdateCharts charts, bool forceSnapUpdate)
    {
      m_ReportCharts.Invalidate(charts);
      m_ReportSnaps.Invalidate(forceSnapUpdate);
    }

    /// <summary>
    /// Update the signal snaps page (for diagnostics and diagram tabs) when we're looking at it
    /// </summary>
    private void UpdateForSnapConfiguration()
    {
      // Snaps are only refreshed while their settings page is shown and auto-select is on.
      if (SelectedConfigTabIndex != 1) // 1 = Signal snaps
        return;
      if (!Snaps.AutoSelectSnaps)
        return;

      m_ReportSnaps.UpdateAll();
    }
    
    /// <summary>
    /// Reset lazy timer
    /// </summary>
    /// <param name="updateCharts">which charts should be updated after update</param>
    private void UpdateReportPreviewLazy(EReportUpdateCharts updateCharts)
    {
      // Debounce: each call disposes the pending timer and starts a new 500 ms one-shot. Example:
      // a call with All at 0 ms and one with None at 200 ms give one callback at 700 ms with None
      // only.
      if (m_SkipUpdateReport)
        return;

      if (!UpdatePreview)
        return;

      m_TriggerUpdateTimer?.Dispose();
      m_TriggerUpdateTimer = new Timer(TriggerUpdate_TimerCallback, updateCharts, 500, Timeout.Infinite);
    }

    /// <summary>
    /// Once every config change has occurred and a bit of time has elapsed, we update our charts
    /// as needed for the subscription, as well as the HTML preview
    /// </summary>
    /// <param name="state">expects an EReportUpdateCharts to indicate which charts need updating for the subscription</param>
    private void TriggerUpdate_TimerCallback(object state)
    {
      // System.Threading.Timer calls back on a thread-pool thread, so the work is passed to Invoke
      // with the chart set at Normal dispatcher priority.
      Invoke(
        new Action<EReportUpdateCharts>(charts =>
        {
          InvalidateDiagrams(charts, false);
          UpdateReportPreview();
        }),
        DispatcherPriority.Normal,
        (EReportUpdateCharts)state
      );
    }

    /// <summary>
    /// Updates the report charts that are needed given the currently selected tab, and the HTML preview.
    /// </summary>
    private void UpdateReportPreview()
    {
      if (!HasActiveDataSet)
        return;

      if (m_SkipUpdateReport)
        return;

      if (!UpdatePreview)
        return;

      // The HTML is marked stale first so UpdateCurrentTab regenerates it instead of finding it
      // current.
      HtmlPreview.Invalidate();
      UpdateCurrentTab();
    }

    /// <summary>
    /// Updates the HTML preview for what is currently displayed on the report tab. This
    /// also kills the report if the tab or diagram disappears
    /// </summary>
    private void UpdateCurrentTab()
    {
      EReportTab currentTab = SelectedTabIndexToTab();

      // Charts and snaps are brought current for the visible tab before the HTML check, so the
      // preview uses fresh diagrams.
      m_ReportCharts.Update(currentTab);
      m_ReportSnaps.Update(currentTab);

      UpdateForSnapConfiguration();
      
      // Skips regeneration when the HTML for this tab is already current.
      if (HtmlPreview.IsUpdated(currentTab))
        return;

      // Cheap fix to prevent uncertainty analysis and diagram tab from referencing incorrect chart
      if (!ShowDiagramTab && currentTab == EReportTab.Diagrams ||
         !ShowDiagnosticsTab && currentTab == EReportTab.Diagnostics ||
         !UncertaintySettings.Enabled && currentTab == EReportTab.Uncertainty)
      {
        // Goes through the setter, which re-enters UpdateCurrentTab for Summary and builds that
        // preview.
        SelectedTabIndex = 0;
        return;
      }

      HtmlPreview.Update(currentTab);
    }

    /// <summary>
    /// Creates an excel report file from the settings and the selected data.
    /// </summary>
    private void GenerateExcelReport()
    {
      // let the user know about lots of data
      if (Config.ExportData)
      {
        // Counts only points inside the selected range. Counting stops as soon as the count passes
        // Excel.MaxDataRows and the user is asked.
        int countRows = 0;
        IDataSet activeDataSet = ActiveDataSet.DataSet;
        foreach (IDataPoint point in activeDataSet.Points)
        {
          if ((point.DateTime < activeDataSet.SelectedRangeStartTime) ||
              (point.DateTime > activeDataSet.SelectedRangeEndTime))
            continue;

          countRows++;
          if (countRows > Excel.MaxDataRows)
          {
            string msg =
              Localizator.GetText(ECategory.UI,
                                          "ReportViewSettingsRawDataOverflowWarning");
            MessageBoxResult answer =
              MessageBoxHelper.ShowMessageBox(msg,
                                          UI.CommonLordeNo,
                                          MessageBoxButton.YesNo,
                                          MessageBoxImage.Exclamation,
                                          MessageBoxStyle.OKYesNoCancelMessageBoxStyle,
                                          MessageBoxResult.None);

            // Yes continues the export with raw data. Any other answer cancels the export.
            if (MessageBoxResult.Yes == answer)
              break;

            return;
          }
        }
        
      }

      // prepare default file name
      string oldFullFileName = ActiveDeviceData.FileName;
      // Without a source file, the name defaults to LordeNo_Report.xls with no initial directory.
      // Otherwise the source file's directory and name are used with an xls extension, so run1.dat
      // becomes run1.xls.
      string fileDir = string.Empty;
      // For example, with no source file the proposed name becomes a timestamp prefix plus
      // LordeNo_Report.xls.
      string fileName = "LordeNo_Report.xls";
      if (!string.IsNullOrEmpty(oldFullFileName))
      {
        fileDir = Path.GetDirectoryName(oldFullFileName);
        fileName = Path.GetFileName(Path.ChangeExtension(oldFullFileName, "xls"));
      }

      // add prefix with time
      fileName = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_") + fileName;

      // ask for file name
      FileSaveDialogViewModel dialogViewModel = new FileSaveDialogViewModel()
      {
        DefaultExt = ".xls",
        Filter = Localizator.GetText(ECategory.UI, "CommonFilesExcelFiles") + " (*.xls)|*.xls|" +
                 Localizator.GetText(ECategory.UI, "CommonFilesAllFiles") + " (*.*)|*.*",
        Title = Localizator.GetText(ECategory.UI, "ReportViewSaveExcel"),
        InitialDirectory = fileDir,
        FileName = fileName
      };

      OpenDialog(dialogViewModel);

      // Nothing is written unless the dialog view model reports IsClosed.
      if (!dialogViewModel.IsClosed)
        return;

      // force the re-creation of all chart views, because the charts have release their resourced when the views
      // are hidden
      m_ReportCharts.UpdateAll();
      // Snaps are rebuilt as well, so the written file includes every snap and not only the ones
      // on the visible tab.
      m_ReportSnaps.UpdateAll();

      bool result = ActiveDeviceData.DeviceData.WriteExcelReport(m_ReportDiagrams, dialogViewModel.FileName);
      if (!result)
      {
        // if failed, try without raw data
        if (Config.ExportData)
        {
          // ExportData is switched off only for the retry. This branch runs only when it was true,
          // so restoring true puts the setting back as it was.
          Config.ExportData = false;
          result = ActiveDeviceData.DeviceData.WriteExcelReport(m_ReportDiagrams, dialogViewModel.FileName);
          Config.ExportData = true;

          // and warn the user about it
          if (result)
          {
            string errorMsg = UI.ReportViewGenerateRawDataErrorMsg;
            MessageBoxHelper.ShowMessageBox(errorMsg,
                                        UI.CommonLordeNo,
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Exclamation,
                                        MessageBoxStyle.CommonMessageBoxStyle,
                                        MessageBoxResult.None);
          }
        }
      }

      // Reached after the first attempt fails and the retry was either impossible or also failed.
      if (!result)
      {
        string errorMsg = UI.ReportViewGenerateCompleteErrorMsg;
        MessageBoxHelper.ShowMessageBox(errorMsg,
                                    UI.CommonLordeNo,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error,
                                    MessageBoxStyle.CommonMessageBoxStyle,
                                    MessageBoxResult.None);
        return;
      }

      // -> complete!

      if (!OtherSettings.AutoOpenReport)
        return;

      // The report is opened by passing its path to Process.Start. The using block releases the
      // Process right away, without waiting for it.
      try
      {
        // run excel
        using (Process exportReportProcess = Process.Start(dialogViewModel.FileName))
        {
        }
      }
      catch (Win32Exception ex)
      {
        // A Win32Exception from the start attempt is logged and shown as an error; the written
        // report stays in place.
        s_Log.LogError(ex.ToString());
        string errorMsg = UI.ReportViewOpenReportErrorMsg;
        MessageBoxHelper.ShowMessageBox(errorMsg,
                                    UI.CommonLordeNo,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error,
                                    MessageBoxStyle.CommonMessageBoxStyle,
                                    MessageBoxResult.None);
      }
    }

    /// <summary>
    /// Transforms the SelectedTabIndex to a member of <see cref="EReportTab"/>
    /// </summary>
    private EReportTab SelectedTabIndexToTab()
    {
      // The indices must match the order of the report tabs in the view. Any unknown index maps to
      // Summary.
      switch (SelectedTabIndex)
      {
        // Index order must match the tab order in the view. ResetReportTab and UpdateCurrentTab
        // rely on 0 being Summary.
        case 0:
          return EReportTab.Summary;
        case 1:
          return EReportTab.Parameters;
        case 2:
          return EReportTab.Diagnostics;
        case 3:
          return EReportTab.Diagrams;
        case 4:
          return EReportTab.CompareParameters;
        case 5:
          return EReportTab.CompareDiagnostics;
        case 6:
          return EReportTab.Uncertainty;
        default:
          return EReportTab.Summary;
      }
    }
    #endregion
  }
}
