/*
 * Builds one AlarmViewModel per logic alarm and exposes the rows as an observable list. Every row
 * gets the same measurement points, task type, Hpi mode and calculation-channel flag.
 * UnsubscribeEvents passes the call to every row before the base class cleans up.
 */
using LordeNo.Contracts.Logic;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace LordeNo.UI.SetupView
{
  #region AlarmsTabViewModel

  /// <summary>
  ///   ViewModel for tab alarms of SetupView.
  /// </summary>
  public class AlarmsTabViewModel : SetupViewModelBase
  {
    #region Construction

    public AlarmsTabViewModel(ILogicAlarms logicAlarms, IEnumerable<ILogicMeasurementPoint> measurementPoints, EPrimaryMeasurementTaskType measurementTaskType,
                              LordeNo.Contracts.DataSource.EHpiMode hpiMode, bool isCalculationChannel)
      : base(logicAlarms)
    {
      CreateAlarmViewModels(logicAlarms.Alarms, measurementPoints, measurementTaskType, hpiMode, isCalculationChannel);
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="AlarmsTabViewModel"/> class.
    /// </summary>
    public AlarmsTabViewModel()
      : base(null)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Replaced as a whole by CreateAlarmViewModels rather than edited in place, so the view is
    /// refreshed through the property change notice rather than through collection events.
    /// </summary>
    public ObservableCollection<AlarmViewModel> Alarms
    {
      get;
      private set;
    }

    #endregion

    #region Methods

    public override void UnsubscribeEvents()
    {
      foreach (AlarmViewModel alarm in Alarms)
      {
        alarm.UnsubscribeEvents();
      }

      base.UnsubscribeEvents();
    }

    #region Private

    private void CreateAlarmViewModels(IEnumerable<ILogicAlarm> logicAlarms, IEnumerable<ILogicMeasurementPoint> measurementPoints,
                                       EPrimaryMeasurementTaskType measurementTaskType, LordeNo.Contracts.DataSource.EHpiMode hpiMode,
                                       bool isCalculationChannel)
    {
      ObservableCollection<AlarmViewModel> alarms = new ObservableCollection<AlarmViewModel>();

      AlarmViewModel alarmViewModel;
      foreach (ILogicAlarm alarm in logicAlarms)
      {
        // !alarms.Any() is true only before the first Add, so for three alarms the first-row flags
        // are true, false, false.
        alarmViewModel = new AlarmViewModel(alarm, !alarms.Any(), measurementPoints, measurementTaskType, hpiMode, isCalculationChannel);
        alarms.Add(alarmViewModel);
      }

      // The list is filled before it is published, so the view receives it complete in a single
      // notice.
      Alarms = alarms;
      OnPropertyChanged(() => Alarms);
    }

    #endregion

    #endregion
  }

  #endregion
}
