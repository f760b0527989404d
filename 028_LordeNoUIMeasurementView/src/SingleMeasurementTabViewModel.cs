/*
 * Manages one measurement tab. It keeps an ordered list of diagram view models and mirrors that
 * list, index for index, into a display collection and an inspection collection. It also keeps
 * diagram positions numbered and shows the x-axis on just one diagram. Statistics are built from
 * the series of visible diagrams on active channels, and only while the diagnostics panel is
 * expanded. Configuration is applied in two steps: ReadFromConfiguration only stores the config,
 * and LazyInitialize later builds the diagrams from it. Importing from a file or from another tab
 * resets the tab and rebuilds it at once. Clipboard export starts on a worker thread and does the
 * copy back through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.UI;
using LordeNo.UI.Common;

namespace LordeNo.UI.MeasurementView
{
  /// <summary>
  /// Diagrams is the master list, and Diagrams_CollectionChanged keeps DiagramsForDisplay and
  /// DiagramsForInspection in the same order. Add, remove and move diagrams only through Diagrams,
  /// never through the mirrors.
  /// </summary>
  public class SingleMeasurementTabViewModel : SelectionViewModelBase, IDisposable
  {
    private readonly MeasurementViewModel m_MeasurementViewModel;
    private readonly ChannelSelectionViewModel m_ChannelFilter;
    private string m_DiagramName;
    private bool m_IsInspectionExpanded;
    private bool m_IsDiagnosticsExpanded;
    private bool m_IsConfigurationExpanded;
    private bool m_IsExportExpanded;
    private bool m_IsExporting;
    /// <summary>
    /// Non-null between ReadFromConfiguration and LazyInitialize. While it is set, its diagrams
    /// have not been built yet, and WriteToConfiguration copies it back unchanged.
    /// </summary>
    private ISingleMeasurementTabConfig m_ConfigPendingForLazyInitialize;
    /// <summary>
    /// The last value given to SetDamping, or 0 before any call. It is reapplied to a diagram whose
    /// series change and is passed to LazyInitialize when importing.
    /// </summary>
    private int m_Damping;
    /// <summary>
    /// A one-shot timer that CalculateStatisticsLazy replaces on every call and Dispose releases.
    /// </summary>
    private Timer m_TriggerUpdateTimer;

    /// <summary>
    /// The Diagrams change handler is attached before any diagram exists, so every later Add is
    /// mirrored and subscribed. The configuration panel starts expanded.
    /// </summary>
    public SingleMeasurementTabViewModel(MeasurementViewModel parentViewModel, MeasurementExportViewModel measurementExport, ChannelSelectionViewModel channelFilter)
      : base("")
    {
      m_MeasurementViewModel = parentViewModel;
      m_ChannelFilter = channelFilter;
      // ResetTab removes this handler and ImportFromGivenConfig attaches it again. A tab that has
      // been reset without an import stops reacting to channel changes.
      m_ChannelFilter.ChannelChanged += ChannelFilterOnChannelChanged;

      Diagrams = new ObservableCollection<SingleMeasurementDiagramViewModel>();
      Diagrams.CollectionChanged += Diagrams_CollectionChanged;
      DiagramsForDisplay = new ObservableCollection<DiagramConfigMovableViewModel>();
      DiagramsForInspection = new ObservableCollection<DiagramConfigWithEntriesViewModel>();

      m_ImportSources = new ObservableCollection<ImportSourceViewModel>();

      DiagramName = Localizator.GetText(ECategory.LordeNo, "MeasurementViewTabNewName");

      MeasurementExport = measurementExport;
      IsConfigurationExpanded = true;

      StatisticsTable = new StatisticsTableViewModel();
      StatisticsTable.InitializeForMeasurementTab();

      DataExport = new DataExportViewModel();
      DataExport.ExportData += DataExport_Export;

      AddNewDiagramCommand = new RelayCommandWithParameter(OnAddNewDiagramm, OnCanAddNewDiagramm, Logic.ApplicationReportManager);
      ExportCommand = new RelayCommandWithParameter(OnExport, OnCanExport, Logic.ApplicationReportManager);
      ResetHeightsCommand = new RelayCommand(OnResetHeights, Logic.ApplicationReportManager);
      CopyDiagnosticsAsTextCommand = new RelayCommand(OnCopyDiagnosticsAsText, Logic.ApplicationReportManager);
      CopyDiagnosticsAsImageCommand = new RelayCommand(OnCopyDiagnosticsAsImage, Logic.ApplicationReportManager);
      CopyToClipboardCommand = new RelayCommand(OnCopyToClipboard, Logic.ApplicationReportManager);
      ImportSourcesCommand = new RelayCommand(OnClickImportSources, OnCanClickImportSources, Logic.ApplicationReportManager);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The only resource released here is the statistics timer.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (m_TriggerUpdateTimer != null)
        {
          m_TriggerUpdateTimer.Dispose();
        }
      }
    }

    private void ChannelFilterOnChannelChanged(object sender, EventArgs eventArgs)
    {
      UpdateStatistics();
    }

    public StatisticsTableViewModel StatisticsTable { get; private set; }
    public DataExportViewModel DataExport { get; private set; }
    public MeasurementExportViewModel MeasurementExport { get; private set; }
    public ObservableCollection<SingleMeasurementDiagramViewModel> Diagrams { get; private set; }
    public ObservableCollection<DiagramConfigMovableViewModel> DiagramsForDisplay { get; private set; }

    public ObservableCollection<DiagramConfigWithEntriesViewModel> DiagramsForInspection { get; private set; }

    /// <summary>
    /// Returns the first visible diagram in inspection order, or null when none is visible. The
    /// change is raised after collection changes and after IsVisible changes.
    /// </summary>
    public DiagramConfigWithEntriesViewModel FirstDiagramForInspection
    {
      get
      {
        return DiagramsForInspection.FirstOrDefault(oneElem => oneElem.IsVisible);
      }
    }

    #region Import source combobox

    private readonly ObservableCollection<ImportSourceViewModel> m_ImportSources;

    public ObservableCollection<ImportSourceViewModel> ImportSources
    {
      get { return m_ImportSources; }
    }

    /// <summary>
    /// Acts as a trigger rather than a stored value. The getter always returns null so the combobox
    /// shows no selection. Setting an item runs the file import or the tab import, rebuilds the
    /// list, closes the dropdown and raises the change so the view reads null again. Setting null
    /// does nothing.
    /// </summary>
    public ImportSourceViewModel SelectedImportSource
    {
      get
      {
        return null;
      }

      set
      {
        if (value == null)
        {
          return;
        }

        if (value.ImportByFile == true)
        {
          ImportByFile();
        }
        else
        {
          var givenTabConfig = value.TabConfig;
          if (givenTabConfig != null)
          {
            ImportFromGivenConfig(givenTabConfig);
          }
        }

        // Re-adds the same items so the bound list is refreshed after the selection has been
        // handled.
        ResetList();
        IsImportSourcesOpen = false;
        OnPropertyChanged(() => SelectedImportSource);
      }
    }

    private bool m_IsImportSourceOpen;

    public bool IsImportSourcesOpen
    {
      get { return m_IsImportSourceOpen; }

      set
      {
        if (value == m_IsImportSourceOpen)
        {
          return;
        }

        m_IsImportSourceOpen = value;
        OnPropertyChanged(() => IsImportSourcesOpen);
      }
    }

    public bool IsImportEnabled
    {
      get { return HasActiveDataSet; }
    }

    #endregion Import source combobox

    public override string DisplayName
    {
      get { return DiagramName; }
    }

    public string DiagramName
    {
      get
      {
        return m_DiagramName;
      }

      // Raises DisplayName as well, because DisplayName just returns DiagramName.
      set
      {
        if (Equals(m_DiagramName, value))
        {
          return;
        }

        m_DiagramName = value;
        OnPropertyChanged(() => DiagramName);
        OnPropertyChanged(() => DisplayName);
      }
    }

    public bool IsInspectionExpanded
    {
      get
      {
        return m_IsInspectionExpanded;
      }

      set
      {
        if (m_IsInspectionExpanded == value)
        {
          return;
        }

        m_IsInspectionExpanded = value;
        OnPropertyChanged(() => IsInspectionExpanded);
      }
    }

    public bool IsDiagnosticsExpanded
    {
      get
      {
        return m_IsDiagnosticsExpanded;
      }

      set
      {
        if (m_IsDiagnosticsExpanded == value)
        {
          return;
        }

        // The field must be set before CalculateStatistics, which returns early while it is false.
        m_IsDiagnosticsExpanded = value;

        if (value == true)
        {
          CalculateStatistics();
        }

        OnPropertyChanged(() => IsDiagnosticsExpanded);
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
        if (m_IsConfigurationExpanded == value)
        {
          return;
        }

        m_IsConfigurationExpanded = value;
        OnPropertyChanged(() => IsConfigurationExpanded);
      }
    }

    public bool IsExportExpanded
    {
      get
      {
        return m_IsExportExpanded;
      }
      set
      {
        if (value == m_IsExportExpanded)
        {
          return;
        }

        m_IsExportExpanded = value;
        OnPropertyChanged(() => IsExportExpanded);
      }
    }

    public bool IsExporting
    {
      get { return m_IsExporting; }

      // Set to true by OnCopyToClipboard and set back to false only inside CopyToClipboardAsync.
      private set
      {
        if (value == m_IsExporting)
        {
          return;
        }

        m_IsExporting = value;
        OnPropertyChanged(() => IsExporting);
      }
    }

    public ICommand AddNewDiagramCommand { get; private set; }
    public ICommand ExportCommand { get; private set; }
    public ICommand ResetHeightsCommand { get; private set; }
    public ICommand CopyDiagnosticsAsTextCommand { get; private set; }
    public ICommand CopyDiagnosticsAsImageCommand { get; private set; }
    public ICommand CopyToClipboardCommand { get; private set; }
    public ICommand ImportSourcesCommand { get; private set; }

    /// <summary>
    /// Removes diagrams one at a time from the end. Each removal raises a Remove event, so the
    /// handler unsubscribes each diagram and removes it from both mirrors. A Clear would raise
    /// Reset, which only empties the mirrors.
    /// </summary>
    internal void ResetTab()
    {
      StatisticsTable.Clear();

      while (Diagrams.Any())
      {
        Diagrams.Remove(Diagrams.Last());
      }

      m_ChannelFilter.ChannelChanged -= ChannelFilterOnChannelChanged;
    }

    /// <summary>
    /// Only the tab name takes effect now. Panel states and diagrams wait for LazyInitialize.
    /// </summary>
    internal void ReadFromConfiguration(ISingleMeasurementTabConfig config)
    {
      DiagramName = config.TabName;
      m_ConfigPendingForLazyInitialize = config;
    }

    /// <summary>
    /// If the tab was never initialized, the stored config is copied whole through Initialize, so
    /// its settings are not lost. Otherwise the panel states are written, then one diagram config
    /// per diagram in Diagrams order.
    /// </summary>
    internal void WriteToConfiguration(ISingleMeasurementTabConfig config)
    {
      config.TabName = DiagramName;

      if (m_ConfigPendingForLazyInitialize != null)
      {
        config.Initialize(m_ConfigPendingForLazyInitialize);
      }
      else
      {
        config.IsInspectionExpanded = IsInspectionExpanded;
        config.IsDiagnosticsExpanded = IsDiagnosticsExpanded;
        config.IsConfigurationExpanded = IsConfigurationExpanded;
        config.IsExportExpanded = IsExportExpanded;

        foreach (var oneDiagram in Diagrams)
        {
          var newDiagramConfig = config.AddNewDiagram();
          oneDiagram.WriteToConfiguration(newDiagramConfig);
        }
      }
    }

    /// <summary>
    /// Returns true only when a pending config was consumed. Clearing the field at the end makes a
    /// second call a no-op that returns false.
    /// </summary>
    internal bool LazyInitialize(int damping)
    {
      bool changedSomething = false;

      var pendingConfig = m_ConfigPendingForLazyInitialize;
      if (pendingConfig != null)
      {
        IsInspectionExpanded = pendingConfig.IsInspectionExpanded;
        // Uses the silent setter so statistics are not computed before any diagram exists. They
        // are computed once after all diagrams are added.
        SetIsDiagnosticsExpanded(pendingConfig.IsDiagnosticsExpanded);
        IsConfigurationExpanded = pendingConfig.IsConfigurationExpanded;
        IsExportExpanded = pendingConfig.IsExportExpanded;

        foreach (var oneDiagram in pendingConfig.Diagrams)
        {
          // Each Add raises CollectionChanged, which subscribes the diagram, mirrors it and
          // renumbers positions.
          var newDiagram = new SingleMeasurementDiagramViewModel(m_ChannelFilter);
          newDiagram.ReadFromConfiguration(oneDiagram, damping);
          Diagrams.Add(newDiagram);
        }

        CalculateStatistics();
        CheckXAxisVisibility();

        m_ConfigPendingForLazyInitialize = null;
        changedSomething = true;
      }

      return changedSomething;
    }

    internal void SetDamping(int damping)
    {
      m_Damping = damping;

      // Pushes the value to the existing diagrams. Diagrams added later through LazyInitialize
      // receive the damping passed to that method.
      foreach (var diagram in Diagrams)
      {
        diagram.SetDamping(m_Damping);
      }
    }

    /// <summary>
    /// Does nothing while the diagnostics panel is collapsed. Expanding the panel triggers the
    /// calculation through the IsDiagnosticsExpanded setter.
    /// </summary>
    internal void CalculateStatistics()
    {
      if (m_IsDiagnosticsExpanded == false)
      {
        return;
      }

      UpdateStatistics();
    }

    /// <summary>
    /// Debounces updates. Each call disposes the previous timer and starts a new 300 ms one-shot
    /// timer, so calls at 0, 100 and 250 ms produce a single update at about 550 ms. The table
    /// stays marked invalid until the callback runs.
    /// </summary>
    internal void CalculateStatisticsLazy()
    {
      if (m_TriggerUpdateTimer != null)
      {
        m_TriggerUpdateTimer.Dispose(); 
      }

      m_TriggerUpdateTimer = new Timer(TriggerUpdate_TimerCallback, null, 300, Timeout.Infinite);
      StatisticsTable.IsStatisticValid = false;
    }

    /// <summary>
    /// Mirrors each single-item change of Diagrams into both view collections at the same indices.
    /// After Add, Remove, Move and Reset it renumbers positions, recomputes the x-axis and
    /// refreshes FirstDiagramForInspection. Replace and any other action return before these steps.
    /// </summary>
    private void Diagrams_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          // Add, Insert and Remove on ObservableCollection report exactly one item, so index 0
          // covers the change.
          var viewModel = e.NewItems[0] as SingleMeasurementDiagramViewModel;
          viewModel.DiagramConfig.DiagramRemoveRequestEvent += Diagram_RequestRemove;
          viewModel.DiagramConfig.DiagramMoveRequestEvent += Diagram_RequestMove;
          viewModel.DiagramConfig.PropertyChanged += Diagram_PropertyChanged;
          viewModel.DiagramConfig.DiagramSeriesChanged += Diagram_SeriesChanged;

          DiagramsForDisplay.Insert(e.NewStartingIndex, viewModel.DiagramConfig);
          DiagramsForInspection.Insert(e.NewStartingIndex, viewModel.DiagramConfig);
          break;

        case NotifyCollectionChangedAction.Remove:
          var diagramRemoved = e.OldItems[0] as SingleMeasurementDiagramViewModel;
          // Detaches every handler that Add attached, so a removed diagram no longer triggers tab
          // updates.
          diagramRemoved.Unsubscribe();
          diagramRemoved.DiagramConfig.DiagramRemoveRequestEvent -= Diagram_RequestRemove;
          diagramRemoved.DiagramConfig.DiagramMoveRequestEvent -= Diagram_RequestMove;
          diagramRemoved.DiagramConfig.PropertyChanged -= Diagram_PropertyChanged;
          diagramRemoved.DiagramConfig.DiagramSeriesChanged -= Diagram_SeriesChanged;

          // The search is by reference because the mirror entries are the same DiagramConfig
          // objects.
          var diagramForDisplayElem = DiagramsForDisplay.FirstOrDefault(oneElem => oneElem == diagramRemoved.DiagramConfig);
          if (diagramForDisplayElem != null)
          {
            DiagramsForDisplay.Remove(diagramForDisplayElem);
          }

          var diagramForInspectionElem = DiagramsForInspection.FirstOrDefault(oneElem => oneElem == diagramRemoved.DiagramConfig);
          if (diagramForInspectionElem != null)
          {
            DiagramsForInspection.Remove(diagramForInspectionElem);
          }

          break;

        case NotifyCollectionChangedAction.Move:
          // The same indices are valid in the mirrors only because they share Diagrams' order.
          DiagramsForDisplay.Move(e.OldStartingIndex, e.NewStartingIndex);
          DiagramsForInspection.Move(e.OldStartingIndex, e.NewStartingIndex);

          break;

        case NotifyCollectionChangedAction.Reset:
          DiagramsForDisplay.Clear();
          DiagramsForInspection.Clear();

          break;

        case NotifyCollectionChangedAction.Replace:
          return;

        default:
          return;
      }

      SetPosition();
      CheckXAxisVisibility();
      OnPropertyChanged(() => FirstDiagramForInspection);
    }

    /// <summary>
    /// The sender is the diagram's config. The owning diagram is found by reference, and its
    /// removal runs through Diagrams_CollectionChanged.
    /// </summary>
    private void Diagram_RequestRemove(object sender, EventArgs e)
    {
      var diagramConfig = sender as DiagramConfigMeasurementViewModel;
      var removedDiagram = Diagrams.FirstOrDefault(oneElem => oneElem.DiagramConfig == diagramConfig);
      Diagrams.Remove(removedDiagram);
    }

    private void Diagram_RequestMove(object sender, MoveEventArgs e)
    {
      var diagramConfig = sender as DiagramConfigMeasurementViewModel;
      var movedDiagram = Diagrams.FirstOrDefault(oneElem => oneElem.DiagramConfig == diagramConfig);
      var oldPosition = Diagrams.IndexOf(movedDiagram);

      // Moves one step. For example, index 2 with MoveDown goes to 3. ObservableCollection.Move
      // throws for an index outside the list, so requests must stay within range.
      if (e.MoveDown == true)
      {
        Diagrams.Move(oldPosition, oldPosition + 1);
      }
      else
      {
        Diagrams.Move(oldPosition, oldPosition - 1);
      }
    }

    /// <summary>
    /// Only visibility changes matter here, because visibility decides the used series, the x-axis
    /// owner and the first inspected diagram.
    /// </summary>
    private void Diagram_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName != "IsVisible")
      {
        return;
      }

      CalculateStatistics();
      CheckXAxisVisibility();
      OnPropertyChanged(() => FirstDiagramForInspection);
    }

    /// <summary>
    /// After recomputing, the tab's stored damping is applied again to the diagram whose series
    /// changed. An unknown sender only skips that last step.
    /// </summary>
    private void Diagram_SeriesChanged(object sender, EventArgs e)
    {
      CalculateStatistics();
      CheckXAxisVisibility();

      var configModel = (DiagramConfigMeasurementViewModel) sender;
      var viewModel = Diagrams.FirstOrDefault(oneElem => oneElem.DiagramConfig == configModel);
      if (viewModel == null)
      {
        return;
      }

      viewModel.SetDamping(m_Damping);
    }

    /// <summary>
    /// Writes statistics for the same series set that the diagnostics table uses.
    /// </summary>
    private void DataExport_Export(object sender, ExportDataEventArgs e)
    {
      var usedSeries = GetUsedSeries();
      ActiveDataSet.WriteStatistics(e.FileName, usedSeries);
    }

    /// <summary>
    /// Timer callbacks run on a thread-pool thread, so the recalculation and the validity flag are
    /// done through Invoke.
    /// </summary>
    private void TriggerUpdate_TimerCallback(object state)
    {
      Invoke(() =>
             {
               CalculateStatistics();
               StatisticsTable.IsStatisticValid = true;
             });
    }

    private bool OnCanClickImportSources()
    {
      return true;
    }

    private void OnClickImportSources()
    {
      // Runs before AddImportSources reads the stored tab configs from CurrentConfig.
      if (m_MeasurementViewModel != null)
      {
        m_MeasurementViewModel.WriteConfiguration();
      }

      AddImportSources();
    }

    private void OnAddNewDiagramm(object paramter)
    {
      SingleMeasurementDiagramViewModel viewModel = new SingleMeasurementDiagramViewModel(m_ChannelFilter);
      // Positions are 1-based, so with three diagrams the new one gets 4. SetPosition renumbers
      // all diagrams after the Add anyway.
      viewModel.DiagramConfig.Position = Diagrams.Count + 1;

      Diagrams.Add(viewModel);
    }

    private bool OnCanAddNewDiagramm(object paramter)
    {
      return HasActiveDataSet;
    }

    private void OnExport(object parameter)
    {
      FileSaveDialogViewModel vm = new FileSaveDialogViewModel()
      {
        DefaultExt = ".MeasConfig.xml",

        Filter = Localizator.GetText(ECategory.LordeNo, "CommonFilesConfigMeasurementViewFiles") + " (*.MeasConfig.xml)|*.MeasConfig.xml|" +
                 Localizator.GetText(ECategory.LordeNo, "CommonFilesAllFiles") + " (*.*)|*.*",

        Title = Localizator.GetText(ECategory.LordeNo, "MeasurementViewTabExportConfiguration"),

        InitialDirectory = CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles,
        FileName = string.Format("{0:yyyy_MM_dd_HH_mm_}", DateTime.Now) + DiagramName
      };


      OpenDialog(vm);
      // A dialog that was not closed with a result ends the export without changing the stored
      // directory.
      if (vm.IsClosed == false)
      {
        return;
      }

      var fileName = vm.FileName;
      CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles = System.IO.Path.GetDirectoryName(fileName);

      var config = ConfigManager.CreateEmptySingleMeasurementTabConfig();
      // Goes through WriteToConfiguration, so a tab that was never initialized exports its pending
      // config unchanged.
      WriteToConfiguration(config);

      ConfigManager.SaveSingleMeasurementTabConfig(fileName, config);
    }

    private bool OnCanExport(object paramter)
    {
      return HasActiveDataSet;
    }

    private void ImportByFile()
    {
      FileOpenDialogViewModel vm = new FileOpenDialogViewModel()
      {
        DefaultExt = ".MeasConfig.xml",

        Filter = Localizator.GetText(ECategory.LordeNo, "CommonFilesConfigMeasurementViewFiles") + " (*.MeasConfig.xml)|*.MeasConfig.xml|" +
                 Localizator.GetText(ECategory.LordeNo, "CommonFilesAllFiles") + " (*.*)|*.*",

        Title = Localizator.GetText(ECategory.LordeNo, "MeasurementViewTabImportConfiguration"),

        InitialDirectory = CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles
      };

      OpenDialog(vm);
      if (vm.IsClosed == false)
      {
        return;
      }

      var fileName = vm.FileName;
      CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles = System.IO.Path.GetDirectoryName(fileName);

      var config = ConfigManager.CreateEmptySingleMeasurementTabConfig();
      // If loading fails, an error is shown and the tab keeps its current diagrams.
      if (ConfigManager.LoadSingleMeasurementTabConfig(fileName, config) == false)
      {
        var message = Localizator.GetText(ECategory.LordeNo, "CommonConfigImportFailed");
        var style = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
        MessageBoxHelper.ShowMessageBox(message, LordeNo.Localization.UI.UI.CommonLordeNo, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, style, System.Windows.MessageBoxResult.None);
        return;
      }

      ImportFromGivenConfig(config);
    }

    private void ImportFromGivenConfig(ISingleMeasurementTabConfig tabConfig)
    {
      // ResetTab detaches the channel handler, so it is attached again before rebuilding. Calling
      // LazyInitialize here applies the import at once with the current damping.
      ResetTab();
      m_ChannelFilter.ChannelChanged += ChannelFilterOnChannelChanged;
      ReadFromConfiguration(tabConfig);
      LazyInitialize(m_Damping);
    }

    private void OnResetHeights()
    {
      foreach (var diagram in Diagrams)
      {
        // Gives every diagram an equal share, for example 0.25 each for four diagrams. With no
        // diagrams the loop body never runs, so there is no division by zero.
        diagram.DiagramConfig.RelativeHeight = 1.0 / (Diagrams.Count);
        diagram.DiagramConfig.MinPixelHeight = ScaledItemsControl.DefaultMinPixelHeight;
      }
    }

    private void OnCopyDiagnosticsAsText()
    {
      var usedSeries = GetUsedSeries();
      ActiveDataSet.CopyStatisticsToClipboard(usedSeries);
    }

    private void OnCopyDiagnosticsAsImage()
    {
      var statisticsTableControl = new DiagnosticsTableControl(StatisticsTable);
      statisticsTableControl.CopyToClipboard(2.0);
    }

    /// <summary>
    /// IsExporting is set before the thread starts and reset only inside the delegate that does the
    /// copy. It stays true until the copy has finished or failed.
    /// </summary>
    private void OnCopyToClipboard()
    {
      // Raised before the thread starts. The worker resets it in a finally block even if the copy
      // throws.
      IsExporting = true;
      var thread = new Thread(CopyToClipboardAsync);
      thread.Start();
    }

    private void AddImportSources()
    {
      if (m_ImportSources == null)
      {
        return;
      }

      m_ImportSources.Clear();
      // The first entry is the file import. Then comes one entry per stored tab config whose name
      // differs from this tab's name, so every tab sharing this name is left out.
      m_ImportSources.Add(new ImportSourceViewModel(null, LordeNo.Localization.UI.UI.MeasurementViewImportConfigByFile, true));

      var allconfigs = CurrentConfig.MeasurementView.SingleMeasurementTabViewConfigs;
      foreach (var tabConfig in allconfigs)
      {
        if (tabConfig.TabName != DiagramName)
        {
          m_ImportSources.Add(new ImportSourceViewModel(tabConfig, string.Format("{0} '{1}'", LordeNo.Localization.UI.UI.MeasurementViewImportConfigFromView, tabConfig.TabName), false));
        }
      }
    }

    /// <summary>
    /// Updates the flag and raises the change without calculating statistics, unlike the public
    /// setter.
    /// </summary>
    private void SetIsDiagnosticsExpanded(bool isExpanded)
    {
      if (isExpanded == m_IsDiagnosticsExpanded)
      {
        return;
      }

      m_IsDiagnosticsExpanded = isExpanded;
      OnPropertyChanged(() => IsDiagnosticsExpanded);
    }

    private void UpdateStatistics()
    {
      // Clears first, so the table stays empty when Get returns null.
      StatisticsTable.Clear();
      var usedSeries = GetUsedSeries();
      var statistics = ActiveDataSet.DataSet.Statistics.Get(usedSeries);

      if (statistics == null)
      {
        return;
      }

      // The name stays empty unless a compare mode is active. In that case it is the long name of
      // the active data set.
      StatisticsTable.Name = CompareMode == ELogicConnectionCompareMode.None ? string.Empty : ActiveDeviceData.GetDataSetName(ActiveDataSet, SelectionNameLength.Long);
      StatisticsTable.Add(statistics);
    }

    /// <summary>
    /// Walks from the bottom up, hiding every x-axis and showing it only on the lowest diagram that
    /// is visible and has entries. For example, if the last diagram is empty and the middle one
    /// qualifies, the middle one shows the axis. If none qualifies, no axis is shown.
    /// </summary>
    private void CheckXAxisVisibility()
    {
      if (Diagrams.Count == 0)
      {
        return;
      }

      bool xAxisSet = false;

      for (int i = Diagrams.Count - 1; i >= 0; i--)
      {
        Diagrams[i].DiagramConfig.ShowXAxis = false;

        if (xAxisSet == false)
        {
          if (Diagrams[i].DiagramConfig.Entries.Count > 0 && Diagrams[i].DiagramConfig.IsVisible)
          {
            Diagrams[i].DiagramConfig.ShowXAxis = true;
            xAxisSet = true;
          }
        }
      }
    }

    private void SetPosition()
    {
      // Positions are 1-based and follow the order of Diagrams.
      int position = 1;

      foreach (var diagram in Diagrams)
      {
        diagram.DiagramConfig.Position = position++;
      }
    }

    /// <summary>
    /// Collects the series of visible diagrams, in diagram order, whose channel is in the filter
    /// and active. A series placed in two diagrams is listed twice, and entries on unknown channels
    /// are skipped.
    /// </summary>
    private IEnumerable<ILogicDataSeries> GetUsedSeries()
    {
      List<ILogicDataSeries> csvList = new List<ILogicDataSeries>();

      foreach (var diagram in Diagrams)
      {
        if (diagram.DiagramConfig.IsVisible == true)
        {
          foreach (var entry in diagram.DiagramConfig.Entries)
          {
            var channel = m_ChannelFilter.Channels.FirstOrDefault(c => c.ChannelId == entry.Series.Channel.ChannelId);
            if (channel != null && channel.IsActive)
            {
              csvList.Add(entry.Series.SeriesModel);
            }
          }
        }
      }

      return csvList;
    }

    private void CopyToClipboardAsync()
    {
      // Runs on the worker thread started by OnCopyToClipboard. After a 50 ms sleep the actual
      // copy is posted to BeginInvoke, which does not wait for it.
      Thread.Sleep(50);
      BeginInvoke(() =>
                  {
                    try
                    {
                      UpdateStatistics();
                      var copy = new ExportMeasTabViewModel();
                      // Statistics are refreshed first so the copy holds current values even when
                      // the diagnostics panel is collapsed.
                      var configs = Diagrams.Select(d => d.DiagramConfig);
                      copy.CopyToClipboard(configs, StatisticsTable);
                    }
                    finally
                    {
                      IsExporting = false;
                    }
                  });
    }

    /// <summary>
    /// Copies the items out and adds them back, which raises a Reset event and then one Add event
    /// per item for the bound view.
    /// </summary>
    private void ResetList()
    {
      List<ImportSourceViewModel> controlsList = ImportSources.ToList();

      ImportSources.Clear();
      foreach (ImportSourceViewModel elem in controlsList)
      {
        ImportSources.Add(elem);
      }
    }
  }
}
