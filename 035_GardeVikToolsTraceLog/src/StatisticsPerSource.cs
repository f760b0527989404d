/*
 * Counts trace events for one source. It keeps a running total and a count for each
 * TraceEventType, and seeds every enum value with zero so that a lookup for a type with no events
 * returns 0 instead of throwing.
 */
using System;
using System.Collections.Generic;

using System.Diagnostics;

namespace GardeVik.Tools.TraceLog
{
  public class StatisticsPerSource
  {
    private int sum;
    private String source;
    private IDictionary<TraceEventType, int> counts = new Dictionary<TraceEventType, int>();

    public StatisticsPerSource(String source)
    {
      foreach (TraceEventType t in Enum.GetValues(typeof(TraceEventType)))
      {
        counts[t] = 0;
      }

      sum = 0;
      this.source = source;
    }

    public void Register(TraceEvent ev)
    {
      counts[ev.Type]++;
      sum++;
    }

    public String GetSource() { return source; }

    public int GetCountForType(TraceEventType type)
    {
      return counts[type];
    }

    public int GetCount() { return sum; }
  }
}
