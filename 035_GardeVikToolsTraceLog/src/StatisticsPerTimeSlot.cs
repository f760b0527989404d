/*
 * Accumulates counts for one time slot of trace events: totals per TraceEventType and per source,
 * the first event number, and the times of the first and latest registered events. The slot starts
 * at the first event's time and ends at the next boundary given by its TimeRange. Register does no
 * range check, so callers use StillTheSameSlot to decide whether an event belongs here.
 */
using System;
using System.Collections.Generic;

using System.Diagnostics;

namespace GardeVik.Tools.TraceLog
{
  public class StatisticsPerTimeSlot
  {
    private TimeRange timeRange;
    private int firstEventNumber;
    private DateTime timeOfFirstItem;
    private DateTime timeOfLastItem;
    private DateTime endOfThisSlot;

    private int sum;
    private IDictionary<TraceEventType, int> countsPerType = new Dictionary<TraceEventType, int>();
    private IDictionary<String, int> countsPerSource = new Dictionary<String, int>();

    public StatisticsPerTimeSlot(TimeRange timeRange, TraceEvent firstEvent)
      : this(timeRange, firstEvent.EventNumber, firstEvent.Time)
    {
      this.Register(firstEvent);
    }

    public StatisticsPerTimeSlot(TimeRange timeRange, int eventNumber, DateTime time)
    {
      foreach (TraceEventType t in Enum.GetValues(typeof(TraceEventType)))
      {
        countsPerType[t] = 0;
      }

      sum = 0;
      firstEventNumber = eventNumber;
      timeOfFirstItem = time;
      this.timeRange = timeRange;
      timeOfLastItem = time;

      // GetEnd gives the first boundary after the start. For example, with TenMinutes and a first
      // event at 12:07:30, Next gives 12:17:30 and Bare trims it to 12:10:00.
      endOfThisSlot = this.timeRange.GetEnd(this.timeOfFirstItem);
    }

    public void Register(TraceEvent ev)
    {
      countsPerType[ev.Type]++;

      // A source is added with count 1 the first time it is seen, so GetCountForSource must treat
      // unknown sources as 0.
      if (countsPerSource.ContainsKey(ev.Source))
      {
        countsPerSource[ev.Source]++;
      }
      else
      {
        countsPerSource[ev.Source] = 1;
      }

      sum++;
      timeOfLastItem = ev.Time;
    }

    public bool StillTheSameSlot(TraceEvent ev)
    {
      // The bounds are half-open: the first event's time is inside the slot and the end boundary
      // is outside it.
      if (ev.Time < timeOfFirstItem)
        return false;
      if (ev.Time >= this.endOfThisSlot)
        return false;
      return true;
    }

    public DateTime GetTimeOfFirst() { return timeOfFirstItem; }
    public DateTime GetTimeOfLast() { return timeOfLastItem; }

    public int GetCountForType(TraceEventType type)
    {
      return countsPerType[type];
    }

    public IEnumerable<KeyValuePair<string, int>> GetCountsPerSource()
    {
      return countsPerSource;
    }

    public int GetCountForSource(string source)
    {
      int value;
      if (!countsPerSource.TryGetValue(source, out value))
        value = 0;

      return value;
    }

    public int GetCount() { return sum; }

    public int GetFirstEventNumber()
    {
      return firstEventNumber;
    }
  }
}
