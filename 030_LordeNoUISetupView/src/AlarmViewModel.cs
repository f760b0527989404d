/*
 * Wraps one alarm as a table row in which each editable setting is held by a small
 * transmitter-value view model built from the matching alarm property. The only logic linking
 * fields is the source list. The constructor, and later each change of the alarm's source
 * category, calls GetSourceRidsForSelectedCategory. That method picks a string list from
 * Definitions.AlarmSources by category, measurement task type and Hpi mode, and turns it into
 * localized CommonValue entries for SourceRid. UnsubscribeEvents must be called when the row is
 * dropped, to detach the category handler and every child view model.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DataSource = LordeNo.Contracts.DataSource;
using Definitions = LordeNo.Definitions;

namespace LordeNo.UI.SetupView
{
  #region AlarmViewModel

  /// <summary>
  ///   ViewModel for one alarm entry of SetupView.
  /// </summary>
  public class AlarmViewModel : TableViewModelBase
  {
    #region Fields

    /// <summary>
    /// Logic alarm whose SourceCategory event this row listens to; its current category is read
    /// each time the source list is rebuilt.
    /// </summary>
    private readonly ILogicAlarm m_Alarm;

    /// <summary>
    /// Together with m_HpiMode, decides which Hpi list is offered for the SourceHpi category; both
    /// are fixed for the life of the row.
    /// </summary>
    private readonly EPrimaryMeasurementTaskType m_MeasurementTaskType;
    private readonly DataSource.EHpiMode m_HpiMode;

    /// <summary>
    /// Passed to the source category view model and also used to hide SDCC from the signal
    /// diagnostics list.
    /// </summary>
    private readonly bool m_IsCalculationChannel;

    #endregion

    #region Construction

    /// <summary>
    /// alarm must not be null, because alarm.Id is read for the base call before the body runs. The
    /// fields are assigned first because GetSourceRidsForSelectedCategory reads all three of them
    /// when the initial SourceRid list is built.
    /// </summary>
    public AlarmViewModel(
      ILogicAlarm alarm, bool isFirst, IEnumerable<ILogicMeasurementPoint> measurementPoints, EPrimaryMeasurementTaskType measurementTaskType,
      LordeNo.Contracts.DataSource.EHpiMode hpiMode, bool isCalculationChannel)
      : base(alarm, isFirst, alarm.Id)
    {
      m_Alarm = alarm;

      m_MeasurementTaskType = measurementTaskType;
      m_HpiMode = hpiMode;

      m_IsCalculationChannel = isCalculationChannel;

      IsEnabled = new TransmitterValueBoolViewModel(alarm.IsEnabled);
      SourceCategory = new TransmitterValueAlarmSourceCategoryViewModel(alarm.SourceCategory, measurementPoints, m_IsCalculationChannel);
      Subscribe();

      // An unmatched category yields an empty list here, so SourceRid starts with no choices
      // rather than failing.
      IEnumerable<CommonValue> sourceRids = GetSourceRidsForSelectedCategory();
      SourceRid = new TransmitterValueEnumViewModel<EChannelAlarmSourceRid>(alarm.SourceItemId, sourceRids);
      // No restricted value list is supplied for Function or Mode.
      Function = new TransmitterValueEnumViewModel<EAlarmFunction>(alarm.Function);
      Mode = new TransmitterValueEnumViewModel<EAlarmMode>(alarm.Mode);

      TriggerValue = new TransmitterValueGppViewModel(alarm.Trigger);
      Hysteresis = new TransmitterValueGppViewModel(alarm.Hysterese);
      WindowCenter = new TransmitterValueGppViewModel(alarm.WindowCenter);
      WindowWidth = new TransmitterValueGppViewModel(alarm.WindowWidth);
      HoldInterval = new TransmitterValueGppViewModel(alarm.HoldInterval);
      GlitchInterval = new TransmitterValueGppViewModel(alarm.GlitchInterval);
      FailDelay = new TransmitterValueGppViewModel(alarm.FailDelay);
    }

    #endregion

    #region Properties

    public TransmitterValueBoolViewModel IsEnabled { get; private set; }
    public TransmitterValueAlarmSourceCategoryViewModel SourceCategory { get; private set; }
    public TransmitterValueEnumViewModel<EChannelAlarmSourceRid> SourceRid { get; private set; }
    public TransmitterValueEnumViewModel<EAlarmFunction> Function { get; private set; }
    public TransmitterValueEnumViewModel<EAlarmMode> Mode { get; private set; }
    public TransmitterValueGppViewModel TriggerValue { get; private set; }
    public TransmitterValueGppViewModel Hysteresis { get; private set; }
    public TransmitterValueGppViewModel WindowCenter { get; private set; }
    public TransmitterValueGppViewModel WindowWidth { get; private set; }
    public TransmitterValueGppViewModel HoldInterval { get; private set; }
    public TransmitterValueGppViewModel GlitchInterval { get; private set; }
    public TransmitterValueGppViewModel FailDelay { get; private set; }

    /// <summary>
    /// Looked up on every read rather than cached, so the text follows the localization in effect
    /// at that moment.
    /// </summary>
    public string SourceHeader
    {
      get { return Localizator.GetText(ECategory.TextMessages, "CommonSource"); }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Releases this row's own handler and children first, then lets the base class release what it
    /// holds.
    /// </summary>
    public override void UnsubscribeEvents()
    {
      Unsubscribe();
      base.UnsubscribeEvents();
    }

    #region Private

    private void Subscribe()
    {
      // Unsubscribe first to avoid double subscribing
      m_Alarm.SourceCategory.ValueChanged -= OnSourceCategoryChanged;

      m_Alarm.SourceCategory.ValueChanged += OnSourceCategoryChanged;
    }

    /// <summary>
    /// The alarm's event keeps a delegate to this view model, so without this removal the row stays
    /// reachable and keeps rebuilding lists after it is gone; each child then drops its own
    /// subscriptions.
    /// </summary>
    private void Unsubscribe()
    {
      m_Alarm.SourceCategory.ValueChanged -= OnSourceCategoryChanged;

      IsEnabled.UnsubscribeEvents();
      SourceCategory.UnsubscribeEvents();
      SourceRid.UnsubscribeEvents();

      Function.UnsubscribeEvents();
      Mode.UnsubscribeEvents();
      TriggerValue.UnsubscribeEvents();
      Hysteresis.UnsubscribeEvents();
      WindowCenter.UnsubscribeEvents();
      WindowWidth.UnsubscribeEvents();
      HoldInterval.UnsubscribeEvents();
      GlitchInterval.UnsubscribeEvents();
      FailDelay.UnsubscribeEvents();
    }

    /// <summary>
    /// For SourceHpi the task type decides: PrimaryTypeHpiInterface gives the HpiInterface list,
    /// and HpiMaster gives it only in MultiProduct mode. For example, HpiMaster with any other mode
    /// breaks out of the inner switch and, like every other task type, gets the plain Hpi list.
    /// </summary>
    private IEnumerable<CommonValue> GetSourceRidsForSelectedCategory()
    {
      switch (m_Alarm.SourceCategory.Value)
      {
        case EAlarmSourceValueType.SourceFlowMoment:
          return GetSourceRidsEnumValues(Definitions.AlarmSources.FlowMoment);

        case EAlarmSourceValueType.SourceHpi:
          switch (m_MeasurementTaskType)
          {
            case EPrimaryMeasurementTaskType.PrimaryTypeHpi:
              return GetSourceRidsEnumValues(Definitions.AlarmSources.Hpi);

            case EPrimaryMeasurementTaskType.PrimaryTypeHpiInterface:
              return GetSourceRidsEnumValues(Definitions.AlarmSources.HpiInterface);

            case EPrimaryMeasurementTaskType.HpiMaster:
              if (DataSource.EHpiMode.MultiProduct == m_HpiMode)
              {
                return GetSourceRidsEnumValues(Definitions.AlarmSources.HpiInterface);
              }
              // Leaving the inner switch here makes the non-MultiProduct master case reach the Hpi
              // fallback below.
              break;
          }

          return GetSourceRidsEnumValues(Definitions.AlarmSources.Hpi);

        case EAlarmSourceValueType.SourceMiscInfo:
          return GetSourceRidsEnumValues(Definitions.AlarmSources.MiscInfo);

        case EAlarmSourceValueType.SourceProperties:
          return GetSourceRidsEnumValues(Definitions.AlarmSources.Properties);

        case EAlarmSourceValueType.SourceSignalDiagnostics:
          return GetSignalDiagnosticsEnumValues();

        case EAlarmSourceValueType.SourceSoundspeed:
          return GetSourceRidsEnumValues(Definitions.AlarmSources.Soundspeed);

        case EAlarmSourceValueType.SourceTotalizing:
          return GetSourceRidsEnumValues(Definitions.AlarmSources.Totalizing);

        case EAlarmSourceValueType.SourceExtendedDiagnostics:
          return GetSourceRidsEnumValues(Definitions.AlarmSources.ExtendedDiagnostics);

        default:
          return new List<CommonValue>();
      }
    }

    /// <summary>
    /// Parses each name case-insensitively into EChannelAlarmSourceRid and keeps the list's order;
    /// names that do not parse are dropped without error, so a list with no parsable names gives an
    /// empty result.
    /// </summary>
    private static IEnumerable<CommonValue> GetSourceRidsEnumValues(IEnumerable<string> sources)
    {
      List<CommonValue> sourceRids = new List<CommonValue>();

      EChannelAlarmSourceRid sourceEnumValue;
      foreach (string source in sources)
      {
        if (Enum.TryParse(source, true, out sourceEnumValue))
        {
          AddCommonValue(source, sourceEnumValue, sourceRids);
        }
      }

      return sourceRids;
    }

    /// <summary>
    /// Works like GetSourceRidsEnumValues but needs the instance for its filter: SDCC is kept
    /// unless this alarm belongs to a calculation channel, and every other parsable entry passes.
    /// </summary>
    private IEnumerable<CommonValue> GetSignalDiagnosticsEnumValues()
    {
      List<CommonValue> sourceRids = new List<CommonValue>();

      EChannelAlarmSourceRid sourceEnumValue;
      foreach (string source in Definitions.AlarmSources.SignalDiagnostics)
      {
        if (Enum.TryParse(source, true, out sourceEnumValue))
        {
          if (EChannelAlarmSourceRid.SDCC != sourceEnumValue || !m_IsCalculationChannel)
          {
            AddCommonValue(source, sourceEnumValue, sourceRids);
          }
        }
      }

      return sourceRids;
    }
    
    /// <summary>
    /// The display text is looked up in the AlarmItemId category using the definition string itself
    /// as key, while the stored value is the parsed enum, so the key keeps the definition's
    /// spelling even where parsing ignored case.
    /// </summary>
    private static void AddCommonValue(string source, EChannelAlarmSourceRid sourceEnumValue, List<CommonValue> sourceRids)
    {
      string displayValue = Localizator.GetText(ECategory.AlarmItemId, source);
      CommonValue sourceRidValue = new CommonValue(displayValue, sourceEnumValue);
      sourceRids.Add(sourceRidValue);
    }

    /// <summary>
    /// Rebuilds the list from the alarm's new category and replaces SourceRid's choices; no
    /// selected value is set here.
    /// </summary>
    private void OnSourceCategoryChanged(object sender, EventArgs e)
    {
      IEnumerable<CommonValue> sourceRids = GetSourceRidsForSelectedCategory();
      SourceRid.UpdateSourceValues(sourceRids);
    }

    #endregion

    #endregion
  }

  #endregion
}
