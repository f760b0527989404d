using System;
using System.Collections.ObjectModel;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
  /// <summary>
  /// ViewModel for FieldCalibration Tab of CalibrationSetup Content
  /// </summary>
  public class FieldCalibrationTabViewModel : SetupViewModelBase, IViewModelWithTabControl
  {
    /// <summary>
    /// Order of the tab view models is the tab order in the view and matches TabItemIndex.
    /// </summary>
    private ObservableCollection<SetupViewModelBase> m_TabViewModels;    

    /// <summary>
    /// Zero based index of the selected sub tab.
    /// </summary>
    private int m_TabItemIndex;

    /// <summary>
    /// Builds the five calibration sub tabs; only the multipoint tab receives the read only flag.
    /// </summary>
    public FieldCalibrationTabViewModel(ILogicFieldCalibration fieldCalibration, bool isSetupReadOnly)
      :base(fieldCalibration)
    {
      // Goes through the property setter so m_TabViewModels is set before the Add calls below.
      FieldCalibrationTabViewModels = new ObservableCollection<SetupViewModelBase>();

      var profileCorrectionTabViewModel = new CalibrationProfileCorrectionTabViewModel(fieldCalibration.ProfileCorrection);
      m_TabViewModels.Add(profileCorrectionTabViewModel);

      var velocityCalibrationTabViewModel = new VelocityCalibrationTabViewModel(fieldCalibration.VelocityCalibrations);
      m_TabViewModels.Add(velocityCalibrationTabViewModel);

      var limitsTabViewModel = new CalibrationLimitsTabViewModel(fieldCalibration.Limits);
      m_TabViewModels.Add(limitsTabViewModel);

      var analyticsCorrectionTabViewModel = new AnalyticsCorrectionTabViewModel(fieldCalibration.AnalyticsCorrection);
      m_TabViewModels.Add(analyticsCorrectionTabViewModel);

      var multipointCalibrationTabViewModel = new CalibrationMultipointCalibrationTabViewModel(fieldCalibration.MultiPointCalibration, isSetupReadOnly);
      m_TabViewModels.Add(multipointCalibrationTabViewModel);
    }
    /// <summary>
    /// Gets or sets the tab item index property
    /// </summary>
    public int TabItemIndex
    {
      get { return m_TabItemIndex; }
      // Raises TabItemIndexChanged with the previous index before the property change
      // notification.
      set
      {
        var oldIndex = m_TabItemIndex;
        m_TabItemIndex = value;
        OnTabItemIndexChanged(oldIndex);
        OnPropertyChanged(() => TabItemIndex);
      }
    }
    /// <summary>
    /// Gets the subtab control
    /// </summary>
    public IViewModelWithTabControl SubTabControlAccess { get { return null; } }
    /// <summary>
    /// Sets the tab item index for the field
    /// </summary>
    /// <param name="newTabItemIndex">The new index.</param>
    public void SelectTabItemIndex(int newTabItemIndex)
    {
      // Sets the index without raising TabItemIndexChanged, for selection coming from outside.
      m_TabItemIndex = newTabItemIndex;
      OnPropertyChanged(() => TabItemIndex);
    }

    /// <summary>
    /// Occurs when the index changed
    /// </summary>
    public event EventHandler<OldIndexEventArgs> TabItemIndexChanged;

    /// <summary>
    /// Gets or sets the fieldcalibration tab view models property
    /// </summary>
    public ObservableCollection<SetupViewModelBase> FieldCalibrationTabViewModels
    {
      get { return m_TabViewModels; }
      private set
      {
        // Assigning the same collection again raises no notification.
        if (value == m_TabViewModels) return;
        m_TabViewModels = value;
        OnPropertyChanged(() => FieldCalibrationTabViewModels);
      }
    }

    /// <summary>
    /// Each sub tab releases its own subscriptions before the base cleanup.
    /// </summary>
    public override void UnsubscribeEvents()
    {
      foreach (var model in m_TabViewModels)
      {
        model.UnsubscribeEvents();
      }

      base.UnsubscribeEvents();
    }

    #region Event Methods

    /// <summary>
    /// Occurs when the index changed
    /// </summary>
    /// <param name="oldIndex">The old index of the tab control</param>
    private void OnTabItemIndexChanged(int oldIndex)
    {
      // Skipped when nobody listens for index changes.
      if (TabItemIndexChanged != null)
      {
        TabItemIndexChanged(this, new OldIndexEventArgs(oldIndex));
      }
    }

    #endregion Event Methods
  }
}
