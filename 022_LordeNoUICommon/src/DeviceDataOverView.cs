/*
 * Builds two chart view models for a device's data: an overview chart filled from one data set's
 * channels, and a signal-snap chart filled from snap links. Each update replaces the chart object
 * with a fresh instance before filling it, so the private setters raise change notifications and
 * bindings pick up the new chart. HasSignalSnapLinks is derived from the current snap chart and is
 * re-notified only by UpdateSignalSnapLinks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common.Helper;
using JetBrains.Annotations;

namespace LordeNo.UI.Common
{
  public class DeviceDataOverView : ViewModelBase
  {
    private DiagramConfigOverViewViewModel m_OverviewChart;
    private DiagramConfigOverViewViewModel m_SignalSnapChart;

    public DiagramConfigOverViewViewModel OverviewChart
    {
      get => m_OverviewChart;
      private set
      {
        if (m_OverviewChart == value)
          return;

        m_OverviewChart = value;

        OnPropertyChanged(() => OverviewChart);
      }
    }

    public DiagramConfigOverViewViewModel SignalSnapChart
    {
      get => m_SignalSnapChart;
      private set
      {
        if (m_SignalSnapChart == value)
          return;

        m_SignalSnapChart = value;

        OnPropertyChanged(() => SignalSnapChart);
      }
    }

    /// <summary>
    /// Computed on every read from the current snap chart, so it has no backing field and must be
    /// re-notified whenever SignalSnapChart is replaced or refilled.
    /// </summary>
    public bool HasSignalSnapLinks => SignalSnapChart.SignalSnapLinks.Any();
    
    public DeviceDataOverView()
      : base("")
    {
      // The fields are set directly here, so no change notification fires during construction;
      // both charts start empty and non-null, which keeps HasSignalSnapLinks readable before any
      // update.
      m_OverviewChart = new DiagramConfigOverViewViewModel();
      m_SignalSnapChart = new DiagramConfigOverViewViewModel();
    }
    /// <summary>
    /// Adds the analog series that contain valid data to the overview chart; if there are none,
    /// up to two digital series are added instead.
    /// </summary>
    /// <param name="activeDataSet"></param>
    public void UpdateOverview(DataSetViewModel activeDataSet)
    {
      // The fresh chart is published before the null check, so a null data set leaves an empty
      // chart instead of the previous one.
      OverviewChart = new DiagramConfigOverViewViewModel();

      if (activeDataSet == null)
      {
        return;
      }

      foreach (ChannelViewModel chv in activeDataSet.Channels)
      {
        if (chv.ChannelType == EChannelType.Physical)
        {
          SeriesOfMeasurementViewModel measurementSeries = chv.PrimarySeries;

          // A series is added only if at least one Y value is not NaN; an empty YValues makes All
          // return true, so such a series is skipped too.
          if (measurementSeries != null && !measurementSeries.DataSeries.YValues.All(oneElem => double.IsNaN(oneElem)))
          {
            OverviewChart.AddSeries(measurementSeries);
          }
        }
      }

      // If no analog channel has valid data, digital signals will be shown in overview.
      if (!OverviewChart.HasEntries)
      {
        foreach (ChannelViewModel chv in activeDataSet.Channels)
        {
          if (chv.ChannelType == EChannelType.Parameter)
          {
            SeriesOfMeasurementViewModel digitalSeries = chv.PrimarySeries;
            if (digitalSeries != null)
            {
              OverviewChart.AddSeries(digitalSeries);

              //only two series will add in Overviewseries
              if (OverviewChart.Entries.Count >= 2)
              {
                // The count is checked after each add, so with five parameter channels only the
                // first two with a non-null series are added; with one, only that one.
                break;
              }
            }
          }
        }
      }
    }

    public void UpdateSignalSnapLinks(IEnumerable<SignalSnapViewModel> allDeviceSnaps,IEnumerable<ILogicSignalSnap> snaps)
    {
      SignalSnapChart = new DiagramConfigOverViewViewModel();
      // The SignalSnapChart setter has already notified for the new, still empty chart, but
      // HasSignalSnapLinks depends on the links added in this step, so it is notified afterwards.
      SignalSnapChart.UpdateSignalSnapLinks(allDeviceSnaps, snaps);

      OnPropertyChanged(() => HasSignalSnapLinks);
    }
  }

}
