/*
 * Exposes a logic-layer device time range to the UI as a selected (visible) range, a full range, a
 * live or simulation window length, and a day/hour/minute/second breakdown of the selected span.
 * Writes from the UI go straight into the logic range object; notifications flow the other way,
 * from the logic range's events through handlers that call Invoke and then raise property changes.
 * The four TimeDiff fields cache the breakdown of EndTime minus StartTime: editing one recomputes
 * EndTime from StartTime, and a selected-range event recomputes all four.
 */
using System;
using System.Collections.ObjectModel;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common.Helper;
using JetBrains.Annotations;
using SciChart.Data.Model;

namespace LordeNo.UI.Common
{
  public class DeviceDataSelectedRange : ViewModelBase
  {
    public event EventHandler<EventArgs> SelectedRangeChanged;

    /// <summary>
    /// Components of the selected span; they stay zero until a selected-range event or
    /// SignalRangesChanged refreshes them.
    /// </summary>
    private int m_TimeDiffDays;
    private int m_TimeDiffHours;
    private int m_TimeDiffMinutes;
    private int m_TimeDiffSeconds;
    private ILogicDeviceDataTimeRange m_LogicTimeRange;

    public DateRange FullXRange
    {
      get
      {
        ILogicRange fullRange = m_LogicTimeRange.FullRange;
        var start = fullRange.StartTime;
        var end = fullRange.EndTime;

        // A zero-width range is widened by half a second on each side so the axis has a span:
        // 10:00:00 to 10:00:00 becomes 09:59:59.5 to 10:00:00.5. The MinValue and MaxValue checks
        // keep AddSeconds from going outside the DateTime range.
        if (start.Ticks == end.Ticks)
        {
          start = start != DateTime.MinValue ? start.AddSeconds(-0.5) : start;
          end = end != DateTime.MaxValue ? end.AddSeconds(0.5) : end;
        }

        return new DateRange(start, end);
      }
    }

    public SciChart.Data.Model.DateRange VisibleRange
    {
      get {
        return new DateRange(m_LogicTimeRange.SelectedRange.StartTime,
                             m_LogicTimeRange.SelectedRange.EndTime);
      }
      set
      {
        if (value == null)
          return;

        DateTime newVisibleRangeMin = value.Min;
        DateTime newVisibleRangeMax = value.Max;

        // An unchanged range is ignored, so writing back the current range neither pauses the
        // simulation nor rewrites the logic range.
        if (newVisibleRangeMin == m_LogicTimeRange.SelectedRange.StartTime && newVisibleRangeMax == m_LogicTimeRange.SelectedRange.EndTime)
          return;

        if (ActiveConnection.ConnectionState == ELogicConnectionState.FileSimulationRunning)
        {
          ActiveConnection.Model.Simulation.Pause();
        }

        // Both ends are set in one call; this setter raises no property change itself, those come
        // from LogicSelectedRangeChanged.
        m_LogicTimeRange.SelectedRange.Set(newVisibleRangeMin, newVisibleRangeMax);
      }
    }

    public DateTime StartTime
    {
      get {
        return m_LogicTimeRange.SelectedRange.StartTime;
      }
      set {
        if (m_LogicTimeRange.SelectedRange.StartTime == value)
          return;

        // Only the start moves, so the span changes; the TimeDiff fields are refreshed only when
        // the logic range reports the change.
        m_LogicTimeRange.SelectedRange.StartTime = value;
      }
    }

    public DateTime EndTime
    {
      get {
        return m_LogicTimeRange.SelectedRange.EndTime;
      }
      set {
        if (m_LogicTimeRange.SelectedRange.EndTime == value)
          return;

        m_LogicTimeRange.SelectedRange.EndTime = value;
      }
    }

    public int TimeDiffDays
    {
      get {return m_TimeDiffDays;}
      set {
        if (value == m_TimeDiffDays)
          return;

        m_TimeDiffDays = value;

        UpdateEndTime();
      }
    }

    public int TimeDiffHours
    {
      get {return m_TimeDiffHours;}
      set {
        if (value == m_TimeDiffHours)
          return;

        // Values above 24 reset hours to zero and carry one day; the day field is written
        // directly, so the TimeDiffDays setter and its equality check are bypassed.
        if (value > 24)
        {
          m_TimeDiffHours = 0;
          m_TimeDiffDays++;
        }
        else
        {
          m_TimeDiffHours = value;
        }

        UpdateEndTime();
      }
    }

    public int TimeDiffMinutes
    {
      get {return m_TimeDiffMinutes;}
      set {
        if (value == m_TimeDiffMinutes)
          return;

        // Carry example: with 1 h 59 min, entering 61 gives 2 h 0 min, and EndTime becomes
        // StartTime plus 2 h.
        if (value > 60)
        {
          m_TimeDiffMinutes = 0;
          m_TimeDiffHours++;
        }
        else
        {
          m_TimeDiffMinutes = value;
        }

        UpdateEndTime();
      }
    }

    public int TimeDiffSeconds
    {
      get {return m_TimeDiffSeconds;}
      set {
        if (value == m_TimeDiffSeconds)
          return;

        // Same carry one level down: 61 seconds becomes 0 seconds plus one more minute.
        if (value > 60)
        {
          m_TimeDiffSeconds = 0;
          m_TimeDiffMinutes++;
        }
        else
        {
          m_TimeDiffSeconds = value;
        }

        UpdateEndTime();
      }
    }

    public TimeSpan SimulationOrLiveRange
    {
      get {return m_LogicTimeRange.LiveRange;}
      set
      {
        if (m_LogicTimeRange.LiveRange == value)
          return;

        m_LogicTimeRange.LiveRange = value;
        // The same notification is also raised when the logic range reports LiveRangeChanged, so
        // bindings update for changes from either side.
        OnPropertyChanged(() => SimulationOrLiveRange);
      }
    }

    /// <summary>
    /// Assigned once in the constructor and only cleared and refilled afterwards, so bindings keep
    /// the same collection instance.
    /// </summary>
    public ObservableCollection<TimeSpan> SimulationOrLiveRanges {get; private set;}

    public string LocalizedDateAndTimeFormatString
    {
      get {
        // Read fresh on every get; UpdateDateTimeFormat only raises the notification so bindings
        // re-read it after the format changes.
        return Localization.Localizator.GetLocalizedDateTimeFormatString(Localization.EDateTimeFormat.FullDateTime, false);
      }
    }

    [UsedImplicitly]
    public DeviceDataSelectedRange(ILogicDeviceDataTimeRange range)
      : base("")
    {
      m_LogicTimeRange = range;

      m_LogicTimeRange.SelectedRange.RangeChanged += LogicSelectedRangeChanged;
      m_LogicTimeRange.FullRange.RangeChanged += LogicFullRangeChanged;

      m_LogicTimeRange.LiveRangeChanged  += LogicLiveRangeChanged;
      m_LogicTimeRange.LiveRangesChanged += LogicLiveRangesChanged;

      // The collection must exist before UpdateTimeRanges, which clears and refills it.
      SimulationOrLiveRanges = new ObservableCollection<TimeSpan>();
      UpdateTimeRanges();
    }

    public void UpdateDateTimeFormat()
    {
      OnPropertyChanged(() => LocalizedDateAndTimeFormatString);
    }

    public void SignalRangesChanged()
    {
      SignalSelectedRangeChanged();
      SignalFullRangeChanged();
    }

    private void LogicSelectedRangeChanged(object sender, EventArgs args)
    {
      Invoke(() =>
      {
        // The TimeDiff fields and property notifications are updated before SelectedRangeChanged
        // is raised, so subscribers read the new breakdown.
        SignalSelectedRangeChanged();
        if (SelectedRangeChanged != null)
          SelectedRangeChanged(this, new EventArgs());
      });
    }

    private void LogicFullRangeChanged(object sender, EventArgs args)
    {
      Invoke(SignalFullRangeChanged);
    }

    private void LogicLiveRangeChanged(object sender, EventArgs args)
    {
      Invoke(SignalLiveRangeChanged);
    }

    private void LogicLiveRangesChanged(object sender, EventArgs args)
    {
      Invoke(() => UpdateTimeRanges());
    }

    private void UpdateEndTime()
    {
      // The TimeSpan constructor normalizes overflowing parts, so 0 days, 24 h, 0 min, 0 s adds
      // exactly one day.
      m_LogicTimeRange.SelectedRange.EndTime = StartTime + new TimeSpan(m_TimeDiffDays,
                                                                        m_TimeDiffHours,
                                                                        m_TimeDiffMinutes,
                                                                        m_TimeDiffSeconds);
    }

    private void UpdateTimeRanges()
    {
      // Clearing and re-adding keeps this collection a copy of LiveRanges in the same order;
      // observers see a reset followed by one add per entry.
      SimulationOrLiveRanges.Clear();

      foreach (TimeSpan oneTimeSpan in m_LogicTimeRange.LiveRanges)
      {
        SimulationOrLiveRanges.Add(oneTimeSpan);
      }
    }

    private void SignalFullRangeChanged()
    {
      OnPropertyChanged(() => FullXRange);
    }

    private void SignalSelectedRangeChanged()
    {
      // The fields are written directly rather than through their setters, so UpdateEndTime is not
      // called and EndTime is not rewritten from the breakdown. The sub-second part is dropped: a
      // span of 1 d 2 h 3 min 4.7 s gives 1, 2, 3, 4.
      var diff = (EndTime - StartTime);
      m_TimeDiffDays = diff.Days;
      m_TimeDiffHours = diff.Hours;
      m_TimeDiffMinutes = diff.Minutes;
      m_TimeDiffSeconds = diff.Seconds;

      OnPropertyChanged(() => TimeDiffDays);
      OnPropertyChanged(() => TimeDiffHours);
      OnPropertyChanged(() => TimeDiffMinutes);
      OnPropertyChanged(() => TimeDiffSeconds);
      OnPropertyChanged(() => VisibleRange);
      OnPropertyChanged(() => StartTime);
      OnPropertyChanged(() => EndTime);
    }

    private void SignalLiveRangeChanged()
    {
      OnPropertyChanged(() => SimulationOrLiveRange);
    }
  }
}
