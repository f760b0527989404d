using System;
using System.Collections.ObjectModel;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Logic.Setup.MeasurementTask;

namespace LordeNo.UI.SetupView
{
  /// <summary>
  /// ViewModel of CompareMeasurementPoints tab of Compare Setups tab of Compare Setups Content
  /// </summary>
  public class CompareMeasurementPointsTabViewModel : SetupViewModelBase
  {
    #region Fields

    /// <summary>
    /// Snapshot of the compare points taken at construction; later changes to the logic collection
    /// are not reflected here.
    /// </summary>
    private readonly ObservableCollection<ICompareMeasurementPoint> m_MeasurementPointsToCompare;

    private readonly ILogicMeasurementPoint m_ActiveMeasurementPoint;

    #endregion Fields

    #region C'tor

    /// <summary>
    /// Initializes a new instance of the <see cref="CompareMeasurementPointsTabViewModel"/> class
    /// </summary>
    /// <param name="activeMeasurementPoint">The related active measurement point.</param>
    public CompareMeasurementPointsTabViewModel(ILogicMeasurementPoint activeMeasurementPoint)
      : base(activeMeasurementPoint, Localization.UI.UI.SetupViewCompareSet)
    {
      // Must be assigned before Subscribe, which returns early while this field is null.
      m_ActiveMeasurementPoint = activeMeasurementPoint;
      m_MeasurementPointsToCompare = new ObservableCollection<ICompareMeasurementPoint>(activeMeasurementPoint.CompareMeasurementPoints);
      Subscribe();
    }
    #endregion C'tor

    #region Properties

    /// <summary>
    /// Gets the measurement points to compare
    /// </summary>
    public ObservableCollection<ICompareMeasurementPoint> MeasurementPointsToCompare { get { return m_MeasurementPointsToCompare; } }

    /// <summary>
    /// Gets the select compare measurement points header
    /// </summary>
    public string SelectCompareMeasurementPointsHeader { get { return Localization.UI.UI.SetupViewCompareMeasurementPointsHeader; } }

    /// <summary>
    /// Gets the active measurement point
    /// </summary>
    public string ActiveMeasurementPoint { get { return string.Format("{0}:", Localization.UI.UI.CommonIsActive); } }

    /// <summary>
    /// Gets the active measurement point name
    /// </summary>
    public string ActiveMeasurementPointName { get { return m_ActiveMeasurementPoint.LocalizedName; } }
    #endregion Properties

    /// <summary>
    /// Detaches from every compare point before the base cleanup so no handler outlives the tab.
    /// </summary>
    public override void UnsubscribeEvents()
    {
      Unsubscribe();
      base.UnsubscribeEvents();
    }

    #region Private Methods

    /// <summary>
    /// Subscribes the events
    /// </summary>
    private void Subscribe()
    {
      // Without an active point there is nothing to subscribe to.
      if (m_ActiveMeasurementPoint == null)
        return;

      // Removes handlers first so repeated calls never attach the same handler twice.
      Unsubscribe();
      foreach (var compareMp in m_ActiveMeasurementPoint.CompareMeasurementPoints)
      {
        compareMp.CompareChanged += OnCompareChanged;
      }
    }

    /// <summary>
    /// Unsubscribes the events
    /// </summary>
    private void Unsubscribe()
    {
      // Iterates the live collection of the active point, so only the points present now are
      // detached.
      if (m_ActiveMeasurementPoint == null)
        return;
      foreach (var compareMp in m_ActiveMeasurementPoint.CompareMeasurementPoints)
      {
        compareMp.CompareChanged -= OnCompareChanged;
      }
    }
    #endregion Private Methods

    #region Event Methods

    /// <summary>
    /// Occurs when compare changed
    /// </summary>
    private void OnCompareChanged(object sender, EventArgs e)
    {
      // Any compare change refreshes the bound differences table as a whole.
      OnPropertyChanged(() => DifferencesTable);
    }
    #endregion Event Methods
  }
}
