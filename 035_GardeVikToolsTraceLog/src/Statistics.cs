using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GardeVik.Tools.TraceLog
{
	/// <summary>
	/// Provides a multi-dimensional view on the complete table of trace events.
	/// </summary>
	/// <remarks>
	/// Workflow: 
	///  - initialize the class
	///  - specify a table of trace events by using the method <see cref="Build"/>
	///  - once the statistics has been built, query its results using the methods
	///  <see cref="GetForSource"/>, <see cref="GetCount"/>, <see cref="GetCountForType"/>
	///  , <see cref="GetSourceStatistics"/>, <see cref="GetTimeSlotStatistics"/>,
	///  <see cref="GetTimeOfFirst"/>, and <see cref="GetTimeOfLast"/>
	///  - in fact, you can re-use this class, as it cleans itself at the beginning
	///  of the method <see cref="Build"/>; remark, though, that building can be
	///  costly.
	///  
	/// Note that you can use method <see cref="Build"/>, which clears the results 
	/// register each time, with different tables of trace events.
	/// </remarks>
	public class Statistics
	{
		#region private fields
		/// <summary>
		/// The time range, computed from the input table.
		/// </summary>
		private TimeRange timeRange;

		/// <summary>
		/// The date and time of the first trace event available in the input
		/// table.
		/// </summary>
		private DateTime timeOfFirst;

		/// <summary>
		/// The date and time of the last trace event available in the input
		/// table.
		/// </summary>
		private DateTime timeOfLast;

		/// <summary>
		/// Stores statistics for each source, mapping <see cref="StatisticsPerSource"/>
		/// objects against source names.
		/// </summary>
		private IDictionary<String, StatisticsPerSource> statsPerSource = 
			new Dictionary<String, StatisticsPerSource>();

		/// <summary>
		/// Stores statistics for each time slot, contained in a list of 
		/// <see cref="StatisticsPerTimeSlot"/> objects.
		/// </summary>
		/// <remarks>
		/// The slots are ordered, in addition to minimum amount of slots 
		/// in between any two slots that are present in the input table.
		/// </remarks>
		private IList<StatisticsPerTimeSlot> statsPerTimeSlot = 
			new List<StatisticsPerTimeSlot>();

		/// <summary>
		/// Stores statistics for each types, mapping <see cref="TraceEventType"/> 
		/// objects against integers.
		/// </summary>
		private IDictionary<TraceEventType, int> countsPerType = 
			new Dictionary<TraceEventType, int>();

		/// <summary>
		/// The sum of all trace events.
		/// </summary>
		private int sum;
		#endregion // private fields

		/// <summary>
		/// Analyzes the specified list of trace events.
		/// </summary>
		/// <param name="list">The input table.</param>
		public void Build(IEnumerable<TraceEvent> list)
		{
			// clean up
			statsPerSource.Clear();
			// Every type starts at zero, so GetCountForType never misses a key for a known type.
			statsPerTimeSlot.Clear();
			countsPerType.Clear();
			sum = 0;

			// clean up
			foreach (TraceEventType type in Enum.GetValues(typeof(TraceEventType)))
			{
				countsPerType[type] = 0;
			}

			// select the finest range that leads to at most 25 columns
			timeRange = SelectTimeRange(list);

			// The events are enumerated twice, once to choose the range and once to count, so the
			// sequence must give the same events both times.
			AnalyzeTraceEvents(list);
		}

		private void AnalyzeTraceEvents(IEnumerable<TraceEvent> list)
		{
			StatisticsPerTimeSlot prev = null;

			// clean up
			timeOfFirst = DateTime.MinValue;
			timeOfLast = DateTime.MinValue;
			// With an empty list both times stay DateTime.MinValue and the slot list stays empty.
			bool first = false;

			foreach (TraceEvent ev in list)
			{
				sum ++;
				countsPerType[ev.Type] = countsPerType[ev.Type] + 1;
				if (!first)
				{
					timeOfFirst = ev.Time;
					first = true;
				}
				timeOfLast = ev.Time;

				StatisticsPerSource statsPerSrc;
				if (!statsPerSource.TryGetValue(ev.Source, out statsPerSrc))
				{
					statsPerSrc = new StatisticsPerSource(ev.Source);
					statsPerSource[ev.Source] = statsPerSrc;
				}
				statsPerSrc.Register(ev);

				if (null == prev)
				{
					prev = new StatisticsPerTimeSlot(timeRange, ev);
					statsPerTimeSlot.Add(prev);
				}
				else
				{
					// Slots are formed from consecutive events, so events out of time order open
					// new slots rather than joining older ones.
					if (prev.StillTheSameSlot(ev))
					{
						prev.Register(ev);
					}
					else
					{
						// maybe time went backwards...
						prev = AddSlotsForBackwardTime(
							timeRange,
							delegate(StatisticsPerTimeSlot addThis) { statsPerTimeSlot.Add(addThis); },
							prev, 
							ev);

						// The gap fill uses a limit of 100; longer gaps are left out completely
						// rather than filled in part.
						StatisticsPerTimeSlot next = new StatisticsPerTimeSlot(timeRange, ev);

						// maybe there are some gaps, fill them in with empty time slots
						AddSlotsToFillGaps(
							timeRange, 
							delegate(StatisticsPerTimeSlot addThis) { statsPerTimeSlot.Add(addThis); },
							100,
							prev, 
							next);

						prev = next;

						statsPerTimeSlot.Add(prev);
					}
				}
			}
		}

		private static void AddSlotsToFillGaps(TimeRange timeRange,
			Action<StatisticsPerTimeSlot> addTimeSlot, int maxSlotsToAdd, 
			StatisticsPerTimeSlot prevSlot, StatisticsPerTimeSlot newSlot)
		{
			int slotsSoFar = 0;

			// collect the gap slots first; if there are too many of them,
			// none is added
			List<StatisticsPerTimeSlot> list = new List<StatisticsPerTimeSlot>(maxSlotsToAdd);

			// One empty slot is added for each slot boundary between the previous slot and the new
			// one, e.g. with one-hour slots a gap from 10:xx to 13:xx adds 11:00 and 12:00.
			while (timeRange.Bare(timeRange.Next(prevSlot.GetTimeOfLast())) < timeRange.Bare(newSlot.GetTimeOfFirst()))
			{
				// Counts are checked before each add, so up to maxSlotsToAdd + 1 slots may be
				// collected before giving up, and then nothing is added.
				if (slotsSoFar > maxSlotsToAdd)
				{
					return;
				}
				prevSlot = new StatisticsPerTimeSlot(timeRange, 
					prevSlot.GetFirstEventNumber(), 
					timeRange.Bare(timeRange.Next(prevSlot.GetTimeOfFirst())));
				list.Add(prevSlot);
				slotsSoFar ++;
			}

			foreach (StatisticsPerTimeSlot slot in list)
			{
				addTimeSlot(slot);
			}
		}

		private static StatisticsPerTimeSlot AddSlotsForBackwardTime(TimeRange timeRange,
			Action<StatisticsPerTimeSlot> addTimeSlot, StatisticsPerTimeSlot prevSlot, TraceEvent ev)
		{
			// Only an event older than the current slot by at least five minutes and less than 24
			// hours, on a different day, causes filler slots; in every other case the slot is
			// returned unchanged.
			if (ev.Time < prevSlot.GetTimeOfFirst())
			{
				if (!(ev.Time + new TimeSpan(0, 5, 0) > prevSlot.GetTimeOfLast()))
				{
					if (ev.Time + new TimeSpan(24, 0, 0) > prevSlot.GetTimeOfLast())
					{
						// anyways part of the same day
						DateTime d = prevSlot.GetTimeOfFirst();
						DateTime b = new DateTime(d.Year, d.Month, d.Day);

						if (b != timeRange.Bare(ev.Time))
						{
							// Pads the current day up to midnight, then starts a slot at the start
							// of that day before the event's slot is added.
							DateTime n = b.AddDays(1);
							n = new DateTime(n.Year, n.Month, n.Day);
							while (timeRange.Bare(timeRange.Next(prevSlot.GetTimeOfLast())) < timeRange.Bare(n))
							{
								prevSlot = new StatisticsPerTimeSlot(timeRange, 
									prevSlot.GetFirstEventNumber(), 
									timeRange.Bare(timeRange.Next(prevSlot.GetTimeOfFirst())));
								addTimeSlot(prevSlot);
							}
							// haven't investigated the backward dynamics in greater detail - it's close but not accurate
							// fortunately it doesn't implicate that much!
							prevSlot = new StatisticsPerTimeSlot(timeRange, ev.EventNumber - 1, b);
							addTimeSlot(prevSlot);
						}
						// else NOP
					}
					// else NOP
				}
				// else NOP
			}
			// else NOP (must be first, we are initializing the statistics
			// so time went 'forward' ... or there was at least no movement!)
			return prevSlot;
		}

		/// <summary>
		/// Tries ranges from coarsest to finest and keeps the finest one that needs at most 25
		/// slots, counting filler slots too.
		/// </summary>
		private static TimeRange SelectTimeRange(IEnumerable<TraceEvent> list)
		{
			// let's try hours first
			TimeRange ret = TimeRange.OneHour;
			IList<TimeRangeSelector> ranges = new List<TimeRangeSelector>();
			ranges.Add(new TimeRangeSelector(TimeRange.OneHour));
			ranges.Add(new TimeRangeSelector(TimeRange.TenMinutes));
			ranges.Add(new TimeRangeSelector(TimeRange.FiveMinutes));
			ranges.Add(new TimeRangeSelector(TimeRange.OneMinute));
			ranges.Add(new TimeRangeSelector(TimeRange.TwentySeconds));
			ranges.Add(new TimeRangeSelector(TimeRange.TenSeconds));
			ranges.Add(new TimeRangeSelector(TimeRange.FiveSeconds));
			ranges.Add(new TimeRangeSelector(TimeRange.OneSecond));

			IList<TimeRangeSelector> remove = new List<TimeRangeSelector>();
			foreach (TraceEvent ev in list)
			{
				foreach (TimeRangeSelector candidate in ranges)
				{
					if (null == candidate.previousSlot)
					{
						candidate.previousSlot = new StatisticsPerTimeSlot(candidate.timeRange, ev);
					}
					else
					{
						if (candidate.previousSlot.StillTheSameSlot(ev))
						{
							// nothing, i.e. we do not unnecessarily count events here
							continue;
						}

						// maybe time went backwards...
						candidate.previousSlot = AddSlotsForBackwardTime(
							candidate.timeRange,
							delegate(StatisticsPerTimeSlot e) { candidate.slotsSoFar ++; },
							candidate.previousSlot, 
							ev);

						StatisticsPerTimeSlot next = new StatisticsPerTimeSlot(candidate.timeRange, ev);

						// maybe there are some gaps, fill them in with empty time slots
						AddSlotsToFillGaps(
							candidate.timeRange, 
							delegate(StatisticsPerTimeSlot e) { candidate.slotsSoFar ++; },
							100,
							candidate.previousSlot, 
							next);

						candidate.previousSlot = next;
					}
					candidate.slotsSoFar ++;
					// Any range above 25 slots is dropped, and with it every finer range sooner or
					// later.
					if (candidate.slotsSoFar > 25)
					{
						remove.Add(candidate);
					}
				}
				foreach (TimeRangeSelector rem in remove)
				{
					ranges.Remove(rem);
				}
				remove.Clear();
				// When one range or none is left, one hour is returned, even if the last range
				// left is finer.
				if (ranges.Count <= 1)
				{
					return ret;
				}
			}

			// The list keeps the coarse-to-fine order, so the last range left is the finest that
			// fit.
			ret = ranges[ranges.Count - 1].timeRange;
			return ret;
		}

		/// <summary>
		/// Gets a list of statistics by source, one <see cref="StatisticsPerSource"/> 
		/// object per source.
		/// </summary>
		/// <returns>IEnumerable</returns>
		public IEnumerable<StatisticsPerSource> GetSourceStatistics()
		{
			List<StatisticsPerSource> list = new List<StatisticsPerSource>(statsPerSource.Values);
			// Sorted by source name with the culture-aware String.Compare, not ordinal.
			list.Sort(delegate(StatisticsPerSource x, StatisticsPerSource y) { return String.Compare(x.GetSource(), y.GetSource()); });
			return list;
		}

		/// <summary>
		/// Gets a list of statistics by time slot, one <see cref="StatisticsPerTimeSlot"/> 
		/// object per time slot. The time slots are ordered this way that the first
		/// one started first.
		/// </summary>
		/// <returns>ICollection</returns>
		public ICollection<StatisticsPerTimeSlot> GetTimeSlotStatistics()
		{
			// Gives out the list itself, and the next Build clears it.
			return statsPerTimeSlot;
		}

		/// <summary>
		/// Gets the statistics object for a particular source. Returns <c>null</c>
		/// if the source does not exist.
		/// </summary>
		/// <param name="source">The input source.</param>
		/// <returns>StatisticsPerSource</returns>
		public StatisticsPerSource GetForSource(String source)
		{
			StatisticsPerSource ret;
			if (!statsPerSource.TryGetValue(source, out ret))
			{
				return null;
			}
			return ret;
		}

		/// <summary>
		/// Gets the total (not per type) count of trace events.
		/// </summary>
		/// <returns>int</returns>
		public int GetCount()
		{
			return sum;
		}

		/// <summary>
		/// Gets the total (per type) count of trace events.
		/// </summary>
		/// <param name="type">The input type.</param>
		/// <returns>int</returns>
		public int GetCountForType(TraceEventType type)
		{
			// Throws for a value that is not a member of TraceEventType.
			return countsPerType[type];
		}

		/// <summary>
		/// Gets the time stamp of the chronologically first trace event.
		/// </summary>
		/// <returns>DateTime</returns>
		public DateTime GetTimeOfFirst()
		{
			return timeOfFirst;
		}

		/// <summary>
		/// Gets the time stamp of the chronologically last trace event.
		/// </summary>
		/// <returns>DateTime</returns>
		public DateTime GetTimeOfLast()
		{
			return timeOfLast;
		}

		/// <summary>
		/// Gets the time range, as computed on the basis of the provided table
		/// of trace events.
		/// </summary>
		public TimeRange TimeRange
		{
			get
			{
				return timeRange;
			}
		}

        private class TimeRangeSelector
		{
			public TimeRange timeRange;
			public StatisticsPerTimeSlot previousSlot;
			public int slotsSoFar = 0;
			public TimeRangeSelector(TimeRange tr)
			{
				this.timeRange = tr;
			}
		}
	}
}
