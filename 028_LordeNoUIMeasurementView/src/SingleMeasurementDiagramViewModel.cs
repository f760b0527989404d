/*
 * Holds the view model for one measurement diagram. ReadFromConfiguration turns a stored diagram
 * configuration into axis and series view models, and WriteToConfiguration writes them back.
 * Stored series are matched to active measurement series by property column id and channel. Series
 * without a match, and axes left without entries, are kept as ghost items and written back
 * unchanged. A channel filter event hides entries of inactive channels, and Unsubscribe detaches
 * it. The "for all series" style properties apply to the selected entries, or to every entry when
 * none is selected.
 */
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.UI.Common;
using GardeVik.Tools.TraceLog;
using SciChart.Data.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;

namespace LordeNo.UI.MeasurementView
{
  public class SingleMeasurementDiagramViewModel : SelectionViewModelBase
  {
    static readonly Source s_Log = new Source(
        "UI.MeasurementView.SingleMeasurementDiagramViewModel");
    /// <summary>
    /// Subscribed to in the constructor; Unsubscribe must run before this view model is dropped so
    /// the filter does not keep calling it.
    /// </summary>
    readonly ChannelSelectionViewModel m_ChannelFilter;
    int m_Damping;
    Color m_LineColorForAllSeries;
    int m_StrokeThicknessForAllSeries;
    EDiagramSymbols m_MarkerTypeForAllSeries;
    Color m_MarkerColorForAllSeries;
    int m_MarkerSizeForAllSeries;
    /// <summary>
    /// The value is 0 or 1; 1 means the axes configuration tab, matching
    /// IsAxesConfigurationSelected on read and write.
    /// </summary>
    int m_SelectedConfigurationTabIndex;

    public SingleMeasurementDiagramViewModel(ChannelSelectionViewModel channelFilter)
      : base("")
    {
      m_ChannelFilter = channelFilter;
      m_ChannelFilter.ChannelChanged += ChannelFilterOnChannelChanged;

      // DiagramConfig must exist before the style setters below run, because each setter walks
      // DiagramConfig.Entries through GetSelectedEntries.
      DiagramConfig = new DiagramConfigMeasurementViewModel(ChartInteractionMode.Full);

      AddConfigEntryCommand = new RelayCommandWithParameter(
                                                            OnAddConfigEntryExecuted,
                                                            OnAddConfigEntryCanExecute,
                                                            Logic.ApplicationReportManager);
      DeleteEntryCommand = new RelayCommandWithParameter(OnDeleteEntryExecuted, Logic.ApplicationReportManager);

      // Entries are still empty here, so these assignments only set the defaults and raise change
      // notifications; no render series is touched.
      LineColorForAllSeries = Colors.DarkRed;
      StrokeThicknessForAllSeries = 1;
      MarkerColorForAllSeries = Colors.Black;
      MarkerTypeForAllSeries = EDiagramSymbols.None;
      MarkerSizeForAllSeries = 6;
      // The field is written directly, so no change notification is raised for the initial tab.
      m_SelectedConfigurationTabIndex = 0;
    }

    private void ChannelFilterOnChannelChanged(object sender, EventArgs eventArgs)
    {
      UpdateChannelVisibility(m_ChannelFilter);
    }

    /// <summary>
    /// An entry is filtered only when its channel is in the filter and marked inactive; entries
    /// whose channel the filter does not list stay shown.
    /// </summary>
    void UpdateChannelVisibility(ChannelSelectionViewModel channelFilter)
    {
      foreach (var diagramEntryViewModel in DiagramConfig.Entries)
      {
        SelectedChannelViewModel selectedChannel =
            channelFilter.Channels.FirstOrDefault(f => f.ChannelId == diagramEntryViewModel.Channel.ChannelId);
        diagramEntryViewModel.RenderSeries.Filtered = selectedChannel != null && !selectedChannel.IsActive;
      }
    }

    public DiagramConfigMeasurementViewModel DiagramConfig { get; private set; }

    public Color LineColorForAllSeries
    {
      get
      {
        return m_LineColorForAllSeries;
      }

      set
      {
        // There is no equality check, so assigning the same colour again still notifies and
        // recolours the selected series.
        m_LineColorForAllSeries = value;
        OnPropertyChanged(() => LineColorForAllSeries);
        // The loop affects only selected entries, or all entries when none is selected (see
        // GetSelectedEntries).
        foreach (var entry in GetSelectedEntries())
        {
          entry.RenderSeries.LineColor = value;
        }
      }
    }

    public int StrokeThicknessForAllSeries
    {
      get
      {
        return m_StrokeThicknessForAllSeries;
      }

      set
      {
        m_StrokeThicknessForAllSeries = value;
        OnPropertyChanged(() => StrokeThicknessForAllSeries);
        foreach (var entry in GetSelectedEntries())
        {
          entry.RenderSeries.StrokeThickness = value;
        }
      }
    }

    public EDiagramSymbols MarkerTypeForAllSeries
    {
      get
      {
        return m_MarkerTypeForAllSeries;
      }

      set
      {
        m_MarkerTypeForAllSeries = value;
        OnPropertyChanged(() => MarkerTypeForAllSeries);
        foreach (var entry in GetSelectedEntries())
        {
          entry.RenderSeries.MarkerType = value;
        }
      }
    }

    public Color MarkerColorForAllSeries
    {
      get
      {
        return m_MarkerColorForAllSeries;
      }

      set
      {
        m_MarkerColorForAllSeries = value;
        OnPropertyChanged(() => MarkerColorForAllSeries);
        foreach (var entry in GetSelectedEntries())
        {
          entry.RenderSeries.MarkerColor = value;
        }
      }
    }

    public int MarkerSizeForAllSeries
    {
      get
      {
        return m_MarkerSizeForAllSeries;
      }

      set
      {
        m_MarkerSizeForAllSeries = value;
        OnPropertyChanged(() => MarkerSizeForAllSeries);
        foreach (var entry in GetSelectedEntries())
        {
          entry.RenderSeries.MarkerSize = value;
        }
      }
    }

    public int SelectedConfigurationTabIndex
    {
      get
      {
        return m_SelectedConfigurationTabIndex;
      }

      set
      {
        // Unlike the style setters, this returns early on an unchanged value so no redundant
        // notification is raised.
        if (m_SelectedConfigurationTabIndex == value)
        {
          return;
        }

        m_SelectedConfigurationTabIndex = value;
        OnPropertyChanged(() => SelectedConfigurationTabIndex);
      }
    }

    public void Unsubscribe()
    {
      DiagramConfig.Unsubscribe();
      m_ChannelFilter.ChannelChanged -= ChannelFilterOnChannelChanged;
    }

    public void SetDamping(int damping)
    {
      m_Damping = damping;
      foreach (DiagramEntryViewModel entry in DiagramConfig.Entries)
      {
        entry.SetDamping(m_Damping);
      }
    }

    /// <summary>
    /// Adds to DiagramConfig's collections without clearing them first. The order of steps matters:
    /// axes are created first so series can link to them by ID, ranges are applied only once
    /// entries are linked, and unused axes are pruned last.
    /// </summary>
    public void ReadFromConfiguration(ISingleMeasurementDiagramConfig config, int damping)
    {
      SelectedConfigurationTabIndex = config.IsAxesConfigurationSelected ? 1 : 0;

      // One axis view model is created for each stored axis before any series is read.
      foreach (IDiagramYAxisConfig axisConfig in config.YAxes)
      {
        var axisConfigVM = new AxisConfigurationViewModel(
          axisConfig.Id,
          axisConfig.Title,
          axisConfig.CustomTitle,
          axisConfig.Color,
          axisConfig.Orientation,
          axisConfig.Position);
        DiagramConfig.AxisConfigs.Add(axisConfigVM);
      }

      foreach (IDiagramSeriesConfig seriesConfig in config.Series)
      {
        // The search runs over the series of all active non-compare sets in order, and the first
        // hit wins. For example, a stored PropertyLoggerColId of 5 with Channel 2 matches the
        // first series whose MeasurementProperty casts to 5 and whose channel id is 2.
        SeriesOfMeasurementViewModel seriesOfMeasurementViewModel =
            ActiveAndNonCompareSetsSorted
            .SelectMany(sets => sets.MeasurementSeries)
            .FirstOrDefault(
                            oneElem =>
                            ((int)oneElem.Property.MeasurementProperty == seriesConfig.PropertyLoggerColId
                             && oneElem.Channel.ChannelId == seriesConfig.Channel));
        if (seriesOfMeasurementViewModel == null)
        {
          // A series with no matching measurement is kept unchanged so WriteToConfiguration can
          // store it again.
          DiagramConfig.GhostSeries.Add(seriesConfig);
          continue;
        }

        var entryViewModel = new DiagramEntryViewModel(
          seriesOfMeasurementViewModel,
          seriesConfig.Show,
          seriesConfig.Quality,
          seriesConfig.LineStroke,
          seriesConfig.LineColor,
          seriesConfig.Symbol,
          seriesConfig.SymbolColor,
          seriesConfig.SymbolSize);
        AxisConfigurationViewModel axisConfigurationVM =
            DiagramConfig.AxisConfigs
            .FirstOrDefault(oneElem => oneElem.ID == seriesConfig.AxisId);
        if (axisConfigurationVM == null)
        {
          // When the axis is missing, the entry is logged but is neither added to Entries nor kept
          // as a ghost series.
          s_Log.LogWarning(
                           "ReadFromConfiguration - Axis " + seriesConfig.AxisId + " not found for series "
                           + seriesConfig.PropertyLoggerColId + " " + seriesConfig.Channel);
          continue;
        }

        axisConfigurationVM.LinkedEntries.Add(entryViewModel);
        // When several series share an axis, the lookup table of the last one linked remains on
        // the axis.
        axisConfigurationVM.CustomValueLookUpTable = seriesOfMeasurementViewModel.CustomValueLookUpTable;
        entryViewModel.SetDamping(damping);
        entryViewModel.SetAxisConfig(axisConfigurationVM);
        DiagramConfig.Entries.Add(entryViewModel);
      }

      // Only the first stored series flagged with Quality is considered.
      IDiagramSeriesConfig seriesConfigWithQuality =
          config.Series.FirstOrDefault(oneElem => oneElem.Quality);
      if (seriesConfigWithQuality != null)
      {
        DiagramEntryViewModel entryViewModelWithQuality =
            DiagramConfig.Entries
            .FirstOrDefault(
                            oneElem =>
                            (int)oneElem.Series.Property.MeasurementProperty
                            == seriesConfigWithQuality.PropertyLoggerColId
                            && oneElem.Series.Channel.ChannelId == seriesConfigWithQuality.Channel);
        if (entryViewModelWithQuality != null)
        {
          DiagramConfig.SetQuality(
                                   entryViewModelWithQuality.Series.Quality,
                                   entryViewModelWithQuality.AxisConfig);
        }
        else
        {
          // This fallback matches by property alone, ignoring the channel. If the flagged series'
          // channel has no entry, the first entry with the same property gets UseQuality.
          DiagramEntryViewModel diagramEntryViewModel =
              DiagramConfig.Entries.FirstOrDefault(
                                                   oneElem =>
                                                   (int)oneElem.Series.Property.MeasurementProperty
                                                   == seriesConfigWithQuality.PropertyLoggerColId);
          if (diagramEntryViewModel != null)
          {
            diagramEntryViewModel.UseQuality = true;
          }
        }
      }
      // Ranges are applied only after entries are linked, because GetAxisSelectedUnitValue
      // converts with the unit of the axis's first linked entry. With no linked entry, the value
      // passes through unchanged.
      foreach (IDiagramYAxisConfig axisConfig in config.YAxes)
      {
        AxisConfigurationViewModel axisConfigurationVM =
            DiagramConfig.AxisConfigs.FirstOrDefault(
                                                     oneElem =>
                                                     oneElem.ID == axisConfig.Id);
        if (axisConfigurationVM != null)
        {
          axisConfigurationVM.AutoRange = axisConfig.AutoRange;
          if (!axisConfig.AutoRange)
          {
            // OriginalRange keeps the stored default-unit values, so WriteToConfiguration can
            // write them back without converting the displayed range.
            axisConfigurationVM.OriginalRange = new DoubleRange(axisConfig.Min, axisConfig.Max);

            // The quality branch takes precedence; the live-data widening below runs only when the
            // diagram has no quality.
            if (DiagramConfig.HasQuality)
            {
              DiagramConfig.SetQualityAxisMinMax();
            }

            else if (ActiveDataSet.IsLive)

            {
              // New feature since 1.35. Used when a new measurement is started
              // to display a fixed value-range even if the log is still empty
              double minSelectedUnit = GetAxisSelectedUnitValue(axisConfig.Min, axisConfigurationVM);
              double maxSelectedUnit = GetAxisSelectedUnitValue(axisConfig.Max, axisConfigurationVM);

              double newMinSelectedUnit;
              double newMaxSelectedUnit;
              // With an empty log the stored range is shown as is. Otherwise it is widened to
              // include the current range; for example, a current range of 2..8 and a stored range
              // of 0..5 give 0..8.
              if (ActiveDataSet.Infos.PointCount == 0)
              {
                newMinSelectedUnit = minSelectedUnit;
                newMaxSelectedUnit = maxSelectedUnit;
              }
              else
              {
                newMinSelectedUnit = Math.Min(axisConfigurationVM.MinValue, minSelectedUnit);
                newMaxSelectedUnit = Math.Max(axisConfigurationVM.MaxValue, maxSelectedUnit);
              }

              axisConfigurationVM.SetRange(newMinSelectedUnit, newMaxSelectedUnit);
            }
          }
        }
      }

      foreach (IDiagramYAxisConfig axisConfig in config.YAxes)
      {
        // An axis that no entry uses is moved into GhostAxes and dropped from AxisConfigs, so it
        // is written back unchanged. WriteToConfiguration asserts that each listed axis has linked
        // entries.
        if (!DiagramConfig.Entries.Any(oneElem => oneElem.AxisConfig.ID == axisConfig.Id))
        {
          DiagramConfig.GhostAxes.Add(axisConfig);
          AxisConfigurationViewModel axisConfigurationViewModel =
              DiagramConfig.AxisConfigs.FirstOrDefault(oneElem => oneElem.ID == axisConfig.Id);
          DiagramConfig.AxisConfigs.Remove(axisConfigurationViewModel);
        }
      }

      DiagramConfig.MinPixelHeight = config.MinDiagramSize;
      DiagramConfig.RelativeHeight = config.DiagramSize;
      DiagramConfig.IsVisible = config.IsVisible;

      // A diagram stored as visible but with no visible series is flagged as temporarily
      // invisible. WriteToConfiguration ORs this flag back in, so the stored visibility survives.
      if (!DiagramConfig.Entries.Any(oneElem => oneElem.RenderSeries.IsVisible) && config.IsVisible)
      {
        DiagramConfig.IsTemporarelyInvisible = true;
      }

      DiagramConfig.UpdateAllAvailableAxes();

      // Newly created entries get the current channel filter applied; without this, inactive
      // channels would show until the next ChannelChanged event.
      UpdateChannelVisibility(m_ChannelFilter);
    }

    /// <summary>
    /// Writes axes, then ghost axes, then series, then ghost series, each appended through the
    /// config's Add methods.
    /// </summary>
    public void WriteToConfiguration(ISingleMeasurementDiagramConfig config)
    {
      config.IsAxesConfigurationSelected = SelectedConfigurationTabIndex == 1;

      foreach (AxisConfigurationViewModel axisConfig in DiagramConfig.AxisConfigs)
      {
        System.Diagnostics.Debug.Assert(axisConfig.LinkedEntries.Count > 0);
        IDiagramYAxisConfig axisConfigEntry = config.AddNewYAxe();
        axisConfigEntry.Id = axisConfig.ID;
        axisConfigEntry.Title = axisConfig.AxisTitle;
        axisConfigEntry.CustomTitle = axisConfig.CustomAxisTitle;
        axisConfigEntry.AutoRange = axisConfig.AutoRange;
        axisConfigEntry.Color = axisConfig.Color;
        axisConfigEntry.Orientation = axisConfig.AxisOrientation;
        axisConfigEntry.Position = axisConfig.Position;

        // OriginalRange is set only when a fixed range was read. Otherwise the current displayed
        // min and max are converted back to the default unit.
        if (axisConfig.OriginalRange != null)
        {
          axisConfigEntry.Min = axisConfig.OriginalRange.Min;
          axisConfigEntry.Max = axisConfig.OriginalRange.Max;
        }
        else
        {
          axisConfigEntry.Min = GetAxisDefaultUnitValue(axisConfig.MinValue, axisConfig);
          axisConfigEntry.Max = GetAxisDefaultUnitValue(axisConfig.MaxValue, axisConfig);
        }
      }

      foreach (IDiagramYAxisConfig ghostAxe in DiagramConfig.GhostAxes)
      {
        config.AddNewYAxe(ghostAxe);
      }

      foreach (DiagramEntryViewModel entry in DiagramConfig.Entries)
      {
        IDiagramSeriesConfig serieConfig = config.AddNewSerie();
        serieConfig.Channel = entry.Channel.ChannelId;
        serieConfig.PropertyLoggerColId = (uint)entry.Property.MeasurementProperty;
        serieConfig.AxisId = entry.AxisConfig.ID;
        serieConfig.Quality = entry.UseQuality;
        // Show is always written as true; the Show value read from the configuration is not
        // carried back.
        serieConfig.Show = true;
        serieConfig.LineStroke = entry.RenderSeries.StrokeThickness;
        serieConfig.LineColor = entry.RenderSeries.LineColor;
        serieConfig.Symbol = entry.RenderSeries.MarkerType;
        serieConfig.SymbolSize = entry.RenderSeries.MarkerSize;
        serieConfig.SymbolColor = entry.RenderSeries.MarkerColor;
      }

      foreach (IDiagramSeriesConfig ghostSerie in DiagramConfig.GhostSeries)
      {
        config.AddNewSerie(ghostSerie);
      }

      config.MinDiagramSize = DiagramConfig.MinPixelHeight;
      config.DiagramSize = DiagramConfig.RelativeHeight;
      // Temporary invisibility is saved as visible, so the diagram reappears once its series are
      // visible again.
      config.IsVisible = DiagramConfig.IsTemporarelyInvisible || DiagramConfig.IsVisible;
    }

    public ICommand AddConfigEntryCommand { get; private set; }

    public ICommand DeleteEntryCommand { get; private set; }

    /// <summary>
    /// Adding an entry is delegated entirely to DiagramConfig.AddRandomEntry.
    /// </summary>
    void OnAddConfigEntryExecuted(object paramter)
    {
      DiagramConfig.AddRandomEntry();
    }

    /// <summary>
    /// Adding is allowed only while the active data set has more series than the diagram has
    /// entries. For example, 3 series and 3 entries disable the command.
    /// </summary>
    bool OnAddConfigEntryCanExecute(object paramter)
    {
      return HasActiveDataSet && ActiveDataSet.MeasurementSeries.Count > 0
             && ActiveDataSet.MeasurementSeries.Count > DiagramConfig.Entries.Count;
    }

    void OnDeleteEntryExecuted(object parameter)
    {
      // A parameter that is not a DiagramEntryViewModel reaches DeleteEntry as null.
      var item = parameter as DiagramEntryViewModel;
      DiagramConfig.DeleteEntry(item);
    }

    /// <summary>
    /// The Where query is lazy: Any evaluates it once, and the returned sequence is evaluated
    /// again, with current selection states, when the caller iterates it.
    /// </summary>
    IEnumerable<DiagramEntryViewModel> GetSelectedEntries()
    {
      IEnumerable<DiagramEntryViewModel> selectedEntries =
          DiagramConfig.Entries.Where(oneElem => oneElem.IsSelected);

      if (!selectedEntries.Any())
      {
        selectedEntries = DiagramConfig.Entries;
      }
      return selectedEntries;
    }

    /// <summary>
    /// Converts a value in the axis's selected unit to the default unit, using the first linked
    /// entry's unit and its difference-series flag. It is the inverse of GetAxisSelectedUnitValue.
    /// </summary>
    static double GetAxisDefaultUnitValue(double valueInSpecificUnit, AxisConfigurationViewModel axisConfigVM)
    {
      if (!axisConfigVM.LinkedEntries.Any())
      {
        return valueInSpecificUnit;
      }

      // All Entries in one Axis have to be the same, hence take first...
      DiagramEntryBaseViewModel entryViewModel = axisConfigVM.LinkedEntries.First();
      SeriesOfMeasurementViewModel seriesOfMeasurementViewModel = entryViewModel.Series;
      IUnit unit = seriesOfMeasurementViewModel.Unit;
      return unit.ToDefaultValue(valueInSpecificUnit, seriesOfMeasurementViewModel.SeriesModel.IsDifferenceSeries);
    }

    /// <summary>
    /// Converts a stored default-unit value into the unit of the axis's first linked entry. An axis
    /// without linked entries gets the value back unchanged.
    /// </summary>
    static double GetAxisSelectedUnitValue(double valueInDefaultUnit, AxisConfigurationViewModel axisConfigVM)
    {
      if (!axisConfigVM.LinkedEntries.Any())
      {
        return valueInDefaultUnit;
      }

      // All Entries in one Axis have to be the same, hence take first...
      DiagramEntryBaseViewModel entryViewModel = axisConfigVM.LinkedEntries.First();
      SeriesOfMeasurementViewModel seriesOfMeasurementViewModel = entryViewModel.Series;
      IUnit unit = seriesOfMeasurementViewModel.Unit;
      return unit.FromDefaultValue(
                                   valueInDefaultUnit,
                                   seriesOfMeasurementViewModel.SeriesModel.IsDifferenceSeries);
    }
  }
}
