/*
 * Measurement chart surface that follows DataContext: a DiagramConfigMeasurementViewModel is
 * connected to its entries and gaps when assigned, and disconnected when replaced or unloaded. The
 * chart is filled or cleared only while the configuration is visible, and exporting also applies
 * the surface's export look.
 */
using System.Windows;

namespace LordeNo.UI.Common
{
  public class SurfaceMeasurementWrapper : SurfaceBaseWithEntriesWrapper
  {
    public SurfaceMeasurementWrapper()
      : base(false)
    {
      Style = SciChartSurfaceStyle;
      SetQualityGridLinesPanel();
      
      SetDateTimeXAxis();

      DataContextChanged += DataContextChangedHandler;
    }

    /// <summary>
    /// On unload, a DataContext of another type is left alone and only a measurement configuration
    /// is disconnected.
    /// </summary>
    protected override void UnloadInternal()
    {
      if (DataContext == null)
        return;

      DiagramConfigMeasurementViewModel configVM = DataContext as DiagramConfigMeasurementViewModel;
      if (configVM == null)
        return;

      DisconnectFromConfigurationViewModel(configVM);
    }

    protected override void FillChart()
    {
      // Suspending updates makes the base fill redraw the surface once, when the using block ends.
      using (SuspendUpdates())
      {
        base.FillChart();
      }
    }

    protected override void ChartExportEnabled()
    {
      base.ChartExportEnabled();
      SetSurfaceExportLook();
    }

    private void DataContextChangedHandler(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (e.OldValue != null)
      {
        DiagramConfigMeasurementViewModel configVM = e.OldValue as DiagramConfigMeasurementViewModel;
        if (configVM != null)
          DisconnectFromConfigurationViewModel(configVM);
      }

      if (e.NewValue == null)
        return;

      DiagramConfigMeasurementViewModel diagCfgVM = e.NewValue as DiagramConfigMeasurementViewModel;
      if (diagCfgVM == null)
        return;

      ConnectToConfigurationViewModel(diagCfgVM);
    }

    private void DisconnectFromConfigurationViewModel(DiagramConfigMeasurementViewModel configVM)
    {
      DisconnectFromConfiguration(configVM, configVM.Entries, configVM.Gaps);

      if (!configVM.IsVisible)
        return;

      ClearChart();
    }

    private void ConnectToConfigurationViewModel(DiagramConfigMeasurementViewModel configVM)
    {
      ConnectToConfiguration(configVM, configVM.Entries, configVM.Gaps);

      if (!configVM.IsVisible)
        return;

      FillChart();
    }
  }
}
