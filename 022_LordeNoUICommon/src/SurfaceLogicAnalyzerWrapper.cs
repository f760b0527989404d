/*
 * Logic-analyzer chart surface that draws the entries and gaps of a
 * DiagramConfigLogicAnalyzerViewModel taken from DataContext. It connects only when both that view
 * model and the Y-axes stacking grid are present, so it works whichever of DataContextChanged and
 * SetYAxesVerticallyStackedGrid comes second. Filling and clearing happen only while the
 * configuration is visible, and clearing also removes the grid's row definitions.
 */
using System.Windows;
using System.Windows.Controls;

namespace LordeNo.UI.Common
{
  public class SurfaceLogicAnalyzerWrapper : SurfaceBaseWithEntriesWrapper
  {

  private static readonly Style          s_GridLinesPanelStyle;
  private static readonly ItemsPanelTemplate s_YAxesLogicanalyserPanel;

  /// <summary>
  /// Runs once for the type. The styles are looked up in the shared SciChart resource dictionary,
  /// and a missing key or a different resource type leaves the field null.
  /// </summary>
  static SurfaceLogicAnalyzerWrapper()
  {
      s_GridLinesPanelStyle     = SciChartResourceDictionary["GridLinesPanelStyle"] as Style;
      s_YAxesLogicanalyserPanel = SciChartResourceDictionary["YAxesLogicanalyserPanel"] as ItemsPanelTemplate;

  }

    public SurfaceLogicAnalyzerWrapper()
      : base(true)
    {
      Style                  = SciChartSurfaceStyle;
      GridLinesPanelStyle    = s_GridLinesPanelStyle;
      LeftAxesPanelTemplate  = s_YAxesLogicanalyserPanel;

       SetDateTimeXAxis();

       DataContextChanged += DataContextChangedHandler;
    }

    protected override void UnloadInternal()
    {
      if (AnalyzerConfiguration == null)
        return;

      DisconnectFromConfigurationViewModel(AnalyzerConfiguration);
    }

    protected override void ClearChart()
    {
      base.ClearChart();

      if (YAxesVerticallyStackedGrid == null)
        return;

      YAxesVerticallyStackedGrid.RowDefinitions.Clear();
    }

    protected override void FillChart()
    {
      // SuspendUpdates batches the base fill so the surface redraws once, when the using block
      // disposes it.
      using (SuspendUpdates())
      {
        base.FillChart();
      }
    }

    /// <summary>
    /// If a configuration is already in DataContext, it is connected now, because
    /// DataContextChangedHandler skips connecting while this grid is null.
    /// </summary>
    public void SetYAxesVerticallyStackedGrid(Grid grid)
    {
      YAxesVerticallyStackedGrid = grid;

      if (AnalyzerConfiguration == null)
        return;

      ConnectToConfigurationViewModel(AnalyzerConfiguration);
    }

    #region CONFIGURATION WRAPPED VIEW MODEL CONNECT

    private DiagramConfigLogicAnalyzerViewModel AnalyzerConfiguration
    {
      get { return DataContext as DiagramConfigLogicAnalyzerViewModel; }
    }

    /// <summary>
    /// The old configuration is always disconnected. The new one is connected only if it has the
    /// logic-analyzer type and the stacking grid has been set.
    /// </summary>
    private void DataContextChangedHandler(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (e.OldValue != null)
      {
        DiagramConfigLogicAnalyzerViewModel configVM = e.OldValue as DiagramConfigLogicAnalyzerViewModel;
        if (configVM != null)
          DisconnectFromConfigurationViewModel(configVM);
      }

      DiagramConfigLogicAnalyzerViewModel diagCfgVM = e.NewValue as DiagramConfigLogicAnalyzerViewModel;
      if (diagCfgVM == null)
        return;

      if (YAxesVerticallyStackedGrid == null)
        return;

      ConnectToConfigurationViewModel(diagCfgVM);
    }

    private void DisconnectFromConfigurationViewModel(DiagramConfigLogicAnalyzerViewModel configVM)
    {
      DisconnectFromConfiguration(configVM, configVM.Entries, configVM.Gaps);

      if (!configVM.IsVisible)
        return;

      ClearChart();
    }

    private void ConnectToConfigurationViewModel(DiagramConfigLogicAnalyzerViewModel configVM)
    {
      ConnectToConfiguration(configVM, configVM.Entries, configVM.Gaps);

      if (!configVM.IsVisible)
        return;

      FillChart();
    }

    #endregion //CONFIGURATION WRAPPED VIEW MODEL CONNECT
  }
}
