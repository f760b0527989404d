/*
 * Manages the entries of a measurement diagram and keeps each entry linked to a y-axis
 * configuration. Axis configurations are created, shared and discarded as series are added,
 * swapped, moved between axes or removed. Entries in Entries get their per-entry event handlers on
 * add and lose them on remove. Those handlers relink axes, refresh every entry's list of
 * selectable axes through UpdateAllAvailableAxes, and finish with DiagramChanged. Setting Property
 * rebuilds all entries for one measurement property on a single shared axis. Turning quality on
 * for one entry turns it off on any other entry that had it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.UI.Common
{
  public class DiagramConfigMeasurementViewModel : DiagramConfigWithEntriesViewModel
  {
    #region Properties

    #region Measurement options

    private ELoggerCol m_Property;
    /// <summary>
    /// A new value makes the diagram visible, raises the change notification and then discards
    /// every current entry to rebuild them for this property. Assigning the current value returns
    /// early, so it never triggers a rebuild.
    /// </summary>
    public ELoggerCol Property
    {
      get { return m_Property; }
      set
      {
        if (value == m_Property)
        {
          return;
        }

        IsVisible = true;

        m_Property = value;
        OnPropertyChanged(() => Property);

        AddPropertyForAllChannels();
      }
    }
    #endregion

    private bool m_IsTemporarelyInvisible;
    /// <summary>
    /// Drives IsVisible inversely: true hides the diagram, false shows it. DiagramChanged resets
    /// this to false, so any later diagram change makes a temporarily hidden diagram visible again.
    /// </summary>
    public bool IsTemporarelyInvisible
    {
      get { return m_IsTemporarelyInvisible; }
      set
      {
        if (value == m_IsTemporarelyInvisible)
        {
          return;
        }

        m_IsTemporarelyInvisible = value;
        IsVisible = !m_IsTemporarelyInvisible;
        OnPropertyChanged(() => IsTemporarelyInvisible);
      }
    }

    /// <summary>
    /// True when there are no entries or when every entry's series has the same MeasurementProperty
    /// as the first entry's. For example, two temperature series give true, while a temperature and
    /// a pressure series give false.
    /// </summary>
    public bool IsSinglePropertyChart
    {
      get
      {
        if (Entries.Count == 0)
        {
          return true;
        }

        MeasurementPropertyViewModel firstEntryProperty = Entries[0].Series.Property;
        if (Entries.Any(oneElem => oneElem.Series.Property.MeasurementProperty != firstEntryProperty.MeasurementProperty))
        {
          return false;
        }

        return true;
      }
    }

    /// <summary>
    /// GetNextAxisId also checks the ids of these axes, so a newly created axis never reuses one of
    /// them.
    /// </summary>
    public List<IDiagramYAxisConfig> GhostAxes { get; private set; }
    public List<IDiagramSeriesConfig> GhostSeries { get; private set; }

    #endregion

    #region Events

    /// <summary>
    /// Raised after a series is added, deleted or swapped in an entry. It is not raised for axis,
    /// quality or visibility changes.
    /// </summary>
    public event EventHandler<EventArgs> DiagramSeriesChanged;

    #endregion

    public CopyToClipBoardViewModel CopyToClipBoardViewModel { get; private set; }

    #region CTor

    public DiagramConfigMeasurementViewModel(ChartInteractionMode interactionMode)
        : base(interactionMode)
    {
      // Subscribed before any entry is added, so the Add branch of the handler wires up every
      // entry that enters the collection.
      Entries.CollectionChanged += Entries_CollectionChanged;
      GhostSeries = new List<IDiagramSeriesConfig>();
      GhostAxes = new List<IDiagramYAxisConfig>();

      CopyToClipBoardViewModel = new CopyToClipBoardViewModel(new RelayCommand(OnExportToClipboardCommand,
          Logic.ApplicationReportManager), true);
    }

    #endregion

    #region Event handling

    /// <summary>
    /// Only the first item of NewItems or OldItems is handled for each notification. A removed
    /// entry is also unlinked from its axis, and that axis is dropped from AxisConfigs once no
    /// entry links to it. Other actions, such as Reset, are ignored.
    /// </summary>
    private void Entries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          DiagramEntryViewModel newItem = (e.NewItems[0] as DiagramEntryViewModel);
          newItem.SeriesOfMeasurementChanged += Entry_SeriesOfMeasurementChanged;
          newItem.AxisChanged += Entry_AxisChanged;
          newItem.QualityChanged += Entry_QualityChanged;
          newItem.VisibilityChanged += Entry_VisibilityChanged;
          break;

        case NotifyCollectionChangedAction.Remove:
          DiagramEntryViewModel oldItem = (e.OldItems[0] as DiagramEntryViewModel);
          oldItem.SeriesOfMeasurementChanged -= Entry_SeriesOfMeasurementChanged;
          oldItem.AxisChanged -= Entry_AxisChanged;
          oldItem.QualityChanged -= Entry_QualityChanged;
          oldItem.VisibilityChanged -= Entry_VisibilityChanged;
          oldItem.AxisConfig.LinkedEntries.Remove(oldItem);
          if (oldItem.AxisConfig.LinkedEntries.Count == 0)
          {
            AxisConfigs.Remove(oldItem.AxisConfig);
          }
          break;
        default: break;
      }
    }

    /// <summary>
    /// When the new series cannot share the old axis, the entry is moved to the first compatible
    /// axis or to a newly created one. The old axis is discarded if this move left it with no
    /// entries.
    /// </summary>
    private void Entry_SeriesOfMeasurementChanged(object sender, SeriesOfMeasurementChangedEventArgs e)
    {
      DiagramEntryViewModel entry = sender as DiagramEntryViewModel;

      if (!CanSeriesShareTheSameAxis(e.OldSeries, e.NewSeries))
      {
        AxisConfigurationViewModel oldAxisConfigModel = entry.AxisConfig;
        oldAxisConfigModel.LinkedEntries.Remove(entry);

        AxisConfigurationViewModel newAxisConfigModel = GetOrCreateAxisForSeries(e.NewSeries);
        entry.SetAxisConfig(newAxisConfigModel);
        newAxisConfigModel.LinkedEntries.Add(entry);

        if (oldAxisConfigModel.LinkedEntries.Count == 0)
        {
          AxisConfigs.Remove(oldAxisConfigModel);
        }
      }

      UpdateAllAvailableAxes();
      DiagramChanged();

      if (DiagramSeriesChanged != null)
      {
        DiagramSeriesChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// The old axis is dropped once it is empty. A dummy target is the placeholder that
    /// UpdateAllAvailableAxes offers only when an axis has more than one entry, and choosing it
    /// creates a fresh axis with the next free id. For example, with axes "0" and "1" and no ghost
    /// axes, the entry moves to a new axis "2".
    /// </summary>
    private void Entry_AxisChanged(object sender, AxisChangedEventArgs e)
    {
      DiagramEntryViewModel entry = sender as DiagramEntryViewModel;

      e.OldAxis.LinkedEntries.Remove(entry);
      if (e.OldAxis.LinkedEntries.Count == 0)
      {
        AxisConfigs.Remove(e.OldAxis);
      }

      if (e.NewAxis.IsDummy)
      {
        string nextAxisId = GetNextAxisId();
        AxisConfigurationViewModel newAxisConfigModel = new AxisConfigurationViewModel(nextAxisId);
        AxisConfigs.Add(newAxisConfigModel);

        entry.SetAxisConfig(newAxisConfigModel);
        newAxisConfigModel.LinkedEntries.Add(entry);
      }
      else
      {
        e.NewAxis.LinkedEntries.Add(entry);
      }

      UpdateAllAvailableAxes();
      DiagramChanged();
    }

    /// <summary>
    /// Turning quality off clears the diagram's quality band. Turning it on first switches it off
    /// on any other entry that uses it, then takes this entry's series quality and axis and sets
    /// that axis's limits for the band.
    /// </summary>
    private void Entry_QualityChanged(object sender, EventArgs e)
    {
      DiagramEntryViewModel entry = sender as DiagramEntryViewModel;

      if (!entry.UseQuality)
      {
        SetQuality(null, null);
      }
      else
      {
        DiagramEntryViewModel oldQualityEntry = Entries.FirstOrDefault(oneElem => (oneElem.UseQuality && oneElem != entry));
        if (oldQualityEntry != null)
        {
          oldQualityEntry.SetQuality(false);
        }

        SetQuality(entry.Series.Quality, entry.AxisConfig);

        SetQualityAxisMinMax();
      }

      DiagramChanged();
    }

    /// <summary>
    /// The entry's axis title is rebuilt because it can depend on which of the linked entries are
    /// visible.
    /// </summary>
    private void Entry_VisibilityChanged(object sender, EventArgs e)
    {
      DiagramEntryViewModel entry = sender as DiagramEntryViewModel;
      entry.AxisConfig.UpdateAxisTitle();
      DiagramChanged();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// The captions are produced lazily when the export enumerates them, so their values are read
    /// at that moment. In compare mode, the series number and date captions show the "various" text
    /// instead of a value.
    /// </summary>
    private IEnumerable<ImageContext> CreateImageContext()
    {
      if (CopyToClipBoardViewModel.IsImageContextVisible)
      {
        if (CopyToClipBoardViewModel.ShowNameOfDataSource && HasActiveDeviceData)
        {
          yield return new ImageContext(Localization.UI.UI.CopyToClipboardShowNameOfDataSource, ActiveDeviceData.DeviceData.LongName);
        }
        if (CopyToClipBoardViewModel.ShowNoOfMeasSeries && HasActiveDataSet)
        {
          yield return new ImageContext(Localization.UI.UI.CopyToClipboardShowNoOfMeasSeries, ActiveDeviceData.CompareMode == ELogicConnectionCompareMode.None ? ActiveDataSet.Infos.Index.ToString() : Localization.UI.UI.CommonVarious);
        }
        if (CopyToClipBoardViewModel.ShowDateOfMeasurement && HasActiveDataSet)
        {
          // Like the caption line above, this one is only added while a data set is active.
          yield return new ImageContext(Localization.UI.UI.CopyToClipboardShowDateOfMeasurement, ActiveDeviceData.CompareMode == ELogicConnectionCompareMode.None ? Localizator.GetLocalizedDateTime(EDateTimeFormat.Date, ActiveDataSet.Infos.StartDate, false) : Localization.UI.UI.CommonVarious);
        }
      }
    }

    /// <summary>
    /// Forces the x axis on and switches to Static interaction for the copy, then restores both
    /// saved values. The export size is truncated to whole pixels, so a width of 800.7 becomes 800.
    /// </summary>
    private void OnExportToClipboardCommand()
    {
      bool previousShowXAxisState = ShowXAxis;
      SetShowXAxisSilently(true);

      ChartInteractionMode oldMode = InteractionMode;
      InteractionMode = ChartInteractionMode.Static;

      ExportChartViewModel exportChartViewModel = new ExportChartViewModel(this,
          (int)CopyToClipBoardViewModel.ExportSize.Width,
          (int)CopyToClipBoardViewModel.ExportSize.Height,
          CreateImageContext());

      exportChartViewModel.CopyToClipboard((int)CopyToClipBoardViewModel.ExportSize.Width, (int)CopyToClipBoardViewModel.ExportSize.Height);

      SetShowXAxisSilently(previousShowXAxisState);
      InteractionMode = oldMode;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Despite the name, takes the first series in ActiveDataSet.MeasurementSeries order that no
    /// entry shows yet. If every series is already shown, nothing is added, but IsVisible has
    /// already been set to true.
    /// </summary>
    public void AddRandomEntry()
    {
      IsVisible = true;

      SeriesOfMeasurementViewModel seriesToAdd = null;

      foreach (SeriesOfMeasurementViewModel series in ActiveDataSet.MeasurementSeries)
      {
        if (!Entries.Any(oneElem => oneElem.Series == series))
        {
          seriesToAdd = series;
          break;
        }
      }

      if (seriesToAdd == null)
      {
        return;
      }

      DiagramEntryViewModel newEntry = new DiagramEntryViewModel(seriesToAdd, true);
      newEntry.SetDamping(0);

      AxisConfigurationViewModel newAxisConfigModel = GetOrCreateAxisForSeries(seriesToAdd);
      newAxisConfigModel.LinkedEntries.Add(newEntry);
      // The axis is linked before the entry joins Entries, so the collection handler and
      // UpdateAllAvailableAxes see a consistent link.
      newEntry.SetAxisConfig(newAxisConfigModel);

      Entries.Add(newEntry);

      UpdateAllAvailableAxes();
      GhostSeriesChanged();
      DiagramChanged();

      if (DiagramSeriesChanged != null)
      {
        DiagramSeriesChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// If the diagram's quality band comes from this entry's series, it is cleared first. Removing
    /// the entry runs the collection handler, which unlinks its axis, and the diagram is hidden
    /// when the last entry goes.
    /// </summary>
    public void DeleteEntry(DiagramEntryViewModel entry)
    {
      if (Quality != null && Quality == entry.Series.Quality)
      {
        SetQuality(null, null);
      }

      Entries.Remove(entry);

      if (!Entries.Any())
      {
        IsVisible = false;
      }

      UpdateAllAvailableAxes();
      DiagramChanged();

      if (DiagramSeriesChanged != null)
      {
        DiagramSeriesChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Each entry is offered the axes compatible with its series. A dummy "new axis" placeholder is
    /// added only when the entry shares its axis with another entry, so an entry alone on its axis
    /// is not offered it. A new collection is assigned each time rather than the old one being
    /// edited.
    /// </summary>
    public void UpdateAllAvailableAxes()
    {
      foreach (DiagramEntryViewModel entry in Entries)
      {
        IEnumerable<AxisConfigurationViewModel> compatibleAxes = FindAxesForSeries(entry.Series);
        List<AxisConfigurationViewModel> tmpList = new List<AxisConfigurationViewModel>(compatibleAxes);
        if (entry.AxisConfig.LinkedEntries.Count > 1)
        {
          tmpList.Add(new AxisConfigurationViewModel(true));
        }
        entry.AvailableAxes = new ObservableCollection<AxisConfigurationViewModel>(tmpList);
      }
    }

    /// <summary>
    /// Returns the first compatible axis. If there is none, it creates a new axis, registers it in
    /// AxisConfigs and returns it.
    /// </summary>
    private AxisConfigurationViewModel GetOrCreateAxisForSeries(SeriesOfMeasurementViewModel series)
    {
      IEnumerable<AxisConfigurationViewModel> compatibleAxes = FindAxesForSeries(series);
      if (compatibleAxes.Any())
      {
        return compatibleAxes.First();
      }
      else
      {
        string nextAxisId = GetNextAxisId();
        AxisConfigurationViewModel newAxisConfigModel = new AxisConfigurationViewModel(nextAxisId);
        AxisConfigs.Add(newAxisConfigModel);
        return newAxisConfigModel;
      }
    }

    /// <summary>
    /// Returns the smallest non-negative integer, as a string, that is used by neither AxisConfigs
    /// nor GhostAxes. For example, if "0", "1" and "3" are taken, it returns "2".
    /// </summary>
    private string GetNextAxisId()
    {
      int axId = 0;
      while (true)
      {
        string axisID = axId.ToString();
        if (!AxisConfigs.Any(oneElem => oneElem.ID == axisID) && !GhostAxes.Any(oneElem => oneElem.Id == axisID))
        {
          return axisID;
        }

        axId++;
      }
    }

    /// <summary>
    /// Entries are removed one at a time so that each removal reaches the collection handler, which
    /// unhooks events and drops axes that become empty. If the active data set has no series for
    /// the property, the diagram is left with no entries.
    /// </summary>
    private void AddPropertyForAllChannels()
    {
      SetQuality(null, null);

      while (Entries.Count > 0)
      {
        Entries.RemoveAt(0);
      }

      if (ActiveDataSet.FindSeries(m_Property).Count == 0)
      {
        return;
      }

      // The fixed id "0" is used here rather than GetNextAxisId.
      AxisConfigurationViewModel axisConfig = new AxisConfigurationViewModel("0");

      AxisConfigs.Add(axisConfig);
      // Collects one entry per distinct series across the active and non-compare data sets,
      // deduplicated by DefaultComparer.
      foreach (SeriesOfMeasurementViewModel series in ActiveAndNonCompareSetsSorted.SelectMany(ds => ds.FindSeries(m_Property)).Distinct(SeriesOfMeasurementViewModel.DefaultComparer))
      {
        DiagramEntryViewModel newEntry = new DiagramEntryViewModel(series, true);
        newEntry.SetAxisConfig(axisConfig);
        // Overwritten on each pass, so the axis keeps the lookup table of the last series.
        axisConfig.CustomValueLookUpTable = series.CustomValueLookUpTable;
        axisConfig.LinkedEntries.Add(newEntry);
        Entries.Add(newEntry);
      }

      if (Entries.Count == 0)
      {
        return;
      }

      DiagramEntryViewModel firstEntry = Entries.First();
      QualityViewModel quality = firstEntry.Series.Quality;

      // If the first series has no quality, the shared axis uses auto-range. Otherwise the first
      // entry drives the quality band and the axis limits.
      if (quality == null)
      {
        axisConfig.AutoRange = true;
        DiagramChanged();
        return;
      }

      firstEntry.SetQuality(true);

      SetQuality(quality, axisConfig);
      SetQualityAxisMinMax();

      DiagramChanged();
    }

    #endregion

    #region Event Invocation

    private void GhostSeriesChanged()
    {
      OnPropertyChanged(() => GhostAxes);
      OnPropertyChanged(() => GhostSeries);
    }

    /// <summary>
    /// Clearing the flag shows a temporarily hidden diagram. The Entries notification makes
    /// bindings re-read the entries even though the collection instance is unchanged.
    /// </summary>
    private void DiagramChanged()
    {
      IsTemporarelyInvisible = false;
      OnPropertyChanged(() => Entries);
    }

    #endregion
  }
}
